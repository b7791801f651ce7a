/*
 * Inspects memory at runtime through an immediate-mode GUI panel. Each "Get All" button asks Unity
 * for the loaded objects of one category (textures, materials, meshes, audio clips, components,
 * game objects, every Object, or MonoBehaviours). It wraps each object in a Custom*Info record,
 * stores the records in that category's array, and sums the records' memoryMb into a total and
 * count shown as labels. The "Print infos" buttons set one print flag and, for general categories,
 * point actualGeneralAssets at a stored array, so a scrollable list is drawn beside the panel.
 * Update samples the managed heap size each frame, and testSceneGUI optionally adds a panel that
 * creates and destroys materials, loads scenes in several modes, allocates garbage and forces
 * collection.
 */
using UnityEngine;

using System;
using System.Collections;
using Object = UnityEngine.Object;

[System.Serializable]
public class MemoryProfiler : MonoBehaviour {
    /// <summary>
    /// When true, every list view skips entries whose name does not contain textFilter, so
    /// textFilter must then be non-null, because string.Contains throws on a null argument.
    /// </summary>
    public bool applyFilter = false;
    public string textFilter;
    /// <summary>
    /// Selects an extra panel at the right of OnGUI: 1 draws TestSceneGUI, 2 draws TestSceneGUI2,
    /// and any other value draws none.
    /// </summary>
    public int testSceneGUI=0;
    /// <summary>
    /// Read only in Awake, so changing it after the component has woken has no effect on
    /// persistence.
    /// </summary>
    public bool dontDestroyOnLoad;
    /// <summary>
    /// Texture records from the last GetAllTextures call; null before the first call and after
    /// ClearAllArrays, which the texture list view treats as empty.
    /// </summary>
    public CustomTextureInfo[] cT;
    public float textureMemory;
    public int textureCount;
    public CustomMaterialInfo[] cMats;
    public float materialsMemory;
    public int materialsCount;
    public CustomAssetInfo[] meshInfos;
    public float meshMemory;
    public int meshCount;
    public CustomAssetInfo[] audioInfos;
    public float audioMemory;
    public int audioCount;
    public CustomAssetInfo[] componentInfos;
    public float componentMemory;
    public int componentCount;
    public CustomAssetInfo[] gameObjectsInfos;
    public float gameObjectMemory;
    public int gameObjectCount;
    /// <summary>
    /// Records for every Object found by GetAllCCTexts, filled by the Object[] overload of
    /// AsssignCustomObjects.
    /// </summary>
    public CustomAssetInfo[] ccTexts_infos;
    public float ccMemory;
    public int ccCount;
    public CustomAssetInfo[] monoBehaviourInfos;
    public float monoMemory;
    public int monoCount;
    public bool findInResources = false;
    /// <summary>
    /// The array the general list view draws. It holds a reference to one category array, taken
    /// when a Print button is pressed. A later Get call replaces that category field with a new
    /// array but leaves this one pointing at the old records until Print is pressed again.
    /// </summary>
    public CustomAssetInfo[] actualGeneralAssets;
    /// <summary>
    /// Number of scene loads this instance has handled; OnLevelWasLoaded compares it with the
    /// counter of the instance that FindObjectOfType returns.
    /// </summary>
    public int startCnt=0;
    
    public bool selfDestructor=false;
    public int memAfterCollect = 0;
    public bool printMaterials = false;

    /// <summary>
    /// Chooses how GoToScene loads: 0 LoadLevel, 1 LoadLevelAdditive, 2 LoadLevelAdditiveAsync, 3
    /// LoadLevelAsync; any other value loads nothing. TestSceneGUI2 sets it right before starting
    /// the coroutine.
    /// </summary>
    public int loadType = 0;

    /// <summary>
    /// Slot (0 or 1) that the test panel creates or destroys a material in. The slider returns a
    /// float that the int cast truncates, so only the far right end, exactly 1.0, gives 1.
    /// </summary>
    public int tmpMatId = 0;
    public string tmpMatName;

    public bool printAudio = false;
    public bool printTextures = false;
    int sceneToLoad = 0;
    string textureName = "find by name";
    public int ccTexts_cnt;
    /// <summary>
    /// Texture that UnLoadTexture passes to Resources.UnloadAsset; that method clears the field
    /// afterwards.
    /// </summary>
    public Texture2D textureToUnload;
    public bool printGeneralInfos = false;
    /// <summary>
    /// Replaces cT with one record per input texture, in the same order; a null array throws on
    /// Length. The parameter shadows the textures field, so setting it to null afterwards clears
    /// only the local reference and leaves this.textures untouched.
    /// </summary>
    public virtual void AssignCustomTextures(Texture2D[] textures) {
        this.cT = new CustomTextureInfo[(textures).Length];
        for (int i = 0; i < (textures).Length; i++) {
            this.cT[i] = new CustomTextureInfo(textures[i]);
        }
        textures = null;
    }

