/*
 * Turns the player's controls into four values each frame: thrust, turn, roll and elevator. They
 * come from on-screen analog sticks, the accelerometer or keyboard axes, chosen by control_mode.
 * Start runs SetupControl, which first lets PlatformDetect pick control_mode for the running
 * platform, then shows the sticks that mode needs, gives each stick its role for remote_mode and
 * applies the axis locks. Update dispatches on control_mode, and ControlVehicle copies the values
 * into the plane controller when v_type is 1.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
[System.Serializable]
public class InputController : MonoBehaviour
{
    public AnalogStick analogStick_left;
    public GameObject analogStick_left_obj;
    public AnalogStick analogStick_right;
    public GameObject analogStick_right_obj;
    public AccelerometerController accel;
    public PlatformControls[] platform_controls;
    public bool proMode = false;
    public int v_type = 0;
    public PlaneController planeController;
    public HeliController heliController;
    /// <summary>
    /// Selects the input source in Update: 0 is sticks, 1 is accelerometer plus left stick, 2 is
    /// keyboard, and 3 and 4 zero everything. Mode 5 leaves the values untouched, and other values
    /// update nothing.
    /// </summary>
    public int control_mode = 0;
    /// <summary>
    /// Values 1 to 4 decide which stick axis carries which input. Any other value gives the sticks
    /// no roles in SetupControl and leaves every axis active.
    /// </summary>
    public int remote_mode = 0;
    public bool pro_inverted_button = false;
    public float thrust_input = 0f;
    public float turn_input = 0f;
    public float roll_input = 0f;
    public float elevator_input = 0f;
    /// <summary>
    /// These three arrays are indexed by the same device number in SetupResolution, so each needs
    /// an entry at that index.
    /// </summary>
    public Rect[] device_touch_area;
    public Vector2[] device_touch_area_offsets;
    public StickPos[] stick_positions;
    public bool rudder_active = false;
    public bool aileron_active = false;
    public bool virgin = true;
    public Camera mainCamera;
    public WeaponController weaponController;
    public float zero0;
    public float zero1;
    public float zero2;
    RuntimePlatform act_pltf;
    bool sticksStatus;
    /// <summary>
    /// Stores which x axes may be used outside pro mode. They reach the sticks only on the next
    /// LockSticks call, which SetupControl makes.
    /// </summary>
    public virtual void  SetupLocks ( bool rud, bool ail  )  
    {
        this.rudder_active = rud;
        this.aileron_active = ail;
    }
    public virtual void  Start ( )  
    {
        this.SetupControl();
        // Finds the camera by object name; KeyboardControl sends InvertView to it.
        this.mainCamera = (Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
    }
    /// <summary>
    /// Waits one frame at a time until the left stick reference exists, then lets both sticks set
    /// up their plus/minus infos.
    /// </summary>
    public virtual IEnumerator  SetupSticks ( )  {
        while ( ! this.analogStick_left )          yield return null;
        this.analogStick_left.SetupPlusMinusInfos();
        this.analogStick_right.SetupPlusMinusInfos();
    }
    public virtual IEnumerator  SetupResolution ( int device  )  {
        if (Debug.isDebugBuild)          Debug.Log(RuntimeServices.op_Addition("[InputController] SetupResolution(device : int)  device : ", device));
        while ( ! this.analogStick_right )          yield return null;
        // Both sticks share one touch area, offset, scale and position, all taken from entry
        // device of the arrays.
        this.analogStick_right.touchArea = this.device_touch_area[device];
        this.analogStick_left.touchArea = this.device_touch_area[device];
        this.analogStick_left.touch_area_offset = this.device_touch_area_offsets[device];
        this.analogStick_right.touch_area_offset = this.device_touch_area_offsets[device];
        this.analogStick_left_obj.transform.localScale = this.stick_positions[device].stick_scale;
        this.analogStick_left_obj.transform.localPosition = this.stick_positions[device].stick_pos;
        this.analogStick_right_obj.transform.localScale = this.stick_positions[device].stick_scale;
        this.analogStick_right_obj.transform.localPosition = this.stick_positions[device].stick_pos;
        Vector3 localPosition = this.analogStick_right_obj.transform.localPosition;
        // The shared position is mirrored for the right stick by negating x. For example, a
        // stick_pos x of -3 puts the left stick at -3 and the right stick at 3.
        localPosition.x = this.analogStick_right_obj.transform.localPosition.x * -1;
        this.analogStick_right_obj.transform.localPosition = localPosition;
    }
    public virtual void  SetupControl ( )  
    {
        // Runs first so that control_mode reflects the platform before the sticks are configured.
        this.PlatformDetect();
        // A missing stick object is looked up by name, and its AnalogStick component is then taken
        // from it.
        if ( ! this.analogStick_left_obj )  
        {
            this.analogStick_left_obj = GameObject.Find("LeftStick");
            this.analogStick_left = (AnalogStick) this.analogStick_left_obj.GetComponent(typeof(AnalogStick));
        }
        if ( ! this.analogStick_right_obj )  
        {
            this.analogStick_right_obj = GameObject.Find("RightStick");
            this.analogStick_right = (AnalogStick) this.analogStick_right_obj.GetComponent(typeof(AnalogStick));
        }
        // Both sticks start hidden, and the branches below re-enable only the ones the vehicle
        // type and control mode use. For example, v_type 0 with control_mode 2 shows neither
        // stick.
        this.analogStick_left_obj.SetActiveRecursively(false);
        this.analogStick_right_obj.SetActiveRecursively(false);
        if ( this.v_type == 1 )  
        {
            if ( this.control_mode == 0 )              {
                this.analogStick_left_obj.SetActiveRecursively(true);
                this.analogStick_right_obj.SetActiveRecursively(true);
                // In modes 1 and 3 the left stick carries elevator, so it gets isMiddle and
                // y_reset and the right stick does not. Modes 2 and 4 give them to the right stick
                // instead.
                if ( this.remote_mode == 1 || this.remote_mode == 3 )  
                {
                    this.analogStick_left.isMiddle = true;
                    this.analogStick_right.isMiddle = false;
                    this.analogStick_right.y_reset = false;
                    this.analogStick_left.y_reset = true;
                }
                else 
if ( this.remote_mode == 2 || this.remote_mode == 4 )                  {
                    this.analogStick_left.isMiddle = false;
                    this.analogStick_right.isMiddle = true;
                    this.analogStick_left.y_reset = false;
                    this.analogStick_right.y_reset = true;
                }
            }
            else 
if ( this.control_mode == 1 )              {
                // Accelerometer mode needs only the left stick, which carries turn and thrust, so
                // it is shown with isMiddle and y_reset off.
                this.analogStick_left_obj.SetActiveRecursively(true);
                this.analogStick_left.isMiddle = false;
                this.analogStick_left.y_reset = false;
            }
            else 
if ( this.control_mode == 2 )              {
                this.analogStick_left_obj.SetActiveRecursively(true);
                this.analogStick_right_obj.SetActiveRecursively(true);
                if ( this.remote_mode == 1 || this.remote_mode == 3 )  
                {
                    this.analogStick_left.isMiddle = true;
                    this.analogStick_right.isMiddle = false;
                    this.analogStick_right.y_reset = false;
                    this.analogStick_left.y_reset = true;
                }
                else 
if ( this.remote_mode == 2 || this.remote_mode == 4 )                  {
                    this.analogStick_left.isMiddle = false;
                    this.analogStick_right.isMiddle = true;
                    this.analogStick_left.y_reset = false;
                    this.analogStick_right.y_reset = true;
                }
            }
        }
        else 
if ( this.v_type == 0 )          {
            if ( this.control_mode == 0 )              {
                this.analogStick_left_obj.SetActiveRecursively(true);
                this.analogStick_right_obj.SetActiveRecursively(true);
                if ( this.remote_mode == 1 || this.remote_mode == 3 )  
                {
                    this.analogStick_left.isMiddle = true;
                    this.analogStick_right.isMiddle = false;
                    this.analogStick_right.y_reset = false;
                    this.analogStick_left.y_reset = true;
                }
                else 
if ( this.remote_mode == 2 || this.remote_mode == 4 )                  {
                    this.analogStick_left.isMiddle = false;
                    this.analogStick_right.isMiddle = true;
                    this.analogStick_left.y_reset = false;
                    this.analogStick_right.y_reset = true;
                }
            }
            else 
if ( this.control_mode == 1 )              {
                this.analogStick_left_obj.SetActiveRecursively(true);
                this.analogStick_left.isMiddle = false;
                this.analogStick_left.y_reset = false;
            }
        }
        // Locks are applied after the roles are set. SetBounds is sent to both stick objects, and
        // no error is raised if nothing handles it.
        this.LockSticks();
        this.analogStick_left_obj.SendMessage("SetBounds", SendMessageOptions.DontRequireReceiver);
        this.analogStick_right_obj.SendMessage("SetBounds", SendMessageOptions.DontRequireReceiver);
        // Records whether the sticks are shown, judged by the left stick, which every mode that
        // shows any stick activates.
        this.sticksStatus = this.analogStick_left_obj.active;
    }
    public virtual void  PlatformDetect ( )  
    {
        this.act_pltf = UnityEngine.Application.platform;
        // With no platform table, control_mode keeps its current value.
        if ( this.platform_controls == null )          return ;
        Debug.Log(RuntimeServices.op_Addition("InputController       >>>>> PlatformDetect <<<<<   actual platform == ", this.act_pltf));
        // Every entry is checked with no break, so when several entries match the platform, the
        // last one not marked ignore_setup sets control_mode.
        for (int i = 0; i < Extensions.get_length(this.platform_controls); i++) {
            if ( this.act_pltf == this.platform_controls[i].platform_name && ! this.platform_controls[i].ignore_setup )              {
                this.control_mode = this.platform_controls[i].control_mode;
                Debug.Log(RuntimeServices.op_Addition("InputController    PlatformDetect() activated controls : ", this.control_mode));
            }
        }
    }
    public virtual void  WeaponSetup ( WeaponController cnt  )  
    {
        this.weaponController = cnt;
        // Double-tap fire is configured only when both sticks exist; the controller reference is
        // stored either way.
        if ( (bool) this.analogStick_left && (bool) this.analogStick_right )          {
            this.analogStick_left.doubleTapFire = true;
            this.analogStick_left.continuous_doubleTap = false;
            this.analogStick_left.doubleTap_gap = 0.35f;
            this.analogStick_left.doubleTapInput = 1;
            this.analogStick_right.doubleTapFire = true;
            this.analogStick_right.continuous_doubleTap = false;
            this.analogStick_right.doubleTap_gap = 0.35f;
            this.analogStick_right.doubleTapInput = 1;
        }
    }
    public virtual void  GetButtonInput ( int id, float val )  
    {
        if ( id == 1 && (bool) this.weaponController )  
        {
            // Only button id 1 is handled: a value above zero starts firing, and zero or below
            // stops it.
            if ( ! ( val <= 0 ) )              this.weaponController.firing = true;
            else 
                this.weaponController.firing = false;
        }
    }

    // Update is called once per frame
    public virtual void  Update ( )  
    {
        if ( this.control_mode == 0 )  
        {
            this.SticksControl();
        }
        else 
if ( this.control_mode == 1 )  
        {
            this.AccelControl();
        }
        else 
if ( this.control_mode == 2 )  
        {
            this.KeyboardControl();
        }
        else 
if ( this.control_mode == 3 )  
        {
            this.NoControl();
        }
        else 
if ( this.control_mode == 4 )  
        {
            this.JoysticksControl();
        }
        else 
if ( this.control_mode == 5 )  
        {
            this.JoysticksControlChina();
        }
    }
    public virtual void  SticksControl ( )  
    {
        // Each remote mode routes the two sticks' axes to the four inputs. Mode 1 uses left y for
        // elevator, left x for turn, right y for thrust and right x for roll. Mode 2 swaps
        // elevator and thrust between the sticks, mode 3 swaps turn and roll, and mode 4 swaps
        // both.
        if ( this.v_type == 1 )  
        {
            if ( this.remote_mode == 1 )  
            {
                this.elevator_input = this.analogStick_left.y_input;
                this.turn_input = this.analogStick_left.x_input;
                this.thrust_input = this.analogStick_right.y_input;
                this.roll_input = this.analogStick_right.x_input;
            }
            if ( this.remote_mode == 2 )  
            {
                this.elevator_input = this.analogStick_right.y_input;
                this.turn_input = this.analogStick_left.x_input;
                this.thrust_input = this.analogStick_left.y_input;
                this.roll_input = this.analogStick_right.x_input;
            }
            if ( this.remote_mode == 3 )  
            {
                this.elevator_input = this.analogStick_left.y_input;
                this.turn_input = this.analogStick_right.x_input;
                this.thrust_input = this.analogStick_right.y_input;
                this.roll_input = this.analogStick_left.x_input;
            }
            if ( this.remote_mode == 4 )  
            {
                this.elevator_input = this.analogStick_right.y_input;
                this.turn_input = this.analogStick_right.x_input;
                this.thrust_input = this.analogStick_left.y_input;
                this.roll_input = this.analogStick_left.x_input;
            }
            // The nested else binds to the inner if, and both branches compute 2t - 1, stretching
            // a 0 to 1 thrust to -1 to 1. For example, 0.75 gives 0.5 and 0.25 gives -0.5.
            if ( this.pro_inverted_button )              if ( this.thrust_input >= 0.5f )                  this.thrust_input = ( this.thrust_input - 0.5f ) * 2;
            else 
                this.thrust_input = ( 1 - this.thrust_input * 2 ) * -1;
        }
        else 
if ( this.v_type == 0 )          {
            // The v_type 0 routing matches the v_type 1 routing above.
            if ( this.remote_mode == 1 )  
            {
                this.elevator_input = this.analogStick_left.y_input;
                this.turn_input = this.analogStick_left.x_input;
                this.thrust_input = this.analogStick_right.y_input;
                this.roll_input = this.analogStick_right.x_input;
            }
            if ( this.remote_mode == 2 )  
            {
                this.elevator_input = this.analogStick_right.y_input;
                this.turn_input = this.analogStick_left.x_input;
                this.thrust_input = this.analogStick_left.y_input;
                this.roll_input = this.analogStick_right.x_input;
            }
            if ( this.remote_mode == 3 )  
            {
                this.elevator_input = this.analogStick_left.y_input;
                this.turn_input = this.analogStick_right.x_input;
                this.thrust_input = this.analogStick_right.y_input;
                this.roll_input = this.analogStick_left.x_input;
            }
            if ( this.remote_mode == 4 )  
            {
                this.elevator_input = this.analogStick_right.y_input;
                this.turn_input = this.analogStick_right.x_input;
                this.thrust_input = this.analogStick_left.y_input;
                this.roll_input = this.analogStick_left.x_input;
            }
            if ( this.pro_inverted_button )              if ( this.thrust_input >= 0.5f )                  this.thrust_input = ( this.thrust_input - 0.5f ) * 2;
            else 
                this.thrust_input = ( 1 - this.thrust_input * 2 ) * -1;
        }
    }
    public virtual void  LockSticks ( )  
    {
        // Every axis is enabled first, so pro mode, or a remote mode outside 1 to 4, leaves all
        // four axes active.
        this.analogStick_left.x_active = true;
        this.analogStick_left.y_active = true;
        this.analogStick_right.x_active = true;
        this.analogStick_right.y_active = true;
        // The whole remote mode chain sits under the proMode test. Outside pro mode, the x axis
        // carrying roll follows aileron_active and the one carrying turn follows rudder_active,
        // matching the routing in SticksControl.
        if ( ! this.proMode )          if ( this.remote_mode == 1 )  
        {
            this.analogStick_right.x_active = this.aileron_active;
            this.analogStick_left.x_active = this.rudder_active;
        }
        else 
if ( this.remote_mode == 2 )          {
            this.analogStick_right.x_active = this.aileron_active;
            this.analogStick_left.x_active = this.rudder_active;
        }
        else 
if ( this.remote_mode == 3 )          {
            this.analogStick_right.x_active = this.rudder_active;
            this.analogStick_left.x_active = this.aileron_active;
        }
        else 
if ( this.remote_mode == 4 )          {
            this.analogStick_right.x_active = this.rudder_active;
            this.analogStick_left.x_active = this.aileron_active;
        }
    }
    public virtual void  AccelControl ( )  
    {
        // Pitch and roll come from the smoothed accelerometer, while turn and thrust still come
        // from the left stick. That is why this mode shows only that stick.
        this.elevator_input = this.accel.zSmooth;
        this.roll_input = this.accel.ySmooth;
        this.turn_input = this.analogStick_left.x_input;
        this.thrust_input = this.analogStick_left.y_input;
    }
    public virtual void  KeyboardControl ( )  
    {
        // These axis names must be defined in the input settings, because Input.GetAxis throws for
        // an unknown name.
        this.elevator_input = Input.GetAxis("Vertical");
        this.turn_input = Input.GetAxis("Horizontal_2");
        this.thrust_input = Input.GetAxis("Vertical_2");
        this.roll_input = Input.GetAxis("Horizontal");
        if ( Input.GetKeyDown("c") )          this.mainCamera.gameObject.SendMessage("InvertView");
        // The on-screen sticks follow the keys: the left stick shows turn and thrust, and the
        // right stick shows roll and elevator.
        this.analogStick_left.KeyboardMove(this.turn_input, this.thrust_input);
        this.analogStick_right.KeyboardMove(this.roll_input, this.elevator_input);
    }
    public virtual void  JoysticksControl ( )  
    {
        this.elevator_input = 0;
        this.turn_input = 0;
        this.thrust_input = 0;
        this.roll_input = 0;
    }
    /// <summary>
    /// Leaves all four inputs at their last values.
    /// </summary>
    public virtual void  JoysticksControlChina ( )  
    {
    }
    public virtual void  NoControl ( )  
    {
        this.elevator_input = 0;
        this.roll_input = 0;
        this.turn_input = 0;
        this.thrust_input = 0;
    }
    public virtual void  ResetAllInput ( )  
    {
        this.analogStick_left.ResetAllInput();
        this.analogStick_right.ResetAllInput();
    }
    /// <summary>
    /// Copies the inputs into the plane controller only for v_type 1. Turn is passed on only when
    /// that controller is in pro mode.
    /// </summary>
    public virtual void  ControlVehicle ( )  
    {
        if ( this.v_type == 1 )  
        {
            this.planeController.thrustInput = this.thrust_input;
            this.planeController.pitchInput = this.elevator_input;
            this.planeController.rollInput = this.roll_input;
            if ( this.planeController.proMode )              this.planeController.turnInput = this.turn_input;
        }
    }
    public virtual void  HideSticks ( )  
    {
        this.sticksStatus = false;
        // Returns early when the right stick object is missing, after sticksStatus has already
        // been cleared.
        if ( ! this.analogStick_right_obj )          return ;
        this.analogStick_right_obj.SetActive(false);
        this.analogStick_left_obj.SetActive(false);
    }
    public virtual void  ShowSticks ( )  
    {
        this.sticksStatus = true;
        this.analogStick_right_obj.SetActive(true);
        this.analogStick_left_obj.SetActive(true);
    }
    public virtual void  RightStickOff ( )  
    {
        this.analogStick_right_obj.SetActive(false);
    }
    public virtual void  RightStickOn ( )  
    {
        this.analogStick_right_obj.SetActive(true);
    }
    public virtual void  Main ( )  
    {
    }
}
