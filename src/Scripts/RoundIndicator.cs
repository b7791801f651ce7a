using UnityEngine;
using System.Collections;

public class RoundIndicator : MonoBehaviour {

	public Transform indicator;
	public float min_rot;
	public float max_rot;

	public float blink_value;					// below that value, the led starts to blink
	public float led_blink_time;				// led blink time in s
	public bool led_tied_to_indicator = false;	// if true, the led blinks when below blink_value
	public MeshFilter led_mesh;
	public int led_type;						// 0 = on board, 1 = off board
	public Mesh[] led_on;
	public Mesh[] led_off;

	private float led_timer = 0;

	// led_type : 0 = on-board, 1 = off-board

	public void Setup (int ld_type) {
		led_type = ld_type;
		led_mesh.mesh = led_off[led_type];
	}

	public void MyUpdate (float actual_value) {
		
		if (actual_value > 0)
			indicator.localEulerAngles = new Vector3(indicator.localEulerAngles.x, indicator.localEulerAngles.y, 90 - (180 * actual_value));
		else
			indicator.localEulerAngles = new Vector3(indicator.localEulerAngles.x, indicator.localEulerAngles.y, 90);
		
		if (led_tied_to_indicator && actual_value < blink_value)
			StartCoroutine(LedLight());
	}

	public IEnumerator LedLight() {
		if (Time.time > led_timer) {
			led_timer = Time.time + led_blink_time;
			
			led_mesh.mesh = led_on[led_type];
			yield return new WaitForSeconds(led_blink_time/2);
			led_mesh.mesh = led_off[led_type];
			
		}	
	}
}
