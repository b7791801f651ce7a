/*
 * Maps a chosen start index to a game area and a vehicle position. LodController splits the level
 * into a flat grid of area objects cloned from a sample and keeps only the areas near a given area
 * enabled. CreateLodGrid builds and numbers the grid so that each id is an index into
 * lodAreas_obj. PlayerEnteredArea or SetStartArea then computes the square of ids within
 * actual_view_distance, compares it with the previous square, deactivates the areas that dropped
 * out and activates the current ones through each area's LodObj. Setup applies per-device settings
 * from lodInfos, and several methods only forward setup calls to every area's LodObj.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
/// <summary>
/// One selectable spawn point: the transform the vehicle is placed at and the game area id passed
/// to the area controller.
/// </summary>
[Serializable()]
public class StartPosition
{
    public UnityEngine.Transform startPos;
    public int gameArea;
    public bool isLand;
}
[Serializable()]
public class StartPositionsController_heli : MonoBehaviour
{
    public SceneController_game sceneController;
    public bool areaController_active = true;
    public StartPosition[] startPositions;
    private UnityEngine.Transform actual_start_pos;
    /// <summary>
    /// Valid ids run from 0 to the startPositions length minus 1; an id at or past the end only
    /// logs an error and moves nothing. The area is set up before the vehicle is placed, and that
    /// step is skipped when areaController_active is false.
    /// </summary>
    public virtual void SetupStartPosition(int id)
    {
        if (Extensions.get_length(this.startPositions) > id)
        {
            this.actual_start_pos = this.startPositions[id].startPos;
            if ((this.areaController_active))
            {
                this.sceneController.areaController.SetupStartArea(this.startPositions[id].gameArea);
            }
            this.sceneController.SetupVehicleStartPos(this.actual_start_pos);
        }
        else
        {
            UnityEngine.Debug.Log("StartPositionsController_heli.js         ERROR IN SETTING UP START POSITION !!!   Start positi" +
                    "on requested not existing !!! ");
        }
    }
    public virtual void Main()
    {
    }
}
/// <summary>
/// Per-device settings, indexed by the device number that Setup resolves.
/// </summary>
[Serializable()]
public class DeviceLodInfo
{
    public string[] excludedObjects_names;
    /// <summary>
    /// Names matched exactly by AssignDevSpecialObjects to fill special_objects.
    /// </summary>
    public string[] special_objects_names;
    public UnityEngine.GameObject[] special_objects;
    /// <summary>
    /// When false, Setup enables every area and then turns this controller's own object off.
    /// </summary>
    public bool usesLod;
}
[Serializable()]
public class LodController : MonoBehaviour
{
    /// <summary>
    /// Template cell: its scale sets the cell size, and CreateLodGrid moves it to the grid corner
    /// and clones it.
    /// </summary>
    public UnityEngine.GameObject sampleArea;
    public UnityEngine.GameObject loadAreasRoot;
    public UnityEngine.Vector3 area_size;
    public UnityEngine.LayerMask adv_layer_mask;
    public UnityEngine.GameObject[] lodAreas_obj;
    public DeviceLodInfo[] lodInfos;
    public bool gameObject_operations;
    public UnityEngine.GameObject fixed_camera_holder_obj;
    public bool handle_fixed_camera_pos;
    public UnityEngine.LayerMask fixed_camera_op_mask;
    public UnityEngine.Vector3 fixed_camera_standard_offset;
    /// <summary>
    /// Unrounded cell counts per axis: area_size divided by the sample area's scale.
    /// </summary>
    public UnityEngine.Vector3 req_mes;
    /// <summary>
    /// View radius counted in grid cells, not world units; UpdateViewDistance sets it.
    /// </summary>
    public int actual_view_distance;
    public string[] lod_obj_tags;
    public string[] lod_obj_names;
    public int[] lod_obj_layers;
    public int actual_device;
    /// <summary>
    /// Area id sets: next is the freshly computed square, actual is the current active set, prev is
    /// the set before it, and toClear holds the ids in prev that are missing from actual.
    /// </summary>
    public int[] next_lod_areas;
    public int[] actual_lod_areas;
    public int[] prev_lod_areas;
    public int[] toClear_lod_areas;
    public int debug_test_area;
    public int debug_start_area;
    public bool started;
    public bool debug = false;
    public int debug_device;
    public bool allDisabled;
    /// <summary>
    /// Rounded cell counts per axis. x is the row width that FindCloseLodAreas steps by, so it has
    /// to match the grid held in lodAreas_obj.
    /// </summary>
    public UnityEngine.Vector3 rounded_obj_num;
    private UnityEngine.Vector3 start_pos;
    /// <summary>
    /// Row counter shared by CreateLodGrid and FindCloseLodAreas; both reset it to 1 before use.
    /// </summary>
    private int lx = 1;
    private int lz;
    private int fixed_x;
    private int fixed_z;
    private int square_side;
    private int square_area;
    private int side_counter;
    private int f_x;
    private int f_z;
    private int tmp_n;
    private int[] tmp_next_areas;
    private int i;
    private UnityScript.Lang.Array tmp_int_arr;
    private UnityScript.Lang.Array tmp_clear_areas;
    private float tm_d;
    private float tm_a;
    private LodObj tmp_cont_1;
    private int j;
    public int[] colliders_to_control_mask;
    /// <summary>
    /// In debug mode the grid switches to debug_start_area at startup, without waiting for Setup.
    /// </summary>
    public virtual void Start()
    {
        if ((this.debug))
        {
            this.SetStartArea(this.debug_start_area);
        }
    }
    public virtual void Update()
    {
        if ((this.debug))
        {
            this.HighlightActiveLod();
        }
    }
    /// <summary>
    /// The device index comes from dv, or from debug_device when debug is set. After the special
    /// objects are enabled, one frame passes before the usesLod check. A device without LOD gets
    /// every area enabled, and then this controller's whole object hierarchy is deactivated, which
    /// also stops its Update.
    /// </summary>
    public virtual IEnumerator Setup(int dv)
    {
        if (!(this.debug))
        {
            this.actual_device = dv;
        }
        else
        {
            this.actual_device = this.debug_device;
        }
        UnityEngine.Debug.Log((((">>>>> LodController <<<<<     >>>> Setup( " + this.actual_device) + " )  Ac" +
                    "tivateSpecialObjects")));
        this.ActivateSpecialObjects(this.actual_device);
        yield return null;
        if (!(this.lodInfos[this.actual_device].usesLod))
        {
            this.EnableAll();
            this.gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Returns silently when lodInfos is missing, dv is past its end or the device has no
    /// special_objects array. Null or destroyed entries are skipped, and the rest are switched on.
    /// </summary>
    public virtual void ActivateSpecialObjects(int dv)
    {
        if ((this.lodInfos == null))
        {
            return;
        }
        if ((this.lodInfos.Length <= dv))
        {
            return;
        }
        if ((this.lodInfos[dv].special_objects == null))
        {
            return;
        }
        this.i = 0;
        for (; (this.i < Extensions.get_length(this.lodInfos[dv].special_objects)); this.i = (this.i + 1))
        {
            if (this.lodInfos[dv].special_objects[this.i]) {
                this.lodInfos[dv].special_objects[this.i].active = true;
            }
        }
    }
    /// <summary>
    /// For each device, scans the active scene objects and keeps every object whose name exactly
    /// equals one of that device's special_objects_names. The matches replace special_objects. An
    /// object whose name is listed twice is added twice, and a device with no matches gets an empty
    /// array.
    /// </summary>
    public virtual void AssignDevSpecialObjects()
    {
        for (this.i = 0; (this.i < Extensions.get_length(this.lodInfos)); this.i = (this.i + 1))
        {
            UnityEngine.GameObject[] objs = ((UnityEngine.GameObject[])(UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject))));
            UnityScript.Lang.Array tmp_objs_j = new UnityScript.Lang.Array();
            for (int j = 0; (j < Extensions.get_length(objs)); (j)++)
            {
                for (int k = 0; (k < Extensions.get_length(this.lodInfos[i].special_objects_names)); (k)++)
                {
                    if ((objs[j].name == this.lodInfos[i].special_objects_names[k]))
                    {
                        tmp_objs_j.Add(objs[j]);
                    }
                }
            }
            UnityEngine.Debug.Log((((((">>>>> LodController <<<<<     >>>> AssignDevSpecialObjects <<<<<  i = " + i) + "   " +
                        "tmp_objs_j.length : ") + tmp_objs_j.length))));
            this.lodInfos[i].special_objects = new UnityEngine.GameObject[tmp_objs_j.length];
            this.lodInfos[i].special_objects = ((UnityEngine.GameObject[])(tmp_objs_j.ToBuiltin(typeof(UnityEngine.GameObject))));
        }
    }
    /// <summary>
    /// Rebuilds the grid. Old areas are destroyed first. Cell counts are area_size divided by the
    /// sample's scale, rounded, and one clone of sampleArea per cell is made under loadAreasRoot
    /// and named LodArea_ plus its index. For area_size (300, 10, 200) and sample scale (100, 10,
    /// 100), the counts are 3, 1 and 2, giving 6 areas.
    /// </summary>
    public virtual void CreateLodGrid()
    {
        this.lx = 1;
        if (((this.lodAreas_obj != null) && (Extensions.get_length(this.lodAreas_obj) > 0)))
        {
            this.DestroyOldLod();
        }
        this.req_mes.x = (this.area_size.x / this.sampleArea.transform.localScale.x);
        this.req_mes.y = (this.area_size.y / this.sampleArea.transform.localScale.y);
        this.req_mes.z = (this.area_size.z / this.sampleArea.transform.localScale.z);
        // The sample moves to the grid corner: half the area back on each axis, then half a cell
        // further. For 300 wide with 100-wide cells, x = -150 - 50 = -200. Every clone is offset
        // from this point.
        this.start_pos.x = ((-this.area_size.x / 2) - (this.sampleArea.transform.localScale.x / 2));
        this.start_pos.y = ((-this.area_size.y / 2) - (this.sampleArea.transform.localScale.y / 2));
        this.start_pos.z = ((-this.area_size.z / 2) - (this.sampleArea.transform.localScale.z / 2));
        this.sampleArea.transform.position = this.start_pos;
        this.rounded_obj_num.x = UnityEngine.Mathf.Round(this.req_mes.x);
        this.rounded_obj_num.y = UnityEngine.Mathf.Round(this.req_mes.y);
        this.rounded_obj_num.z = UnityEngine.Mathf.Round(this.req_mes.z);
        // Placement below uses only x and z, so the y count adds further rows along z rather than
        // layers.
        this.lodAreas_obj = new UnityEngine.GameObject[((int)((((this.rounded_obj_num.x * this.rounded_obj_num.z) * this.rounded_obj_num.y))))];
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            this.lodAreas_obj[i] = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.sampleArea.gameObject, this.transform.position, this.transform.rotation)));
            this.lodAreas_obj[i].transform.parent = this.loadAreasRoot.gameObject.transform;
            // Index i maps to column i mod the x count and row i divided by it. With 3 columns, lx
            // steps to 2 at i = 3, and i = 4 then gives column 4 - 3 = 1 and row 1.
            if ((i < this.rounded_obj_num.x))
            {
                this.fixed_x = i;
                this.fixed_z = 0;
            }
            else
            {
                if ((i >= (this.rounded_obj_num.x * this.lx)))
                {
                    this.lx = (this.lx + 1);
                }
                this.fixed_x = ((int)((i - (this.rounded_obj_num.x * (this.lx - 1)))));
                this.fixed_z = (this.lx - 1);
            }
            // Cells sit one sample scale apart along x and z from the corner; y stays at the
            // sample's own y position.
            this.lodAreas_obj[i].transform.position = (this.sampleArea.transform.position + new UnityEngine.Vector3((this.sampleArea.transform.localScale.x * this.fixed_x), 0, (this.sampleArea.transform.localScale.z * this.fixed_z)));
            this.lodAreas_obj[i].name = ("LodArea_" + i);
        }
        // Ids are assigned once every clone exists, each id being the clone's index here.
        this.AssignLodIds();
    }
    /// <summary>
    /// Runs a full neighbourhood switch around debug_test_area, deactivating and activating areas
    /// as in play.
    /// </summary>
    public virtual void DebugLodTest()
    {
        this.FindCloseLodAreas(this.debug_test_area);
    }
    /// <summary>
    /// Pushes the fixed camera mask and offset into every area before asking it to place the fixed
    /// camera holder.
    /// </summary>
    public virtual void FindFixedCameraPositions()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[i].GetComponent(typeof(LodObj))));
            lodObj.fixed_pos_mask = this.fixed_camera_op_mask;
            lodObj.fixed_camera_offset = this.fixed_camera_standard_offset;
            lodObj.SetupFixedCameraPos(this.fixed_camera_holder_obj);
        }
    }
    public virtual void DisableFixedCameraObjects()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[i].GetComponent(typeof(LodObj))));
            lodObj.HideFixedCameraObj();
        }
    }
    public virtual void EnableFixedCameraObjects()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[i].GetComponent(typeof(LodObj))));
            lodObj.ShowFixedCameraObj();
        }
    }
    /// <summary>
    /// Converts a world distance into a radius in cells, truncating: vd 250 with 100-wide cells
    /// gives 2.
    /// </summary>
    public virtual void UpdateViewDistance(int vd)
    {
        this.actual_view_distance = ((int)((vd / this.sampleArea.transform.localScale.x)));
    }
    /// <summary>
    /// Destroyed immediately, so the old clones are gone before CreateLodGrid replaces the array;
    /// entries that are already destroyed are skipped.
    /// </summary>
    public virtual void DestroyOldLod()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            if (this.lodAreas_obj[i]) {
                UnityEngine.Object.DestroyImmediate(this.lodAreas_obj[i]);
            }
        }
    }
    /// <summary>
    /// Builds the (2r+1) by (2r+1) square of ids around id, where r is actual_view_distance. Each
    /// id is id plus row offset times the x count plus column offset, with both offsets running
    /// from -r to r. With r = 1 and 10 columns, id 55 yields 44, 45, 46, 54, 55, 56, 64, 65 and 66.
    /// </summary>
    public virtual void FindCloseLodAreas(int id)
    {
        this.square_side = ((this.actual_view_distance * 2) + 1);
        this.square_area = (this.square_side * this.square_side);
        this.tmp_next_areas = new int[this.square_area];
        this.lx = 1;
        this.f_x = (-this.actual_view_distance);
        this.side_counter = (this.actual_view_distance * -1);
        for (this.i = 0; (this.i < Extensions.get_length(this.tmp_next_areas)); this.i = (this.i + 1))
        {
            // Every square_side entries, the row offset f_x steps up by one and the column counter
            // restarts at -r; the first row keeps the starting values.
            if (!((this.i < this.square_side)))
            {
                if (!((this.i < (this.square_side * this.lx))))
                {
                    this.lx = (this.lx + 1);
                    this.side_counter = (this.actual_view_distance * -1);
                    this.f_x = ((this.actual_view_distance * -1) + (this.lx - 1));
                }
            }
            this.tmp_n = ((int)((id + (this.rounded_obj_num.x * this.f_x))));
            this.tmp_n = (this.tmp_n + this.side_counter);
            this.tmp_next_areas[this.i] = this.tmp_n;
            this.side_counter = (this.side_counter + 1);
        }
        UnityEngine.Debug.Log((((("LodController     FindCloseLodAreas()   id =  " + id) + "    started  = " + this.started))));
        // Ids below 0 or past the last area are dropped before anything is switched.
        this.next_lod_areas = ((int[])(this.CleanResults(this.tmp_next_areas)));
        // The old active set is kept as prev so AreasToClear can compare it with the new one.
        this.prev_lod_areas = new int[Extensions.get_length(this.actual_lod_areas)];
        this.prev_lod_areas = this.actual_lod_areas;
        this.actual_lod_areas = new int[Extensions.get_length(this.next_lod_areas)];
        this.actual_lod_areas = this.next_lod_areas;
        this.toClear_lod_areas = ((int[])(this.AreasToClear(this.prev_lod_areas, this.actual_lod_areas)));
        // Deactivation runs before activation. Ids present in both sets are never deactivated,
        // because AreasToClear leaves them out.
        this.DeactivateAreas();
        this.ActivateAreas();
    }
    /// <summary>
    /// Returns the ids in the range 0 to the lodAreas_obj length minus 1, keeping their order and
    /// any duplicates; an empty input gives an empty int array.
    /// </summary>
    public virtual System.Array CleanResults(int[] areas)
    {
        this.tmp_int_arr = new UnityScript.Lang.Array();
        for (int i = 0; (i < Extensions.get_length(areas)); (i)++)
        {
            if (((((areas[i] >= 0)) && ((areas[i] < Extensions.get_length(this.lodAreas_obj))))))
            {
                this.tmp_int_arr.Add(areas[i]);
            }
        }
        return this.tmp_int_arr.ToBuiltin(typeof(int));
    }
    /// <summary>
    /// Returns the prev ids that appear nowhere in actual_areas, in prev order. For example, prev
    /// {1, 2, 3} with actual {2, 3, 4} gives {1}. An empty prev gives an empty array.
    /// </summary>
    public virtual System.Array AreasToClear(int[] prev_areas, int[] actual_areas)
    {
        bool toClear = default(bool);
        this.tmp_clear_areas = new UnityScript.Lang.Array();
        for (int i = 0; (i < Extensions.get_length(prev_areas)); (i)++)
        {
            toClear = false;
            for (int j = 0; (j < Extensions.get_length(actual_areas)); (j)++)
            {
                if ((prev_areas[i] == actual_areas[j]))
                {
                    toClear = true;
                }
            }
            if (!(toClear))
            {
                this.tmp_clear_areas.Add(prev_areas[i]);
            }
        }
        return this.tmp_clear_areas.ToBuiltin(typeof(int));
    }
    /// <summary>
    /// Draws a red ray 10000 units along each active area's local up axis, and does nothing when
    /// there is no active set.
    /// </summary>
    public virtual void HighlightActiveLod()
    {
        if ((((this.actual_lod_areas == null) || (Extensions.get_length(this.actual_lod_areas) < 1))))
        {
            return;
        }
        for (int i = 0; (i < Extensions.get_length(this.actual_lod_areas)); (i)++)
        {
            UnityEngine.Debug.DrawRay(this.lodAreas_obj[this.actual_lod_areas[i]].transform.position, this.lodAreas_obj[this.actual_lod_areas[i]].transform.TransformDirection(0, 10000, 0), UnityEngine.Color.red);
        }
    }
    /// <summary>
    /// Each area's id equals its index in lodAreas_obj, which the id arithmetic in
    /// FindCloseLodAreas relies on. Every area also gets a reference back to this controller.
    /// </summary>
    public virtual void AssignLodIds()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[i].GetComponent(typeof(LodObj))));
            lodObj.id = i;
            lodObj.lodController = ((LodController)(this.GetComponent(typeof(LodController))));
        }
    }
    public virtual void FindMeshToControl()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[i].GetComponent(typeof(LodObj))));
            lodObj.FindObjects();
        }
    }
    /// <summary>
    /// Recentres the active neighbourhood on area id.
    /// </summary>
    public virtual void PlayerEnteredArea(int id)
    {
        this.FindCloseLodAreas(id);
    }
    /// <summary>
    /// Only areas whose object is still active get a Deactivate coroutine, started on this
    /// controller.
    /// </summary>
    public virtual void DeactivateAreas()
    {
        for (int i = 0; (i < Extensions.get_length(this.toClear_lod_areas)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[this.toClear_lod_areas[i]].GetComponent(typeof(LodObj))));
            this.tm_d = ((i / Extensions.get_length(this.toClear_lod_areas)) * 1);
            if ((lodObj.gameObject.active))
            {
                this.StartCoroutine_Auto(lodObj.Deactivate(this.tm_d));
            }
        }
    }
    /// <summary>
    /// Each area in the current set is turned on with its children before ActivateFast runs on it,
    /// including areas that were already active.
    /// </summary>
    public virtual void ActivateAreas()
    {
        for (int i = 0; (i < Extensions.get_length(this.actual_lod_areas)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[this.actual_lod_areas[i]].GetComponent(typeof(LodObj))));
            lodObj.gameObject.SetActiveRecursively(true);
            this.tm_a = ((i / Extensions.get_length(this.actual_lod_areas)) * 1.5f);
            lodObj.ActivateFast();
        }
    }
    public virtual void FindAndSetupAirstrips()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            LodObj lodObj = ((LodObj)(this.lodAreas_obj[i].GetComponent(typeof(LodObj))));
            lodObj.FindAirstrip();
        }
    }
    /// <summary>
    /// DisableAll runs only when the areas are not already all off; FindCloseLodAreas then turns on
    /// just the square around id.
    /// </summary>
    public virtual void SetStartArea(int id)
    {
        if (!(this.allDisabled))
        {
            this.DisableAll();
        }
        this.FindCloseLodAreas(id);
    }
    public virtual void SetupCollidersToControl()
    {
        foreach (UnityEngine.GameObject area_obj in lodAreas_obj)
        {
            LodObj lodObj = ((LodObj)(area_obj.GetComponent(typeof(LodObj))));
            lodObj.FindCollidersToControl(this.colliders_to_control_mask);
        }
    }
    /// <summary>
    /// Copies shared settings and the main camera into every area's LodObj. It then removes any
    /// MeshFilter and Renderer from the area objects, so the clones carry no visible mesh.
    /// </summary>
    public virtual void UpdateLodAreasSettings()
    {
        for (this.j = 0; (this.j < Extensions.get_length(this.lodAreas_obj)); this.j = (this.j + 1))
        {
            this.tmp_cont_1 = ((LodObj)(this.lodAreas_obj[this.j].GetComponent(typeof(LodObj))));
            this.tmp_cont_1.go_ops = this.gameObject_operations;
            this.tmp_cont_1.main_cam = UnityEngine.Camera.main;
            this.tmp_cont_1.adv_layer_mask = this.adv_layer_mask;
            if (this.tmp_cont_1.GetComponent(typeof(UnityEngine.MeshFilter))) {
                UnityEngine.Object.DestroyImmediate(this.tmp_cont_1.GetComponent(typeof(UnityEngine.MeshFilter)));
            }
            if (this.tmp_cont_1.GetComponent(typeof(UnityEngine.Renderer))) {
                UnityEngine.Object.DestroyImmediate(this.tmp_cont_1.GetComponent(typeof(UnityEngine.Renderer)));
            }
        }
    }
    /// <summary>
    /// Each area's Deactivate(0) coroutine is awaited before that area is turned off and the loop
    /// moves on, so areas are handled strictly one after another.
    /// </summary>
    public virtual IEnumerator DisableAllSlow()
    {
        UnityEngine.Debug.Log((" LOD CONTROLLER     >>>>>>> Disable All   started <<<<<<<< "));
        for (int j = 0; (j < Extensions.get_length(this.lodAreas_obj)); (j)++)
        {
            this.tmp_cont_1 = ((LodObj)(this.lodAreas_obj[j].GetComponent(typeof(LodObj))));
            this.tmp_cont_1.activated = true;
            yield return (this.StartCoroutine_Auto(this.tmp_cont_1.Deactivate(0)));
            this.tmp_cont_1.gameObject.SetActiveRecursively(false);
        }
        // Set only after every area has been processed.
        this.allDisabled = true;
        UnityEngine.Debug.Log((" LOD CONTROLLER     >>>>>>> Disable All   completed <<<<<<<< "));
    }
    /// <summary>
    /// Same pass as DisableAllSlow but completed within one call, using DeactivateFast.
    /// </summary>
    public virtual void DisableAll()
    {
        UnityEngine.Debug.Log((" LOD CONTROLLER     >>>>>>> Disable All   started <<<<<<<< "));
        for (int j = 0; (j < Extensions.get_length(this.lodAreas_obj)); (j)++)
        {
            this.tmp_cont_1 = ((LodObj)(this.lodAreas_obj[j].GetComponent(typeof(LodObj))));
            this.tmp_cont_1.activated = true;
            this.tmp_cont_1.DeactivateFast();
            this.tmp_cont_1.gameObject.SetActiveRecursively(false);
        }
        this.allDisabled = true;
        UnityEngine.Debug.Log((" LOD CONTROLLER     >>>>>>> Disable All   completed <<<<<<<< "));
    }
    /// <summary>
    /// Turns every area and its children on, runs ActivateFast and clears allDisabled, so a later
    /// SetStartArea disables everything again first.
    /// </summary>
    public virtual void EnableAll()
    {
        for (int j = 0; (j < Extensions.get_length(this.lodAreas_obj)); (j)++)
        {
            this.tmp_cont_1 = ((LodObj)(this.lodAreas_obj[j].GetComponent(typeof(LodObj))));
            this.tmp_cont_1.gameObject.SetActiveRecursively(true);
            this.tmp_cont_1.ActivateFast();
        }
        this.allDisabled = false;
        UnityEngine.Debug.Log((" LOD CONTROLLER     >>>>>>> Enable All completed <<<<<<<< "));
    }
    /// <summary>
    /// Handles every non-trigger collider on an object that has a Renderer, is not tagged
    /// LandingZone_plane and sits on a layer outside colliders_to_control_mask. The object is
    /// cloned as a child with the _newColl suffix, the clone loses its Renderer and MeshFilter, and
    /// the original collider is destroyed. Child objects of the original that have a collider but
    /// no MeshRenderer are destroyed too, unless their name matches a clone already made.
    /// </summary>
    public virtual void FindCollidersAndCreateChildCollSetup()
    {
        UnityEngine.Collider[] colliders = ((UnityEngine.Collider[])(UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Collider))));
        bool skip = false;
        bool skip_next = false;
        UnityScript.Lang.Array created_colliders = new UnityScript.Lang.Array();
        foreach (UnityEngine.Collider coll in colliders)
        {
            skip = false;
            // The coll test also skips colliders destroyed earlier in this loop.
            if ((((coll && coll.GetComponent(typeof(UnityEngine.Renderer))) && !(coll.isTrigger)) && !(coll.gameObject.CompareTag("LandingZone_plane"))))
            {
                for (int i = 0; (i < Extensions.get_length(this.colliders_to_control_mask)); (i)++)
                {
                    if ((coll.gameObject.layer == this.colliders_to_control_mask[i]))
                    {
                        skip = true;
                    }
                }
                UnityScript.Lang.Array tmp_child_colliders = new UnityScript.Lang.Array();
                // The whole scene is scanned again for each candidate to find its direct children.
                UnityEngine.Collider[] tmp_colliders = ((UnityEngine.Collider[])(UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Collider))));
                foreach (UnityEngine.Collider child_coll in tmp_colliders)
                {
                    if (((!child_coll.gameObject.GetComponent(typeof(UnityEngine.MeshRenderer))) && (child_coll.gameObject.transform.parent == coll.gameObject.transform)))
                    {
                        skip_next = false;
                        IEnumerator created_enum = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(((object)(created_colliders)));
                        while (created_enum.MoveNext())
                        {
                            object tmp_ccoll_o = created_enum.Current;
                            if (!((tmp_ccoll_o is UnityEngine.Collider)))
                            {
                                tmp_ccoll_o = Boo.Lang.Runtime.RuntimeServices.Coerce(tmp_ccoll_o, typeof(UnityEngine.Collider));
                            }
                            UnityEngine.Collider tmp_ccoll = ((UnityEngine.Collider)(tmp_ccoll_o));
                            if ((child_coll.gameObject.name == tmp_ccoll.gameObject.name))
                            {
                                skip_next = true;
                            }
                        }
                        if (!(skip_next))
                        {
                            tmp_child_colliders.Add(child_coll);
                        }
                    }
                }
                // Colliders on a layer in colliders_to_control_mask are left untouched.
                if (!(skip))
                {
                    UnityEngine.GameObject new_coll_go = null;
                    new_coll_go = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(coll.gameObject, coll.gameObject.transform.position, coll.gameObject.transform.rotation)));
                    // Recorded so that later candidates keep child colliders named like this
                    // clone.
                    created_colliders.Add(new_coll_go.collider);
                    new_coll_go.transform.parent = coll.gameObject.transform;
                    new_coll_go.gameObject.name = (new_coll_go.gameObject.name + "_newColl");
                    UnityEngine.Renderer renderer = ((UnityEngine.Renderer)(new_coll_go.gameObject.GetComponent(typeof(UnityEngine.Renderer))));
                    UnityEngine.MeshFilter mesh_filter = ((UnityEngine.MeshFilter)(new_coll_go.gameObject.GetComponent(typeof(UnityEngine.MeshFilter))));
                    UnityEngine.Object.DestroyImmediate(renderer);
                    UnityEngine.Object.DestroyImmediate(mesh_filter);
                    UnityEngine.Object.DestroyImmediate(coll);
                    // The child list was gathered before cloning, so the new clone is not in it.
                    IEnumerator child_enum = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(((object)(tmp_child_colliders)));
                    while (child_enum.MoveNext())
                    {
                        object tmp_child_o = child_enum.Current;
                        if (!((tmp_child_o is UnityEngine.Collider)))
                        {
                            tmp_child_o = Boo.Lang.Runtime.RuntimeServices.Coerce(tmp_child_o, typeof(UnityEngine.Collider));
                        }
                        UnityEngine.Collider tmp_child = ((UnityEngine.Collider)(tmp_child_o));
                        if (tmp_child) {
                            UnityEngine.Object.DestroyImmediate(tmp_child.gameObject);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Forwards to every area's LodObj.
    /// </summary>
    public virtual void SetupDeviceInfos()
    {
        for (int i = 0; (i < Extensions.get_length(this.lodAreas_obj)); (i)++)
        {
            (((LodObj)(this.lodAreas_obj[i].GetComponent(typeof(LodObj))))).SetupDeviceObjs();
        }
    }
    public virtual void Main()
    {
    }
}
[Serializable()]
public class LodObjDeviceInfo
{
    public UnityEngine.GameObject[] controlled_objs;
}