    public virtual void AssignCustomMaterials(Material[] mats) {
        this.cMats = new CustomMaterialInfo[(mats).Length];
        for (int i = 0; i < (mats).Length; i++) {
            this.cMats[i] = new CustomMaterialInfo(mats[i]);
        }
        mats = null;
    }

    /// <summary>
    /// The AsssignCustomObjects overloads share one pattern: rebuild one category array with a
    /// record per input element. C# picks the overload from the argument's static array type, so
    /// callers must pass a typed array (Mesh[], AudioClip[] and so on) to fill the matching field.
    /// </summary>
    public virtual void AsssignCustomObjects(Mesh[] o) {
        if(this.meshInfos != null){
            this.meshInfos = null;      
        }
        this.meshInfos = new CustomAssetInfo[(o).Length];
        for (int i = 0; i < (o).Length; i++) {
            this.meshInfos[i] = new CustomAssetInfo(o[i]);
        }
        o = null;
    }

    public virtual void AsssignCustomObjects(AudioClip[] o) {
        if(this.audioInfos != null){
            this.audioInfos = null;      
        }
        this.audioInfos = new CustomAssetInfo[(o).Length];
        for (int i = 0; i < (o).Length; i++) {
            this.audioInfos[i] = new CustomAssetInfo(o[i]);
        }
        o = null;
    }

    /// <summary>
    /// A MonoBehaviour[] argument binds to the more specific MonoBehaviour overload below, not to
    /// this one, even though MonoBehaviour derives from Component.
    /// </summary>
    public virtual void AsssignCustomObjects(Component[] o) {
        if(this.componentInfos != null){
            this.componentInfos = null;      
        }
        this.componentInfos = new CustomAssetInfo[(o).Length];
        for (int i = 0; i < (o).Length; i++) {
            this.componentInfos[i] = new CustomAssetInfo(o[i]);
        }
        o = null;
    }

    public virtual void AsssignCustomObjects(GameObject[] o) {
        if(this.gameObjectsInfos != null){
            this.gameObjectsInfos = null;       
        }
        this.gameObjectsInfos = new CustomAssetInfo[(o).Length];
        for (int i = 0; i < (o).Length; i++) {
            this.gameObjectsInfos[i] = new CustomAssetInfo(o[i]);
        }
        o = null;
    }

    /// <summary>
    /// Receives any argument statically typed Object[], such as the full object list from
    /// GetAllCCTexts, and fills ccTexts_infos.
    /// </summary>
    public virtual void AsssignCustomObjects(Object[] o) {
        if(this.ccTexts_infos != null){
            this.ccTexts_infos = null;     
        }
        this.ccTexts_infos = new CustomAssetInfo[(o).Length];
        for (int i = 0; i < (o).Length; i++) {
            this.ccTexts_infos[i] = new CustomAssetInfo(o[i]);
        }
        o = null;
    }

    public virtual void AsssignCustomObjects(MonoBehaviour[] o) {
        if(this.monoBehaviourInfos != null){
            this.monoBehaviourInfos = null;       
        }
        this.monoBehaviourInfos = new CustomAssetInfo[(o).Length];
        for (int i = 0; i < (o).Length; i++) {
            this.monoBehaviourInfos[i] = new CustomAssetInfo(o[i]);
        }
        o = null;
    }

    /// <summary>
    /// Runs after each scene load. FindObjectOfType returns one active MemoryProfiler, which may be
    /// this one. If that instance has counted more loads, this GameObject is destroyed: with a
    /// persistent copy at startCnt 1 and a freshly loaded copy at 0, the fresh copy removes itself
    /// when the lookup returns the persistent one. Destroy takes effect at the end of the frame, so
    /// the counter below is still incremented on the doomed copy.
    /// </summary>
    public virtual void OnLevelWasLoaded() {
        if (((MemoryProfiler)FindObjectOfType(typeof(MemoryProfiler))).startCnt > this.startCnt) {
            Destroy(gameObject);
        }
        startCnt+=1;
    }

