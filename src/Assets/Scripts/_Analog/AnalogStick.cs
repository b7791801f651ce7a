/*
 * Turns touches inside a screen-space square around an on-screen stick model into x/y input
 * values, and tilts two stick transforms to match. MainSetup runs once after enable. It waits for
 * the scene controller's start0 flag, loads saved sensitivities from PlayerPrefs, and sizes the
 * bounds. It then waits for start2 before setting started, and Update does nothing until that flag
 * is set. The plus-minus GUI feeds sensitivity changes back through PlusMinusUpdate, which are
 * re-saved each time. An optional double-tap sends a button press and release through the
 * InputController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 

[System.Serializable]
public class AnalogStick:MonoBehaviour{
/// <summary>
/// Index 0 drives y_sens and index 1 drives x_sens, so at least two entries are required.
/// </summary>
public  PlusMinusObj[] plusMinusInfos;
/// <summary>
/// Kept in top-left-origin GUI pixels; SetBounds sets x and y from touch_area_offset, and width and
/// height come from the inspector.
/// </summary>
public  Rect  touchArea ;
public  Vector2 touch_area_offset ;
public  InputController inputController ;

// Double Tap Fire
public  bool doubleTapFire ;
public  bool continuous_doubleTap ;
public  float doubleTap_gap ;
/// <summary>
/// Button id sent to InputController.GetButtonInput, with value 1 for press and 0 for release.
/// </summary>
public  int doubleTapInput ;
public  bool tapLock ;
	    private bool doubleTapDown ;
	    /// <summary>
	    /// Set when a press has been sent and a release (value 0) is still owed at the end of
	    /// Update.
	    /// </summary>
	    private bool dTap_reset ;
	    /// <summary>
	    /// Cleared at the start of every Update and set on the frame a double-tap fires, so the
	    /// press and its release never go out on the same frame.
	    /// </summary>
	    private bool dTap_lock ;


public  bool x_active ;
public  bool y_active ;
/// <summary>
/// Centre-sprung vertical axis (-1..1 around stickCenter) when true; otherwise a throttle-style
/// axis mapped 0..1 from the bottom to the top of the bounds.
/// </summary>
public  bool isMiddle ;
/// <summary>
/// When false, lifting the finger resets only the x axis, so the y value and tilt stay where they
/// were left.
/// </summary>
public  bool y_reset ;
public  bool is_left ;

/// <summary>
/// Sensitivity-scaled output with a dead zone; the *_orig fields hold the raw -1..1 position used
/// to tilt the visual sticks.
/// </summary>
public  float x_input ;
public  float y_input ;
       private  float x_input_orig ; 
       private  float y_input_orig ; 
public  float x_sens ; 
public  float y_sens ; 
public  float x_low_sens ; 
public  float y_low_sens ; 
public  Vector2  low_sens_area ; 

public  float lerp_speed ; 

       private  bool stickDown ;  
       private  bool rightStickDown ;  
       /// <summary>
       /// Square in top-left-origin screen pixels, centred on the stick model's screen position.
       /// </summary>
       private  Rect stickBounds ;  
       private  Vector2 stickBounds_divided ;  
       /// <summary>
       /// Its y is flipped to bottom-left origin in SetBounds so it can be subtracted directly from
       /// Touch.position.
       /// </summary>
       private  Vector2 stickCenter ;  
       /// <summary>
       /// -1 means no finger currently owns the stick.
       /// </summary>
       private  int stickTouchId = -1 ; 

       private  float lastTouchTime  ;
       private  float lastTouchTime2  ;


public  SingleStick x_stick ; 
public  SingleStick y_stick ;  

public  bool hold ;  

public  Vector2 lDiff ;
public  Vector3 lDiff3 ;

public  GameObject center_point_debug ; 
public  GameObject dcp ; 
public  GameObject dcp2 ; 
public  GameObject dcp3 ; 

public 	SceneController_game sceneController ;  

       private  Touch touch ;
public  bool debug ;
public  bool started ;
public  bool setup_complete ;
       private  int i ;

public	void  SetupPlusMinusInfos (){
		
		for( i = 0; i < plusMinusInfos.Length; i++ ){
			// The key combines the vehicle resource name and the entry name, so each vehicle
			// stores its own values.
			plusMinusInfos[i].save_name = sceneController.persis.vehicle_resource + "_/" + plusMinusInfos[i].name ;
				
			// The separate flag key tells a stored value apart from a missing key; without the
			// flag, actual_value keeps its inspector default.
			if( PlayerPrefs.GetInt( plusMinusInfos[i].save_name + "_/hasBeenSaved" ) > 0 ){
				plusMinusInfos[i].hasBeenSaved = true ; 
				plusMinusInfos[i].actual_value = PlayerPrefs.GetFloat( plusMinusInfos[i].save_name );  
			} 
		
			// Registers each entry with the GUI, which later calls PlusMinusUpdate on this
			// GameObject when the user changes it.
			sceneController.main_gui.SetupPlusMinusValue( plusMinusInfos[i].id, plusMinusInfos[i].actual_value,
				plusMinusInfos[i].mod, this.gameObject );
				
   		}
   		
   		UpdatePlusMinusConnections(); 
	}

public	void  PlusMinusUpdate ( int id  ){
		for( i = 0; i < plusMinusInfos.Length; i++ ){
			// Pulls the new value from the GUI for every entry whose id matches; other entries
			// keep their values.
			if( plusMinusInfos[i].id == id ) plusMinusInfos[i].actual_value = 
				sceneController.main_gui.GetPlusMinusValue(id); 
		}
		
		UpdatePlusMinusConnections(); 
	}
	
public	void  UpdatePlusMinusConnections (){
		
		y_sens = plusMinusInfos[0].actual_value;  
		x_sens = plusMinusInfos[1].actual_value; 
		
		// Every change is written straight to PlayerPrefs.
		SavePlusMinusStatus(); 
	}

public	void  SavePlusMinusStatus (){
		for( i = 0; i < plusMinusInfos.Length; i++ ){
			PlayerPrefs.SetFloat( plusMinusInfos[i].save_name , plusMinusInfos[i].actual_value );  
			
			if(!plusMinusInfos[i].hasBeenSaved){
				PlayerPrefs.SetInt( plusMinusInfos[i].save_name + "_/hasBeenSaved", 1 );
				plusMinusInfos[i].hasBeenSaved = true;
			}
			  
		} 
	}
	 
public	void  Start (){
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		inputController = (InputController)GameObject.FindObjectOfType(typeof(InputController));
	}
	 
public	void  OnEnable (){
		if( !setup_complete ) StartCoroutine( MainSetup() );
	}

public	IEnumerator  MainSetup (){
		if( !sceneController ) sceneController = (SceneController_game)
			GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));  	
				
		while( !sceneController.start0 ) yield return null ; 
		
		// The setup order matters: SetBounds needs the cameras and screen size in place, and
		// Update needs stickBounds, so started is only set after both have run.
		yield return new WaitForSeconds( 0.2f ) ; 
		
		SetupPlusMinusInfos();  
		SetBounds();
   		
   	   while( !sceneController.start2 ) yield return null ; 
   		started = true;  
   		
   		setup_complete = true; 
   		
   		if( debug ) DebugSetup() ; 	
    }
    
    
public	void  DebugSetup (){ 
		 dcp = (Instantiate(center_point_debug) as GameObject); 
		 Vector3 pos = dcp.transform.position ; 
		 // Markers are placed at the touch area's centre, top-left and top-right corners, as
		 // fractions (0..1) of screen width and height; only x and y of the world position change.
		 pos.x = ((touchArea.width/2) + touchArea.x) /  Screen.width; 
		 dcp.transform.position = pos ; 
		 pos = dcp.transform.position ; 
		 pos.y = ((touchArea.height/2) + touchArea.y) /  Screen.height; 
		 dcp.transform.position = pos ; 
		 
		 dcp2 = (Instantiate(center_point_debug) as GameObject);
		 Vector3 pos2 = dcp2.transform.position ; 
		 pos2.x = touchArea.x /  Screen.width; 
		 dcp2.transform.position = pos2 ; 
		 pos2 = dcp2.transform.position ; 
		 pos2.y = touchArea.y /  Screen.height; 
		 dcp2.transform.position = pos2 ; 
		 
		 dcp3 = (Instantiate(center_point_debug) as GameObject); 
		 Vector3 pos3 = dcp3.transform.position ; 
		 pos3.x = (touchArea.x + touchArea.width) /  Screen.width; 
		 dcp3.transform.position = pos3 ; 
		 pos3 = dcp3.transform.position ; 
		 pos3.y = (touchArea.y) /  Screen.height; 
		 dcp3.transform.position = pos3 ; 
	}  
	
	
public 	void  SetBounds (){
		touchArea.y = touch_area_offset.y;
	    // Right-hand example: Screen.width 1920, width 300, offset.x 50 gives x = 1570.
	    if( is_left ) touchArea.x = touch_area_offset.x;
	    else touchArea.x = Screen.width - touchArea.width - touch_area_offset.x; 
	    
	    stickBounds =  ResizeStickBounds( touchArea ); 
	    AdjustStickBoundsToStickGUI(); 
	    
		stickCenter =
				new Vector2( stickBounds.width * 0.5f 
				+ stickBounds.x, stickBounds.height * 0.5f + stickBounds.y ); 
		
		// For a throttle stick, the resting tilt is max_rot, which matches y_input 0 in Update's
		// mapping.
		if(!isMiddle){
			Vector3 euler = y_stick.stick.localEulerAngles ; 
			euler.x = y_stick.max_rot;
			y_stick.stick.localEulerAngles = euler ; 
		} 
		
		
		stickCenter.y = Screen.height - stickCenter.y;   
		// Both halves are equal because ResizeStickBounds makes the bounds square and nothing
		// later changes its size.
		stickBounds_divided = new Vector2( stickBounds.width / 2, stickBounds.height / 2 ); 
	}

public	Rect  ResizeStickBounds ( Rect touchArea  ){
			// The parameter hides the touchArea field; only the copy's size is changed and
			// returned.
			var size = touchArea.height ; 
			var bounds = touchArea; 

			var stickRenderer = GetComponent<MeshRenderer>(); 
			Camera OrthoCam = null;
			
			var cameras = Camera.allCameras; 
			// Uses the first orthographic camera found; the renderer's world size, offset by that
			// camera's x, is projected to screen x.
			for( int j = 0; j < cameras.Length; j++ ) if( cameras[j].isOrthoGraphic ){
				    OrthoCam = cameras[j];
				    break;
			} 
			var halfScreen = new Vector3( OrthoCam.transform.position.x, 0,0 ); 
			// 75% of the projected width becomes the side of the square, e.g. 200 px projected
			// gives 150 px bounds.
			size = OrthoCam.WorldToScreenPoint( stickRenderer.bounds.size + halfScreen ).x *0.75f;  	 
 	
			bounds.height = bounds.width = size; 
			return bounds; 
	}
	
public 	void  AdjustStickBoundsToStickGUI (){
	    var cam = transform.root.GetComponent<Camera>() ;
	    var playerCam = cam.WorldToScreenPoint( transform.position ); 
	    
	    // Centres the square horizontally on the stick's screen position from the root camera, and
	    // vertically at 67.75% of screen height measured from the top.
	    stickBounds.x = playerCam.x - stickBounds.width / 2f;
		stickBounds.y = Screen.height * 0.6775f - stickBounds.height / 2f; 
	} 
	
	
public 	void  Update (){
		
		if( !started ) return ; 
		dTap_lock = false;	   
	    for (  i = 0;  i < Input.touchCount ; i++) {
			
	       touch = Input.GetTouch(i);
	       // While hold is true, new touches cannot grab the stick; a Began touch then falls into
	       // the else branch and matches none of its phases.
	       if( touch.phase == TouchPhase.Began && !hold ){
	       
	    	  
	          if( !stickDown ){  
		    	  
		          stickDown = IsThumbInsideBounds( touch.position, stickBounds );
		          
		          if( stickDown ){
		          	if( doubleTapFire &&  !tapLock && !doubleTapDown ){ 
	          			 // A second touch-down within doubleTap_gap seconds of the last recorded
	          			 // one fires; otherwise this touch becomes the new reference time.
	          			 if( Time.time - lastTouchTime < doubleTap_gap ) { 
	          			 	inputController.GetButtonInput( doubleTapInput, 1 ); 
	          			 	dTap_lock = true;
	          			 	dTap_reset = true;  
	          			 	// In continuous mode the press is re-sent every Moved or Stationary
	          			 	// frame until the finger lifts.
	          			 	if( continuous_doubleTap ) doubleTapDown = true; 
	          			 	
	          			 } else lastTouchTime = Time.time ;
	          		}
		          			
		          	stickTouchId = touch.fingerId;
		        }
	          }
	            
	       } else {
	           
	           
	           if( touch.phase == TouchPhase.Moved ){
	               if ( stickDown && stickTouchId == touch.fingerId ) {
	               if( doubleTapFire && doubleTapDown && continuous_doubleTap && !tapLock && dTap_reset ) 
       					inputController.GetButtonInput( doubleTapInput, 1 );
	
	                  lDiff = touch.position - stickCenter;
	                  lDiff3 = new Vector3( lDiff.x, 0, lDiff.y ); 
	                  // A centred y axis is clamped to half the bounds height; a throttle axis
	                  // allows up to the full height.
	                  if( lDiff3.z > stickBounds_divided.y && isMiddle ) lDiff3.z = stickBounds_divided.y ; 
	                  if( lDiff3.z < stickBounds_divided.y * -1 && isMiddle ) lDiff3.z = stickBounds_divided.y * -1 ; 
	                  
	                  if( lDiff3.z > stickBounds.height && !isMiddle ) lDiff3.z = stickBounds.height ; 
	                  if( lDiff3.z < -stickBounds.height && !isMiddle ) lDiff3.z = -stickBounds.height ; 
	                  
	                  
	                  if( lDiff3.x > stickBounds_divided.x ) lDiff3.x = stickBounds_divided.x ; 
	                  if( lDiff3.x < stickBounds_divided.x * -1 ) lDiff3.x = stickBounds_divided.x * -1 ; 
		        	
	                  // Dead zone: example low_sens_area.x 0.1 and touchArea.width 200 gives a 10
	                  // px band where x_input is 0. With low_sens_area.x 0, the formula reduces to
	                  // lDiff3.x / half-size * x_sens.
	                  if( lDiff3.x > ( low_sens_area.x * (touchArea.width*0.5f) )
	                  || lDiff3.x < -( low_sens_area.x * (touchArea.width*0.5f) ) ) 
	                  x_input =  ( ( lDiff3.x +  low_sens_area.x ) 
					  / ( stickBounds_divided.y + low_sens_area.x ) 
					  - low_sens_area.x * Mathf.Sign( lDiff3.x ) ) * (x_sens )  
					  + low_sens_area.x * ( ( lDiff3.x + low_sens_area.x  ) / stickBounds_divided.x ) ;
					  else x_input = 0 ; 
	                  x_input_orig = lDiff3.x / stickBounds_divided.x; 
	                  
	                  if( isMiddle ){  
					  if( lDiff3.z > ( low_sens_area.y * (touchArea.height*0.5f) )
	                  || lDiff3.z < -( low_sens_area.y * (touchArea.height*0.5f) ) )
	                  y_input =    ( ( lDiff3.z +  low_sens_area.y ) / ( stickBounds_divided.y + low_sens_area.y ) 
					  - low_sens_area.y * Mathf.Sign( lDiff3.z ) ) * ( y_sens ) + low_sens_area.y * ( ( lDiff3.z + low_sens_area.y  ) / stickBounds_divided.y ) ;
					  else y_input = 0 ;
					  
	                  y_input_orig = lDiff3.z / stickBounds_divided.y;
	                  } else {
	                  // Flips the touch to top-left origin; the bottom edge (yMax) maps to 0 and
	                  // the top edge to 1, clamped by InverseLerp.
	                  y_input = Mathf.InverseLerp( stickBounds.yMax, stickBounds.y, Screen.height - touch.position.y ) ;  
	                  y_input_orig = y_input; 
	                  }
	                  
	                  
	                  
	                  float angX ; 
	                  float angY ; 
	                  if( x_active ){ 
	                  	// Mathf.Lerp clamps t to 0..1, so once Time.time * lerp_speed reaches 1
	                  	// the angle is set directly to the target.
	                  	angX = Mathf.Lerp( x_stick.stick.localEulerAngles.z,
	                  		  x_stick.max_rot * x_input_orig, Time.time * lerp_speed ) ;  
	                  	  Vector3 euler = x_stick.stick.localEulerAngles ; 
	                  	  euler.z = angX;
	                  	  x_stick.stick.localEulerAngles = euler ; 
	                  }
	                  
	                   
	                  if( y_active ){ 
	                  	if( isMiddle ){ 
	                  	 angY = Mathf.Lerp( y_stick.stick.localEulerAngles.x, 
	                  	 	  y_stick.min_rot * y_input_orig , Time.time * lerp_speed ) ;   
	                  	  Vector3 euler = y_stick.stick.localEulerAngles ; 
	                  	  euler.x = angY;
	                  	  y_stick.stick.localEulerAngles = euler ; 
	                  	} else {
	                  	 angY = Mathf.Lerp( y_stick.stick.localEulerAngles.x,
	                  	  	  ( y_stick.max_rot - y_stick.max_rot * 2 * y_input_orig) , Time.time * lerp_speed ) ;  
	                  	  Vector3 euler = y_stick.stick.localEulerAngles ; 
	                  	  euler.x = angY;
	                  	  y_stick.stick.localEulerAngles = euler ; 
	                  	} 
	                  }  
	                  
	               }
	               
			   } else if( touch.phase == TouchPhase.Stationary ){
	               if( doubleTapFire && doubleTapDown && continuous_doubleTap && !tapLock && dTap_reset) 
	               	inputController.GetButtonInput( doubleTapInput, 1 ); 
	                       
			   } else if  ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ) { 
	               // Only the finger that grabbed the stick releases it; clearing doubleTapDown
	               // lets the release below go out this same frame.
	               if ( stickDown && stickTouchId == touch.fingerId ) { 
	                 	stickTouchId = -1;
	                  	stickDown = false; 
	                  	doubleTapDown = false; 
		              	if( !y_reset ){ 
		              		x_input_orig = 0; 
		                 	x_input = 0;
							Vector3 xEuler = x_stick.stick.localEulerAngles ; 
		                  	xEuler.z = x_stick.max_rot * 0; 
							x_stick.stick.localEulerAngles = xEuler ; 
	                  	} else { 
	                  		y_input_orig = 0; 
		              		x_input_orig = 0; 
		                 	x_input = 0; 
		                 	y_input = 0;
		                 	
		                 	Vector3 xEuler = x_stick.stick.localEulerAngles ; 
		                  	xEuler.z = x_stick.max_rot * 0;	
		                  	x_stick.stick.localEulerAngles = xEuler ; 
		                  	
		                  	Vector3 yEuler = y_stick.stick.localEulerAngles ; 
		                  	yEuler.x = y_stick.min_rot * 0;	
		                  	y_stick.stick.localEulerAngles = yEuler ; 
	                  	} 
	                 
	               }
			   }
				
	       }
	        
	    } 
	    // Sends the owed release once no press fired this frame and no continuous hold remains, so
	    // a single double-tap gives value 1 on one frame and 0 on the next.
	    if( !dTap_lock && doubleTapFire && dTap_reset && !doubleTapDown ) {
	    	inputController.GetButtonInput( doubleTapInput, 0 ); 
	    	dTap_reset = false;
	    }
	} 
	
	
	
/// <summary>
/// Zeroes both axes and both stick tilts regardless of y_reset.
/// </summary>
public 	void  ResetAllInput (){
		
		y_input_orig = 0; 
		x_input_orig = 0; 
		x_input = 0; 
		y_input = 0; 
		Vector3 xEuler = x_stick.stick.localEulerAngles ; 
		xEuler.z = x_stick.max_rot * 0 ; 
		x_stick.stick.localEulerAngles = xEuler ; 
		Vector3 yEuler = y_stick.stick.localEulerAngles ; 
		yEuler.x = y_stick.min_rot * 0 ;
		y_stick.stick.localEulerAngles = yEuler ; 
	}

public	bool  IsThumbInsideBounds ( Vector2 touchPosition , Rect analogBounds  ){	
		// Touch.position has its origin at the bottom-left, so y is flipped to match stickBounds'
		// top-left origin.
		touchPosition.y = Screen.height - touchPosition.y;
		return analogBounds.Contains(touchPosition);
	} 

/// <summary>
/// Tilts the sticks with the same target mapping as the touch path, but leaves x_input and y_input
/// unchanged.
/// </summary>
public	void  KeyboardMove ( float x_in , float y_in    ){ 
		
	    Vector3 xEuler = x_stick.stick.localEulerAngles ; 
	   	xEuler.z = Mathf.Lerp( x_stick.stick.localEulerAngles.z, x_stick.max_rot * x_in, Time.time * lerp_speed ) ;  
	    x_stick.stick.localEulerAngles = xEuler ; 
	    if( isMiddle ){ 
	    	Vector3 yEuler = y_stick.stick.localEulerAngles ; 
	      	yEuler.x = Mathf.Lerp( y_stick.stick.localEulerAngles.x, y_stick.min_rot * y_in , Time.time * lerp_speed ) ;   
	    	y_stick.stick.localEulerAngles = yEuler ; 
	   	} else { 
			Vector3 yEuler = y_stick.stick.localEulerAngles ; 
	 		yEuler.x = Mathf.Lerp( y_stick.stick.localEulerAngles.x, ( y_stick.max_rot - y_stick.max_rot * 2 * y_in) , Time.time * lerp_speed ) ;  
			y_stick.stick.localEulerAngles = yEuler ; 
	    }
	} 
	 
	    
}
