/*
 * Makes this object trail a separate transform, realThing, by easing its position and rotation
 * toward it every frame, and registers itself with the scene's SceneController_game as camera
 * target and follow camera. Start records the starting damping values, which Shake raises and
 * ShakeOff restores, so Start has to run before either of them. Other methods swap in the burned
 * texture, switch between two shadow objects and snapshot parts of the target's rotation.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[Serializable()]
public class HeliSmoother : MonoBehaviour
{
    public CameraFollowInfo[] camera_infos;
    public int v_type = 0;
    public HeliParts heli;
    public UnityEngine.MeshFilter main_body_mesh;
    public UnityEngine.Transform realThing;
    public float rollRot1;
    public float rollRot2;
    public float pitchRot1;
    public float pitchRot2;
    public float rotationDamping = 10f;
    private UnityEngine.Vector3 wantedPosition;
    private UnityEngine.Quaternion wantedRotation;
    public float damping;
    public float wantedRotZ;
    public float vel;
    public float smooth;
    private float zAngle;
    private float xAngle;
    private float yAngle;
    public float originalDamping;
    public float originalRotDamp;
    public float originalSmooth;
    public UnityEngine.GameObject shadowTop;
    public UnityEngine.GameObject shadowDown;
    public UnityEngine.Texture2D regTexture;
    public UnityEngine.Texture2D burnedTexture;
    public UnityEngine.Material mainMaterial;
    public UnityEngine.Vector3 relativePos;
    public SceneController_game sceneController;
    public UnityEngine.RaycastHit hit;
    public UnityEngine.Transform bottom_sensor;
    public UnityEngine.Transform insideTarget;
    public bool topCheck;
    public bool downCheck;
    private int i;
    public virtual void Explode()
    {
        this.mainMaterial.mainTexture = this.burnedTexture;
    }
    public virtual void SetFollowCam(int set_)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(("[HeliSmoother] SetFollowCam() set_ " + set_));
        }
        // An index at or past the end of camera_infos, or a missing array, leaves the camera
        // unchanged without an error.
        if ((this.camera_infos != null) && (Extensions.get_length(((System.Array)(this.camera_infos))) > set_))
        {
            this.sceneController.cameraController.SetFollowCam(this.camera_infos[set_]);
        }
    }
    public virtual void Start()
    {
        // Found by object name and needed first: SetCameraTarget, the body mesh hand-off and
        // SetFollowCam below all go through it.
        this.sceneController = ((SceneController_game)(UnityEngine.GameObject.Find("SceneController").GetComponent(typeof(SceneController_game))));
        // Captured once here. Shake scales from these values, so repeated Shake calls do not
        // compound, and ShakeOff returns to them.
        this.originalDamping = this.damping;
        this.originalSmooth = this.smooth;
        this.originalRotDamp = this.rotationDamping;
        // Starting on the target means Update's easing begins with no gap to close.
        this.transform.position = this.realThing.position;
        this.SetCameraTarget();
        if (this.main_body_mesh) {
            this.sceneController.body_mesh = this.main_body_mesh;
        }
        this.SetFollowCam(0);
    }
    public virtual void SetCameraTarget()
    {
        this.sceneController.SetTarget(this.gameObject.transform, this.insideTarget);
    }
    public virtual void GetPos()
    {
        this.wantedPosition = this.realThing.position;
    }
    public virtual void Update()
    {
        this.wantedRotation = this.realThing.rotation;
        // The Lerp t is deltaTime times damping, and Lerp clamps it to 1. With damping 5 at 60
        // frames per second, t is about 0.083, so the object covers roughly 8% of the remaining
        // gap each frame. Rotation uses twice rotationDamping.
        this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, this.realThing.position, (UnityEngine.Time.deltaTime * this.damping));
        this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, this.realThing.rotation, ((UnityEngine.Time.deltaTime * this.rotationDamping) * 2));
    }
    public virtual void ShadowTop()
    {
        // The flags make each switch happen only on a change of state, so calling ShadowTop every
        // frame sets the objects active only once.
        if (!(this.topCheck))
        {
            this.topCheck = true;
            this.downCheck = false;
            this.shadowTop.active = true;
            this.shadowDown.active = false;
        }
    }
    public virtual void ShadowDown()
    {
        if (!(this.downCheck))
        {
            this.topCheck = false;
            this.downCheck = true;
            this.shadowTop.active = false;
            this.shadowDown.active = true;
        }
    }
    public virtual void Pos1()
    {
        // These are raw quaternion components, not Euler angles in degrees.
        this.pitchRot1 = this.realThing.rotation.x;
        this.rollRot1 = this.realThing.rotation.z;
    }
    public virtual void Pos2()
    {
        this.pitchRot2 = this.realThing.rotation.x;
        this.rollRot2 = this.realThing.rotation.z;
    }
    public virtual void Shake()
    {
        // Rotation catch-up becomes ten times faster and position catch-up three times faster, so
        // the body follows the shaking target more tightly; smooth is zeroed.
        this.rotationDamping = (this.originalRotDamp * 10);
        this.damping = (this.originalDamping * 3);
        this.smooth = 0;
    }
    public virtual void ShakeOff()
    {
        this.rotationDamping = this.originalRotDamp;
        this.damping = this.originalDamping;
        this.smooth = this.originalSmooth;
    }
    public virtual void Main()
    {
    }
}
