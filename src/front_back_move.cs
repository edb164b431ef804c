/*
 * Moves this object along its own forward axis from four button callbacks that set or clear a
 * forward flag and a back flag. Each frame, Update turns the flags into a signed speed, either set
 * directly or stepped toward a limit, then moves the object by Lerp or by rigidbody velocity. It
 * can also drag obj_to_take to its position and copy its velocity to Child_1.
 */
using UnityEngine;
using UnityEngine.UI;

public class front_back_move : MonoBehaviour {

	bool clicked;
	public float speed_forward=20;
	public float speed_back=20;
	float speed;
	public GameObject Child;
	bool  spedUpFlag=false;
	bool spedDownFlag=false;
	public float time_to_lerp=0.05f;
	public float time_to_max_speed=20;
	float curr_speed=0;
	float speed_forward_step;
	float speed_back_step;
	public bool flag_lerp=false;
	public bool flag_continual_speed_change=false;
	public bool flag_stop_on_collision=false;
	public GameObject Child_1 = null;
	int debug_id=0;
	public bool flag_take_some_obj_with_this;
	public GameObject obj_to_take;
	GoWith gw_obj_to_take;

	public Text txt_o;
	
	void Start () { 
		clicked = false;
		speed = 0;
		curr_speed=0;
		// A per-frame step, not scaled by time. speed_forward 20 over time_to_max_speed 20 gives 1
		// unit per frame, so full speed takes 20 frames.
		speed_forward_step = speed_forward / time_to_max_speed;
		speed_back_step = speed_back / time_to_max_speed;
		if (flag_take_some_obj_with_this == true) {
			gw_obj_to_take = obj_to_take.GetComponent<GoWith> ();
		}
	}

	/// <summary>
	/// Collisions zero the speed only in continual mode with flag_stop_on_collision set. While a
	/// button is held, speed then builds up again from zero.
	/// </summary>
	void OnCollisionEnter(){
		if (flag_continual_speed_change == true && flag_stop_on_collision == true) {  // вся остановка тут
			speed = 0;
			Debug.Log("Остановка при столкновении "+debug_id);
			debug_id++;
		}
	}
	void OnCollisionStay(){
		if (flag_continual_speed_change == true && flag_stop_on_collision == true) {  // вся остановка тут
			speed = 0;
			Debug.Log("Остановка при столкновении "+debug_id);
			debug_id++;
		}
	}


	/// <summary>
	/// Switches between stepped and instant speed changes on each call.
	/// </summary>
	public void change_speed_update_principle(){
		if (flag_continual_speed_change == true) {
			flag_continual_speed_change=false;
		} else {
			flag_continual_speed_change=true;
		}
	}
	/// <summary>
	/// Forward sets full forward speed and back sets full reverse. With both held, back wins
	/// because it runs second; with neither, speed is zero.
	/// </summary>
	void Discrete_speed_update(){
		if (spedUpFlag == true) {
			speed=speed_forward;
			if (curr_speed >= speed_forward) {
				curr_speed=speed_forward;
				
			}
		} 
		if (spedDownFlag == true) {
			// =- assigns the negative value; it is not a subtraction.
			speed =- speed_back;
			if (speed <= -speed_back) {
				speed=-speed_back;
			}
		}
		if (spedUpFlag == false && spedDownFlag == false) {
			speed = 0;
			if(speed>0){
				
			}
			if(speed<0){
				
			}
		}
	}

	/// <summary>
	/// With both flags held, the forward and back steps cancel within the frame, for example +1 − 1
	/// leaves speed unchanged.
	/// </summary>
	void Continual_speed_update(){
		if (spedUpFlag == true) {
			speed+= speed_forward_step;
			if (speed >= speed_forward) {
				speed=speed_forward;
			}
		} 
		if (spedDownFlag == true) {
			speed-= speed_back_step;
			if (speed <= -speed_back) {
				speed=-speed_back;
			}
		}
		// Releasing both buttons stops the object at once rather than slowing it down.
		if (spedUpFlag == false && spedDownFlag == false) {
			speed = 0;
			if(speed>0){
				
			}
			if(speed<0){
				
			}
		}
	}

	void Update () {
		if (flag_continual_speed_change == true) {
			Continual_speed_update();
		} else {
			Discrete_speed_update();
		}
		if (flag_lerp == true) {
			// Lerp from a toward a + v moves v × t. With speed 20, time_to_lerp 0.05 and 60 fps,
			// that is 20 × 0.05 / 60 ≈ 0.017 units per frame.
			transform.position = Vector3.Lerp (transform.position, transform.position + transform.forward * speed, time_to_lerp * Time.deltaTime);
		} else {
			// This branch needs a Rigidbody on this object and sets its velocity directly every
			// frame.
			rigidbody.velocity=transform.forward*speed;
		}

		if (flag_take_some_obj_with_this == true) {
			// Snaps obj_to_take to this object's position every frame.
			obj_to_take.transform.position=transform.position;
				}

		if(Child_1 != null){
			// Child_1 needs a Rigidbody and gets this object's velocity after it was set above.
			Child_1.gameObject.rigidbody.velocity= gameObject.rigidbody.velocity;
				}
	}





	/// <summary>
	/// Sets the forward flag, which click_down clears; click_back_up and click_back_down do the
	/// same for the back flag.
	/// </summary>
	public void click_up(){
		spedUpFlag = true;
	}
	
	public void click_down(){
		spedUpFlag = false;
	}
	
	public void click_back_up(){
		spedDownFlag = true;
	}
	
	public void click_back_down(){
		spedDownFlag = false;
	}
}