    /// <summary>
    /// Marking the GameObject here makes it survive LoadLevel in GoToScene, so the panel and its
    /// counters persist across scene changes.
    /// </summary>
    public virtual void Awake() {
        if (dontDestroyOnLoad) {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Drops the references to all eight record arrays so those records can be collected. Totals
    /// and counts keep their last values, and actualGeneralAssets, textures and audios still
    /// reference their arrays.
    /// </summary>
    public virtual void ClearAllArrays() {
        this.cT = null;
        this.cMats = null;
        this.meshInfos = null;
        this.audioInfos = null;
        this.componentInfos = null;
        this.gameObjectsInfos = null;
        this.ccTexts_infos = null;
        this.monoBehaviourInfos = null;
    }
   
    public long totalMemoryUsed;
    public double totalMemoryMb;

    /// <summary>
    /// GC.GetTotalMemory(false) reports managed heap bytes without forcing a collection. Dividing
    /// by 1024 twice gives megabytes, e.g. 52428800 bytes becomes 50.
    /// </summary>
    public virtual void Update() {
        totalMemoryUsed = System.GC.GetTotalMemory(false);
        totalMemoryMb = totalMemoryUsed / 1024f / 1024f;
    }

    /// <summary>
    /// Draws the layout as an outer horizontal group: the control column, then the chosen list,
    /// then the optional test panel, all side by side. Every Begin call needs its End on every
    /// pass. Unity calls OnGUI more than once per frame (layout and repaint events among them), so
    /// a button acts only during the event that carries the click.
    /// </summary>
    public virtual void OnGUI() {
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical("box");
        if (GUILayout.Button("Get General infos ")) {
            GetMemoryNow();
        }
        GUILayout.Label("All " + all_cnt);
        GUILayout.BeginHorizontal();

        GUILayout.Label("Textures " + text_cnt);
        GUILayout.Label("Textures 2D " + text2d_cnt);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();

        GUILayout.Label("AudioClips " + audio_cnt);
        GUILayout.Label("Meshes " + mesh_cnt);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();

        GUILayout.Label("Materials " + mat_cnt);
        GUILayout.Label("GameObjects " + go_cnt);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();

        GUILayout.Label("Components " + cmpt_cnt);
        GUILayout.Label("CCTexts  = " + ccTexts_cnt);
        GUILayout.EndHorizontal();
       
        findInResources = GUILayout.Toggle(findInResources, "Find In resources");
        // Keeps at most four characters of the megabyte value, e.g. "50.123" shows as "50.1" and
        // "123.456" as "123.".
        string s = totalMemoryMb.ToString();
        if (s.Length > 4) {
            s = s.Substring(0, 4);
        }
        GUILayout.Label("Total memory used = " + s);
        s = (((totalMemoryUsed - memAfterCollect)) / 1024f / 1024f).ToString();
        if (GUILayout.Button("Get String count")) {
            GetStringInfos();
        }
        if (GUILayout.Button("Clear All Arrays")) {
            ClearAllArrays();
        }
        if (GUILayout.Button("UNload unused Assets")) {
            Resources.UnloadUnusedAssets();
        }
       
        GUILayout.BeginHorizontal();
        textureName = GUILayout.TextField(textureName, 50);
        if (GUILayout.Button("Print Associated Objects")) {
            GetStringInfos(textureName);
        }

        GUILayout.EndHorizontal();
        GUILayout.Label("Total MATERIALS Memory : " + materialsMemory + " cnt = " + materialsCount);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Get All MATERIALS infos")) {
            GetAllMaterials();
        }
        // Each Print button clears the other flags, so at most one list is chosen; the if/else
        // chain further down would otherwise favour textures over materials over general assets.
        if (GUILayout.Button("Print infos")) {
            printMaterials = true;
            printTextures = false;
            printAudio = false;
            printMonoBehaviours = false;
            printGeneralInfos = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("Total TEXTURE Memory : " + textureMemory + " cnt = " + textureCount);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Get All Texture info")) {
            GetAllTextures();
        }
        if (GUILayout.Button("Print infos")) {
            printMaterials = false;
            printGeneralInfos = false;

            printTextures = true;
            printAudio = false;
            printMonoBehaviours = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("Total MESH Mem : " + meshMemory + " cnt = " + meshCount);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Get All MESH info")) {
            GetAllMeshes();
        }
        if (GUILayout.Button("Print infos")) {
            // Points the shared general view at the current mesh array; pressing this before Get
            // All MESH info leaves it null, which the view draws as an empty box.
            actualGeneralAssets = meshInfos;
            printGeneralInfos = true;
            printTextures = false;
            printAudio = false;
            printMonoBehaviours = false;
            printMaterials = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("Total MONO Memory : " + monoMemory + " cnt = " + monoCount);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Get All MOno infos")) {
            GetAllMonobehaviours();
        }
        if (GUILayout.Button("Print infos")) {
            actualGeneralAssets = monoBehaviourInfos;
            printMaterials = false;
            printGeneralInfos = true;
            printTextures = false;
            printAudio = false;
            printMonoBehaviours = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("Total Components Memory : " + componentMemory + " cnt = " + componentCount);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Get All Component infos")) {
            GetAllComponents();
        }
        if (GUILayout.Button("Print infos")) {
            actualGeneralAssets = componentInfos;
            printMaterials = false;
            printGeneralInfos = true;
            printTextures = false;
            printAudio = false;
            printMonoBehaviours = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("Total AUDIO Mem : " + audioMemory + " cnt = " + audioCount);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Get All audio info")) {
            GetAllAudios();
        }
        if (GUILayout.Button("Print infos")) {
            actualGeneralAssets = audioInfos;
            printGeneralInfos = true;
            printTextures = false;
            printAudio = false;
            printMonoBehaviours = false;
            printMaterials = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("Total CCTexts Memory : " + ccMemory + " cnt = " + ccCount);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Get All CCTexts info")) {
            GetAllCCTexts();
        }
        if (GUILayout.Button("Print infos")) {
            actualGeneralAssets = ccTexts_infos;
            printGeneralInfos = true;
            printTextures = false;
            printAudio = false;
            printMonoBehaviours = false;
            printMaterials = false;
        }
        GUILayout.EndHorizontal();
        if (GUILayout.Button("Print NONE")) {
            printGeneralInfos = false;
            printTextures = false;
            printAudio = false;
            printMonoBehaviours = false;
            printMaterials = false;
        }
        GUILayout.EndVertical();
        // Only one list is drawn per pass, chosen by the first set flag in this order.
        if (this.printTextures) {
            PrintAllTextures();
        }
        else if (this.printMaterials) {
            PrintAllMaterials();
        }
        else if (this.printGeneralInfos) {
            PrintAllGeneralAssetInfo(this.actualGeneralAssets);
        }
        if (testSceneGUI == 1) {
            TestSceneGUI();
        }
        else if (testSceneGUI == 2) {
            TestSceneGUI2();
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Draws the material and unload test controls. CreateMaterial and DestroyMaterial act on the
    /// slot picked by the slider, and LoadScene uses whatever loadType was last set.
    /// </summary>
    public virtual void TestSceneGUI() {
        GUILayout.BeginVertical("box");
        tmpMatId = (int)GUILayout.HorizontalSlider(tmpMatId, 0, 1);
        GUILayout.BeginHorizontal("box");
        GUILayout.Label("Mat Name : ");
        tmpMatName = GUILayout.TextArea(tmpMatName,20);
        GUILayout.EndHorizontal();
        if (GUILayout.Button("CreateMaterial")) {
            CreateMaterialWithName(tmpMatId, tmpMatName);
        }
        if (GUILayout.Button("DestroyMaterial")) {
            DestroyMat(tmpMatId);
        }
        GUILayout.BeginHorizontal("box");
        // The float slider from 0 to 2 is truncated, so scene 0 covers most of the left half, 1
        // most of the right, and 2 only the end stop.
        sceneToLoad = (int)GUILayout.HorizontalSlider(sceneToLoad, 0, 2);
        if (GUILayout.Button("LoadScene")) {
            StartCoroutine(GoToScene(sceneToLoad));
        }
        GUILayout.EndHorizontal();
        if (GUILayout.Button("reference mat script")) {
            ReferenceMatScript();
        }
        if (GUILayout.Button("Un-Reference mat script")) {
            UnReferenceMatScript();
        }
        if (GUILayout.Button("Christopher Lambert")) {
            MegaUnload();
        }
        if (GUILayout.Button("Unload texture")) {
            UnLoadTexture();
        }
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Each load button sets loadType first, so the GoToScene coroutine started on the next line
    /// reads the matching mode.
    /// </summary>
    public virtual void TestSceneGUI2() {
        GUILayout.BeginVertical("box");
        GUILayout.Space(30);
        if (GUILayout.Button("LoadScene 0 regular")) {
            loadType = 0;
            StartCoroutine(GoToScene(0));
        }
        if (GUILayout.Button("LoadScene 0 additive")) {
            loadType = 1;
            StartCoroutine(GoToScene(0));
        }
        if (GUILayout.Button("LoadScene 0 additive Async")) {
            loadType = 2;
            StartCoroutine(GoToScene(0));
        }
        GUILayout.Space(10);
        if (GUILayout.Button("LoadScene 1 regular")) {
            loadType = 0;
            StartCoroutine(GoToScene(1));
        }
        if (GUILayout.Button("LoadScene 1 additive")) {
            loadType = 1;
            StartCoroutine(GoToScene(1));
        }
        if (GUILayout.Button("LoadScene 1 additive Async")) {
            loadType = 2;
            StartCoroutine(GoToScene(1));
        }
        if (GUILayout.Button("LoadScene 1  Async")) {
            loadType = 3;
            StartCoroutine(GoToScene(1));
        }
        GUILayout.Space(10);
        if (GUILayout.Button("LoadScene 2 regular")) {
            loadType = 0;
            StartCoroutine(GoToScene(2));
        }
        if (GUILayout.Button("LoadScene 2  Async")) {
            loadType = 3;
            StartCoroutine(GoToScene(2));
        }
        GUILayout.Space(10);
        // Pairs with Garbage Collect below: allocate garbage, then force GC.Collect, and watch the
        // total memory label change.
        if (GUILayout.Button("Allocate  ")) {
            AllocateMemory();
        }
        if (GUILayout.Button("Garbage Collect")) {
            System.GC.Collect();
        }
        GUILayout.EndVertical();
    }

    public virtual void ReferenceMatScript() {

    }

    /// <summary>
    /// UnloadUnusedAssets starts an asynchronous unload of assets that nothing references any more,
    /// such as a material whose field reference was dropped.
    /// </summary>
    public virtual void UnReferenceMatScript() {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// The Unity Object truth test is false for both null and destroyed objects, so UnloadAsset
    /// runs only on a live texture. The field is cleared either way.
    /// </summary>
    public virtual void UnLoadTexture() {
        if (this.textureToUnload) {
            Resources.UnloadAsset(this.textureToUnload);
        }
        this.textureToUnload = null;

    }
    /// <summary>
    /// Counts filled by GetMemoryNow and shown as labels at the top of the panel.
    /// </summary>
    public int all_cnt;
    public int text_cnt;
    public int text2d_cnt;
    public int audio_cnt;
    public int mesh_cnt;
    public int mat_cnt;
    public int go_cnt;
    public int cmpt_cnt; 
    public int strings_cnt;
    public int string_char_cnt;      

    /// <summary>
    /// Resources.FindObjectsOfTypeAll includes inactive objects and loaded assets, not only scene
    /// objects. A query for a base type counts its subclasses too, so text_cnt includes every
    /// Texture2D and is at least text2d_cnt.
    /// </summary>
    public virtual void GetMemoryNow() {
        text_cnt = Resources.FindObjectsOfTypeAll(typeof(Texture)).Length;
        text2d_cnt = Resources.FindObjectsOfTypeAll(typeof(Texture2D)).Length;
        audio_cnt = Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length;
        mesh_cnt = (Resources.FindObjectsOfTypeAll(typeof(Mesh))).Length;
        mat_cnt = Resources.FindObjectsOfTypeAll(typeof(Material)).Length;
        go_cnt = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
        cmpt_cnt = Resources.FindObjectsOfTypeAll(typeof(Component)).Length;
        mat_cnt = Resources.FindObjectsOfTypeAll(typeof(Material)).Length;

    }
    /// <summary>
    /// Arrays from the last texture and audio queries. They keep the queried objects referenced
    /// until the next query, even after ClearAllArrays.
    /// </summary>
    public Texture2D[] textures;
    public AudioClip[] audios;

    public MonoBehaviour[] monoBehaviours;
    public bool printMonoBehaviours;
    public Vector2 scrollPositionMono;

    /// <summary>
    /// Input for FindReferencesToReferences; this class only reads it and never assigns it.
    /// </summary>
    public Object[] findReferencesResults;

    public Object[] megaRefResults;
    /// <summary>
    /// For each object in findReferencesResults, asks
    /// FrozenMemoryTools.FindObjectsOfTypeWithRefsToObject for the objects that reference it. Each
    /// result list is wrapped in a UnityScript array, its count is logged when non-empty, and each
    /// found record's target is appended to one combined list. The combined list is then converted
    /// to an Object[] in megaRefResults. The same target can appear more than once if it references
    /// several inputs.
    /// </summary>
    public virtual void FindReferencesToReferences() {
        UnityScript.Lang.Array megaRes = new UnityScript.Lang.Array();
        for (int objId = 0; objId < (findReferencesResults).Length; objId+=1) {
           UnityScript.Lang.Array actualRes = new UnityScript.Lang.Array(FrozenMemoryTools.FindObjectsOfTypeWithRefsToObject(typeof(Object), findReferencesResults[objId], true, true));
           if (actualRes.length > 0) {
             Debug.Log("MemoryProfiler    FindReferencesToReferences   found stuff actualRes.length = " + actualRes.length);
           }
           foreach (ObjectWithRefs found in actualRes) megaRes.push(found.target);
       }
       this.megaRefResults = (Object[])(megaRes.ToBuiltin(typeof(Object)));
    }
    public Vector2 scrollPositionTexture;
    public Vector2 scrollPositionAudio;
    /// <summary>
    /// Draws the texture records. The early return still closes the vertical group so Begin/End
    /// stay paired.
    /// </summary>
    public virtual void PrintAllTextures() {
        GUILayout.BeginVertical("box");
        if (GUILayout.Button("MEga findRef")) {
            FindReferencesToReferences();
        }
        if (this.cT == null || ((cT).Length == 0)) {
            GUILayout.EndVertical();
            return;
        }
        // All three list views share scrollPositionTexture, so switching between lists keeps the
        // current scroll offset.
        this.scrollPositionTexture = GUILayout.BeginScrollView(this.scrollPositionTexture, GUILayout.Width(600), GUILayout.Height(600));
        for (int textId = 0; textId < (cT).Length; textId += 1) {
            // Textures narrower than 256 pixels are hidden whatever the filter says: a 128x1024
            // texture is skipped, while a 256x16 one is listed.
            if (cT[textId].width < 256) {
                continue;
            }
            if (this.applyFilter && !cT[textId].name.Contains(this.textFilter)) {
                continue;
            }
            GUILayout.TextField("textures[" + textId + "].name = " + cT[textId].name + "  txt size = " + cT[textId].width + "," + cT[textId].height + "\n txt format = " + cT[textId].format + " Text mem : " + cT[textId].memoryMb, 200);
            if (GUILayout.Button("FindReferences")) {
            }
        }
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Same layout as the texture view, but without a size cut-off; the filter is matched against
    /// matName.
    /// </summary>
    public virtual void PrintAllMaterials() {
        GUILayout.BeginVertical("box");

        if (this.cMats == null || ((cMats).Length == 0)) {
            GUILayout.EndVertical();
            return;
        }
        this.scrollPositionTexture = GUILayout.BeginScrollView(this.scrollPositionTexture, GUILayout.Width(600), GUILayout.Height(600));
        for (int cMatInd = 0; cMatInd < (cMats).Length; cMatInd += 1) {
           
            if (this.applyFilter && !cMats[cMatInd].matName.Contains(this.textFilter)) {
                continue;
            }
            GUILayout.TextField("cMats[" + cMatInd + "].name = " + cMats[cMatInd].matName, 200);
            if (GUILayout.Button("FindReferences")) {
            }
        }
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Draws name and memoryMb for any CustomAssetInfo array, which is how meshes, MonoBehaviours,
    /// components, audio and all objects share one view.
    /// </summary>
    public virtual void PrintAllGeneralAssetInfo(CustomAssetInfo[] ass) {
        GUILayout.BeginVertical("box");

        if (ass == null || ((ass).Length == 0)) {
            GUILayout.EndVertical();
            return;
        }
        this.scrollPositionTexture = GUILayout.BeginScrollView(this.scrollPositionTexture, GUILayout.Width(600), GUILayout.Height(600));
        for (int assetId = 0; assetId < (ass).Length; assetId += 1) {
           
            if (this.applyFilter && !ass[assetId].name.Contains(this.textFilter)) {
                continue;
            }
            GUILayout.TextField("ass[" + assetId + "].name = " + ass[assetId].name + "  memory = " + ass[assetId].memoryMb, 200);
        }
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Sums memoryMb over the records. An empty array gives 0; a null array throws on Length. The
    /// texture and material versions below do the same for their record types.
    /// </summary>
    public virtual float GeneralMemoryCheck(CustomAssetInfo[] ass) {
        float memory = 0;
        for (int i = 0; i < (ass).Length; i++) {
            memory += ass[i].memoryMb;
        }
        return memory;
    }

    public virtual float TextureMemoryCheck(CustomTextureInfo[] ass) {
        float memory = 0;
        for (int i = 0; i < (ass).Length; i++) {
            memory += ass[i].memoryMb;
        }
        return memory;
    }
    public virtual float MaterialMemoryCheck(CustomMaterialInfo[] ass) {
        float memory = 0;
        for (int i = 0; i < (ass).Length; i++) {
            memory += ass[i].memoryMb;
        }
        return memory;
    }

    /// <summary>
    /// findInResources chooses between Resources.FindObjectsOfTypeAll, which also returns hidden
    /// objects and loaded assets, and FindObjectsOfType, which returns loaded active objects only.
    /// The other Get methods make the same choice. Records are rebuilt first, and the total and
    /// count are then taken from the new cT.
    /// </summary>
    public virtual void GetAllTextures() {
        if (findInResources) {
            textures = (Texture2D[])(Resources.FindObjectsOfTypeAll(typeof(Texture2D)));
        }
        else {
            textures = (Texture2D[])(FindObjectsOfType(typeof(Texture2D)));
        }
        AssignCustomTextures(this.textures);
        textureMemory = TextureMemoryCheck(cT);
        textureCount = (cT).Length;
    }

    public virtual void GetAllMaterials() {
        Material[] mats = null;
        if (findInResources) {
            mats = (Material[])(Resources.FindObjectsOfTypeAll(typeof(Material)));
        }
        else {
            mats = (Material[])(FindObjectsOfType(typeof(Material)));
        }
        AssignCustomMaterials(mats);
        materialsMemory = MaterialMemoryCheck(cMats);
        materialsCount = (cMats).Length;
    }

    public virtual void GetAllAudios() {
        if (findInResources) {
            audios = (AudioClip[])(Resources.FindObjectsOfTypeAll(typeof(AudioClip)));
        }
        else {
            audios = (AudioClip[])(FindObjectsOfType(typeof(AudioClip)));
        }
        // The static type AudioClip[] selects the audio overload, so audioInfos is filled before
        // its total is read.
        AsssignCustomObjects(this.audios);
        audioMemory = GeneralMemoryCheck(audioInfos);
        audioCount = (audioInfos).Length;
    }
    public virtual void GetAllComponents() {
        Component[] ass = null;
        if (findInResources) {
            ass = (Component[])(Resources.FindObjectsOfTypeAll(typeof(Component)));
        }
        else {
            ass = (Component[])(FindObjectsOfType(typeof(Component)));
        }
        AsssignCustomObjects(ass);
        componentMemory = GeneralMemoryCheck(componentInfos);
        componentCount = (componentInfos).Length;
    }
    public virtual void GetAllGameObjects() {
        GameObject[] ass = null;
        if (findInResources) {
            ass = (GameObject[])(Resources.FindObjectsOfTypeAll(typeof(GameObject)));
        }
        else {
            ass = (GameObject[])(FindObjectsOfType(typeof(GameObject)));
        }
        AsssignCustomObjects(ass);
        gameObjectMemory = GeneralMemoryCheck(gameObjectsInfos);
        gameObjectCount = (gameObjectsInfos).Length;
    }

    /// <summary>
    /// Queries every Object, of any type. The result can be large and feeds the "CCTexts" total and
    /// count.
    /// </summary>
    public virtual void GetAllCCTexts() {
        Object[] ass = null;
        if (findInResources) {
            ass = Resources.FindObjectsOfTypeAll(typeof(Object));
        }
        else {
            ass = FindObjectsOfType(typeof(Object));
        }
        AsssignCustomObjects(ass);
        ccMemory = GeneralMemoryCheck(ccTexts_infos);
        ccCount = (ccTexts_infos).Length;
    }
    public virtual void GetAllMonobehaviours() {
        MonoBehaviour[] ass = null;
        if (findInResources) {
            ass = (MonoBehaviour[])(Resources.FindObjectsOfTypeAll(typeof(MonoBehaviour)));
        }
        else {
            ass = (MonoBehaviour[])(FindObjectsOfType(typeof(MonoBehaviour)));
        }
        AsssignCustomObjects(ass);
        monoMemory = GeneralMemoryCheck(monoBehaviourInfos);
        monoCount = (monoBehaviourInfos).Length;
    }

    public virtual void GetAllMeshes() {
        Mesh[] ass = null;
        if (findInResources) {
            ass = (Mesh[])(Resources.FindObjectsOfTypeAll(typeof(Mesh)));
        }
        else {
            ass = (Mesh[])(FindObjectsOfType(typeof(Mesh)));
        }
        AsssignCustomObjects(ass);
        meshMemory = GeneralMemoryCheck(meshInfos);
        meshCount = (meshInfos).Length;
    }

    public virtual void GetStringInfos() {
        this.strings_cnt = ((strings).Length);
    }

    private string[] strings = new string[0];
    /// <summary>
    /// Refreshes strings_cnt, then adds up the character length of each stored string; a null
    /// element would throw.
    /// </summary>
    public virtual void GetStringCharInfos() {
        GetStringInfos();
        string_char_cnt = 0;
        for (int strId = 0; strId < (strings).Length; strId += 1) {
            string_char_cnt += strings[strId].Length;
        }
    }

    public virtual void OrderBySize() {

    }

    private GameObject[] foundObjects;
    private Renderer[] renderers;
    /// <summary>
    /// Scans every Renderer, including inactive ones and assets, for a shared material whose main
    /// texture's name equals TEXTURE_NAME. The match is exact and case-sensitive, and only
    /// sharedMaterial (the first material) is checked. The Unity truth tests skip renderers with no
    /// material or no main texture. A warning header is logged before the first match and each
    /// match's GameObject name is logged. Both arrays are released at the end, so the console is
    /// the only output.
    /// </summary>
    public virtual void GetStringInfos(string TEXTURE_NAME) {

        int found_cnt = 0;
        renderers = (Renderer[])(Resources.FindObjectsOfTypeAll(typeof(Renderer)));
        this.foundObjects = new GameObject[(renderers).Length];
        if ((renderers != null) && ((renderers).Length > 0)) {
            for (int i = 0; i < (renderers).Length; i+=1) {
                if (!renderers[i].sharedMaterial) {
                    continue;
                }
                if (!renderers[i].sharedMaterial.mainTexture) {
                    continue;
                }
                if (((renderers[i].sharedMaterial.mainTexture)).name == TEXTURE_NAME) {
                    if (found_cnt == 0) Debug.LogWarning("GameObjects who use texture " + TEXTURE_NAME + " are:");
                    found_cnt += 1;
                    // Matches are stored at the renderer's own index, so the array stays sparse
                    // rather than packed.
                    this.foundObjects[i] = renderers[i].gameObject;
                    Debug.Log(renderers[i].gameObject.name);
                }
            }
            if (found_cnt == 0) Debug.LogWarning("no GameObject who uses texture " + TEXTURE_NAME + " have been found");
        }
        this.foundObjects = null;
        this.renderers = null;
    }
    /// <summary>
    /// Optionally starts unloading unused assets, then loads scene id in the mode given by
    /// loadType. The synchronous modes end the coroutine at once. The async modes yield the
    /// AsyncOperation, so the coroutine resumes only when loading finishes. A non-additive load
    /// destroys this object unless dontDestroyOnLoad was set.
    /// </summary>
    public virtual IEnumerator GoToScene(int id) {
        if (unloadAssets) Resources.UnloadUnusedAssets();
        if (loadType == 0) {
            Application.LoadLevel(id);
            yield break;
        }
        else if (loadType == 1) {
            Application.LoadLevelAdditive(id);
            yield break;
        }
        else if (loadType == 2) {
            AsyncOperation async = Application.LoadLevelAdditiveAsync(id);
            yield return async;
        }
        else if (loadType == 3) {
            AsyncOperation async2 = Application.LoadLevelAsync(id);
            yield return async2;
        }
    }

    public Material tmpMaterial1;
    public Material tmpMaterial2;
    /// <summary>
    /// Fills slot 0 or 1 with a new material using the named shader and a 10x10 main texture named
    /// after it; other ids do nothing. Overwriting a slot drops the reference to the earlier
    /// material without destroying it, so that material and its texture stay in memory, where
    /// FindObjectsOfTypeAll can still find them.
    /// </summary>
    public virtual void CreateMaterialWithName(int id, string nm) {
        if (id == 0) {
            this.tmpMaterial1 = new Material(Shader.Find("Diffuse"));
            this.tmpMaterial1.name = nm;
            var tempTex = new Texture2D(10, 10);
            tempTex.name = nm + "_texture";
            this.tmpMaterial1.mainTexture = tempTex;
        }
        if (id == 1) {
            this.tmpMaterial2 = new Material(Shader.Find("Diffuse"));
            this.tmpMaterial2.name = nm;
            var tempTex = new Texture2D(10, 10);
            tempTex.name = nm + "_texture";
            this.tmpMaterial2.mainTexture = tempTex;
        }
    }

    /// <summary>
    /// DestroyImmediate frees the material at once, but not the texture created with it. Afterwards
    /// the field holds a destroyed object, which Unity compares equal to null.
    /// </summary>
    public virtual void DestroyMat(int id) {
        if (id == 0) {
            DestroyImmediate(this.tmpMaterial1);
        }
        else if (id == 1) {
            DestroyImmediate(this.tmpMaterial2);

        }
    }

    /// <summary>
    /// Calls Resources.UnloadAsset on every Texture2D that FindObjectsOfTypeAll returns, including
    /// textures currently in use.
    /// </summary>
    public virtual void MegaUnload() {
        Object[] unloadable = Resources.FindObjectsOfTypeAll(typeof(Texture2D));
        for (var i = 0; i < (unloadable).Length; i++) {
            Resources.UnloadAsset(unloadable[i]);
        }
        unloadable = null;
    }
   
    /// <summary>
    /// Creates a 10240-slot reference array and fills the first 1024 slots with 1024-byte arrays,
    /// about 1 MB of byte data plus the slot array itself. Dropping the only reference leaves all
    /// of it as garbage for the Garbage Collect button to reclaim.
    /// </summary>
    public virtual void AllocateMemory() {
        object[] arrayReference = new object[10240];
        for (int i = 0; i < 1024; i += 1) {
            arrayReference[i] = new byte[1024];
        }
        arrayReference = null;
    }

    public virtual void Main() {
    }
	
    /// <summary>
    /// Read at the start of GoToScene to decide whether to call Resources.UnloadUnusedAssets before
    /// loading.
    /// </summary>
    public bool unloadAssets;
}
