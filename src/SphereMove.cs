/*
 * Turns this object by device tilt, measured against the tilt captured at start. Each frame Update
 * runs TestControl, which adds the tilt offsets to yaw and to a clamped pitch and eases the Z roll
 * toward a target angle taken from sideways tilt. rotationY carries the pitch between frames, and
 * start_x and start_z, set in Start, are the zero reference that every control method subtracts.
 * MouseControl, PhoneControl and OtherPhoneControl share the same yaw, pitch and roll-target
 * arithmetic but use a joystick axis, rounded tilt or an instant roll. The txt_ fields receive
 * readouts of the roll easing.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;


// скрипт, следящий за положением игрока, положением его пальца на экране, его положения в пространстве
public class SphereMove : MonoBehaviour {
	public GameObject Joystick; // подразумевается, что джойстик стоит на сцене
	private GameObject Children; // не используется
	public AudioClip myClip; // не используется
	
	/// <summary>
	/// Accumulated pitch, clamped to ±40 degrees and applied negated as the X Euler angle.
	/// </summary>
	private float rotationY;
	
	Quaternion startRotation;				// стартовый поворот. исходное состояние.
	public float sensitivityX = 1F;			// чувствительность по X
	public float sensitivityY = -1F;		// чувтвительность по Y
	
	bool can_right=true;
	bool can_left=true;
	
	public Text txt_x;						
	public Text txt_z;
	public Text txt_yy;
	public Text txt_w;
	
	/// <summary>
	/// The tilt at Start is the neutral pose, and later readings are taken as offsets from it, so
	/// the view is zeroed however the device is held when the scene starts.
	/// </summary>
	float start_x;							// начальные параметры акселерометра
	float start_z;
	
	float balancer;
	
	private Matrix4x4 calibrationMatrix;	// матрица калибровки акселерометра
	
	//вызывается при старте, всякие настройки
	void Start () {
		startRotation = transform.rotation;
		
		start_x=Input.acceleration.x;
		start_z=Input.acceleration.z;
		
		float y1=1f-start_x;
		float y2=-(-1+start_x);
		
		balancer=y2/y1;
		
		calibrateAccelerometer();
		// Sets the time scale to 1 so time-driven motion runs at normal speed from scene start.
		Time.timeScale=1;
		
	}
	
	/// <summary>
	/// Builds a rotation that carries (0,0,-1) onto the current acceleration and stores its
	/// inverse, which maps that reading back onto (0,0,-1).
	/// </summary>
	void calibrateAccelerometer(){
		Vector3 accelerationSnapshot = iPhoneInput.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
		
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
		
		calibrationMatrix = matrix.inverse;
	}
	
	//отрабатывется управление мышкой или клавиатурой
	void MouseControl(){
		// W and S presses and releases are passed to the parent's front_back_move component, so
		// the parent must carry one.
		if(Input.GetKeyDown("w")){
			transform.parent.GetComponent<front_back_move>().click_up();
		}
		if(Input.GetKeyUp("w")){
			transform.parent.GetComponent<front_back_move>().click_down();
		}
		if(Input.GetKeyDown("s")){
			transform.parent.GetComponent<front_back_move>().click_back_up();
		}
		if(Input.GetKeyUp("s")){
			transform.parent.GetComponent<front_back_move>().click_back_down();
		}
		// Shows the on-screen joystick; the tilt schemes hide it.
		Joystick.active=true;
		// Yaw builds on the current Y angle each call, while rotationX_ holds only this frame's
		// axis input and feeds the roll target.
		float rotationX =transform.localEulerAngles.y + CrossPlatformInputManager.GetAxis("Horizontal1") * sensitivityX;
		float rotationX_=CrossPlatformInputManager.GetAxis("Horizontal1") * sensitivityX;
		rotationY += CrossPlatformInputManager.GetAxis("Vertical1") * sensitivityY;
		rotationY = Mathf.Clamp(rotationY, -40, 40);
		rotationX_ = Mathf.Clamp(rotationX_, -30, 30);
		gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z);
		
		float toValue;
		// Maps the roll into Unity's 0–360 Euler range: rotationX_ = 0.5 gives a raw −15, which
		// becomes 345, while −0.5 gives 15.
		if ((-rotationX_*30)>=0){
			toValue=(-rotationX_*30);
		}
		else{
			toValue=360+(-rotationX_*30);
		}
		bool IsReady=false;
		// Within 1 degree the roll snaps to the target, since a 0.9-degree step could step past
		// it.
		if (Mathf.Abs(toValue - gameObject.transform.localEulerAngles.z)<1){
			gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,toValue);
			IsReady=true;
		}
		float rotation_speed=.9f;
		if (!IsReady){
			// If the target is on the positive side (0–31) and above the current roll, the roll
			// steps up 0.9 degrees, but only while it lies within 0–33.
			if ((gameObject.transform.localEulerAngles.z<toValue)&&(toValue>0)&&(toValue<31)){
				if (gameObject.transform.localEulerAngles.z>=0){
					if (gameObject.transform.localEulerAngles.z<=33){
						gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z+rotation_speed);
						IsReady=true;
					}
				}
				
			}
			// If the target is below the current roll, or on the wrapped side (327–360), the roll
			// steps down while it is still within 0–34.
			if ((gameObject.transform.localEulerAngles.z>toValue)||((toValue>327)&&(toValue<360))){
				if (gameObject.transform.localEulerAngles.z>=0){
					if (gameObject.transform.localEulerAngles.z<34){
						gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z-rotation_speed);
						IsReady=true;
					}
				}
				
			}
			// When the current roll is past 327, the roll steps toward the target across the 360
			// boundary; the second test also steps up from a wrapped roll toward a small positive
			// target.
			if (!IsReady){
				float corner=gameObject.transform.localEulerAngles.z;
				if (corner<0){
					corner=gameObject.transform.localEulerAngles.z+360;
				}
				if ((toValue>=327)&&(toValue<=360)&&(corner>toValue)&&(corner<=365)&&(corner>327)){
					gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z-rotation_speed);
					IsReady=true;
				}
				if (((toValue>=327)&&(toValue<=360)&&(corner<toValue)&&(corner<=360)&&(corner>327))||((toValue>=0)&&(toValue<=31)&&(corner<=365)&&(corner>329)&&(360-toValue!=corner))){
					gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z+rotation_speed);
					IsReady=true;
				}
				
				if (Mathf.Abs(toValue-corner)<.5){
					gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,toValue);
				}
				
				
			}
			
			// No branch moved the roll, so only yaw and pitch are rewritten and Z keeps its value.
			if (!IsReady){
				gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z);
			}
			
		}
	}
	
	//управление акселерометром без плавного доворота по оси Z
	void OtherPhoneControl(){
		// Hides the joystick because tilt drives the view here.
		Joystick.active=false;
		// Tilt offsets are clamped to ±1, so with sensitivityX at 1 the roll target stays within
		// 0–30 or 330–360.
		float a=UnityEngine.Input.acceleration.x-start_x;
		if (a>1){
			a=1;
		}
		if (a<-1){
			a=-1;
		}
		
		float b=UnityEngine.Input.acceleration.z-start_z;
		
		// The Z offset is negated before clamping; with sensitivityY at −1, pitch then rises as
		// acceleration.z rises.
		b=-b;
		if (b>1){
			b=1;
		}
		if (b<-1){
			b=-1;
		}
		
		float rotationX =transform.localEulerAngles.y + a * sensitivityX;
		float rotationX_ = a * sensitivityX;
		rotationY += b * sensitivityY;
		rotationY = Mathf.Clamp(rotationY, -40, 40);
		rotationX_= Mathf.Clamp(rotationX_, -30, 30);
		gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z);
		
		float toValue;
		if ((-rotationX_*30)>=0){
			toValue=(-rotationX_*30);
		}
		else{
			toValue=360+(-rotationX_*30);
		}
		
		// The roll jumps straight to the target with no easing.
		gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,toValue);
	}
	
	//отрабатывется управление поворотами телефона вокруг своей оси.
	void PhoneControl(){
		Joystick.active=false;
		// UnityEngine.Input.acceleration.x - аксиома, вдоль вертикальной оси
		//UnityEngine.Input.acceleration.z - напротив, вдоль горизонтальной
		float a=Mathf.Round(((UnityEngine.Input.acceleration.x-start_x)*3*10))/10;
		if (a>1){
			a=1;
		}
		if (a<-1){
			a=-1;
		}
		
		float b=Mathf.Round(((UnityEngine.Input.acceleration.z-start_z)*3*10))/10;
		
		b=-b;
		if (b>1){
			b=1;
		}
		if (b<-1){
			b=-1;
		}
		
		float rotationX =transform.localEulerAngles.y + a * sensitivityX;
		float rotationX_ = a * sensitivityX;
		rotationY += b * sensitivityY;
		rotationY = Mathf.Clamp(rotationY, -40, 40);
		rotationX_= Mathf.Clamp(rotationX_, -30, 30);
		gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z);
		
		float toValue;
		if ((-rotationX_*30)>=0){
			toValue=(-rotationX_*30);
		}
		else{
			toValue=360+(-rotationX_*30);
		}
		bool IsReady=false;
		// Finer than MouseControl: the roll snaps within 0.2 degrees and otherwise moves 0.1 per
		// step.
		if (Mathf.Abs(toValue - gameObject.transform.localEulerAngles.z)<.2f){
			gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,toValue);
			IsReady=true;
		}
		float rotation_speed=.1f;
		if (!IsReady){
			if ((gameObject.transform.localEulerAngles.z<toValue)&&(toValue>0)&&(toValue<31)){
				if (gameObject.transform.localEulerAngles.z>=0){
					if (gameObject.transform.localEulerAngles.z<=33){
						gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z+rotation_speed);
						IsReady=true;
					}
				}
				
			}
			if ((gameObject.transform.localEulerAngles.z>toValue)||((toValue>327)&&(toValue<360))){
				if (gameObject.transform.localEulerAngles.z>=0){
					if (gameObject.transform.localEulerAngles.z<34){
						gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z-rotation_speed);
						IsReady=true;
					}
				}
				
			}
			if (!IsReady){
				float corner=gameObject.transform.localEulerAngles.z;
				if (corner<0){
					corner=gameObject.transform.localEulerAngles.z+360;
				}
				if ((toValue>=327)&&(toValue<=360)&&(corner>toValue)&&(corner<=365)&&(corner>327)){
					gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z-rotation_speed);
					IsReady=true;
				}
				if (((toValue>=327)&&(toValue<=360)&&(corner<toValue)&&(corner<=360)&&(corner>327))||((toValue>=0)&&(toValue<=31)&&(corner<=365)&&(corner>329)&&(360-toValue!=corner))){
					gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z+rotation_speed);
					IsReady=true;
				}
				
				if (Mathf.Abs(toValue-corner)<.5){
					gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,toValue);
				}
				
				
				
			}
			
			
			if (!IsReady){
				gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z);
			}
			
		}
	}
	
	void FixedUpdate () {
		
	}
	
	// наш текущий, рабочий вариант.
	void TestControl(){
		
		// Both start at zero, so the block below always runs.
		float point_of_rotation_x=0;
		float   point_of_rotation_z=0;
		if ((point_of_rotation_x==0)&&(point_of_rotation_z==0)){
			point_of_rotation_x = (UnityEngine.Input.acceleration.x - start_x) * 1;
			
			if (point_of_rotation_x>1){
				point_of_rotation_x=1;
			}
			if (point_of_rotation_x<-1){
				point_of_rotation_x=-1;
			}
			
			point_of_rotation_z = (UnityEngine.Input.acceleration.z - start_z) * 1;
			
			point_of_rotation_z=-point_of_rotation_z;
			if (point_of_rotation_z>1){
				point_of_rotation_z=1;
			}
			if (point_of_rotation_z<-1){
				point_of_rotation_z=-1;
			}
		}
		
		
		// Tilt is tripled for yaw and pitch but not for the roll target.
		float rotationX =transform.localEulerAngles.y + point_of_rotation_x * sensitivityX*3;
		float rotationX_ = point_of_rotation_x * sensitivityX;
		rotationY += point_of_rotation_z * sensitivityY*3;
		
		rotationY = Mathf.Clamp(rotationY, -40, 40);
		rotationX_= Mathf.Clamp(rotationX_, -30, 30);
		gameObject.transform.localEulerAngles=new Vector3(-rotationY,rotationX,gameObject.transform.localEulerAngles.z);
		
		float nuzhnoeZ;
		if ((-rotationX_*30)>=0){
			nuzhnoeZ=(-rotationX_*30);
		}
		else{
			nuzhnoeZ=360+(-rotationX_*30);
		}
		
		
		bool IsReady=false;
		
		
		float rot_speed=0;
		
		
		// Proportional easing: each frame the roll closes a seventh of the remaining gap, capped
		// at 4 degrees, so going from 0 toward 21 the first step is 3.
		rot_speed=Mathf.Abs(nuzhnoeZ-gameObject.transform.localEulerAngles.z)/7;
		txt_x.text="nrZ 1 = "+nuzhnoeZ;
		txt_z.text="lEAz 1 = "+gameObject.transform.localEulerAngles.z;
		if (!IsReady){
			// Branch 1: the target is in the positive range and at or above the current roll, so
			// the roll steps up.
			if ((gameObject.transform.localEulerAngles.z<=nuzhnoeZ)&&(nuzhnoeZ>=-2)&&(nuzhnoeZ<31)){
				if (gameObject.transform.localEulerAngles.z>=0){
					if (gameObject.transform.localEulerAngles.z<=33){
						
						txt_w.text="1";
						rot_speed=Mathf.Abs(nuzhnoeZ-gameObject.transform.localEulerAngles.z)/7;
						if (rot_speed>4){
							rot_speed=4;
						}
						txt_yy.text="rot_speed 1 = "+rot_speed;
						gameObject.transform.localEulerAngles+=new Vector3(0,0,rot_speed);
						IsReady=true;
					}
				}
				
			}
			// Branch 2: a target above 300 is mirrored to 360 minus the target, so 345 becomes 15;
			// when the target is on the negative side, the gap is the target plus the current
			// roll, because the roll must pass through 0.
			if ((gameObject.transform.localEulerAngles.z>=nuzhnoeZ)||((nuzhnoeZ>327)&&(nuzhnoeZ<=360))){
				if (gameObject.transform.localEulerAngles.z>=0){
					if (gameObject.transform.localEulerAngles.z<34){
						txt_w.text="2";
						if(nuzhnoeZ>300){
							nuzhnoeZ=Mathf.Abs(nuzhnoeZ-360);
						}
						rot_speed=Mathf.Abs(Mathf.Abs(nuzhnoeZ)-gameObject.transform.localEulerAngles.z)/7;
						if ((-rotationX_*30)<=0){
							rot_speed=Mathf.Abs(Mathf.Abs(nuzhnoeZ)+gameObject.transform.localEulerAngles.z)/7;
						}
						if (rot_speed>4){
							rot_speed=4;
						}
						txt_yy.text="rot_speed 2 = "+rot_speed;
						gameObject.transform.localEulerAngles-=new Vector3(0,0,rot_speed);
						IsReady=true;
					}
				}
				
			}
			// Branches 3 and 4 handle a current roll past 327 and measure both angles as distances
			// from 360.
			if (!IsReady){
				float corner=gameObject.transform.localEulerAngles.z;
				if (corner<0){
					corner=gameObject.transform.localEulerAngles.z+360;
				}
				txt_x.text="nrZ 2 = "+Mathf.Abs(nuzhnoeZ-360);
				txt_z.text="lEAz 2 = "+corner;
				txt_yy.text="rot_speed 2 = "+rot_speed;
				if ((nuzhnoeZ>=327)&&(nuzhnoeZ<=360)&&(corner>nuzhnoeZ)&&(corner<=365)&&(corner>327)){
					txt_w.text="3";
					// For example, with target 340 and corner 350 the step is |20 − 10|/7 ≈ 1.43
					// degrees downward.
					rot_speed=Mathf.Abs(Mathf.Abs(nuzhnoeZ-360)-Mathf.Abs(corner-360))/7;
					if (rot_speed>4){
						rot_speed=4;
					}
					txt_yy.text="rot_speed 3 = "+rot_speed;
					gameObject.transform.localEulerAngles-=new Vector3(0,0,rot_speed);
					IsReady=true;
				}
				if (((nuzhnoeZ>=327)&&(nuzhnoeZ<=360)&&(corner<nuzhnoeZ)&&(corner<=360)&&(corner>327))||((nuzhnoeZ>=0)&&(nuzhnoeZ<=31)&&(corner<=365)&&(corner>329)&&(360-nuzhnoeZ!=corner))){
					txt_w.text="4";
					if (nuzhnoeZ<50){
						// The assignment inside the call adds 360 to a target below 50, which puts
						// it on the same side of 360 as corner.
						Mathf.Abs(nuzhnoeZ=nuzhnoeZ+360);
					}
					rot_speed=Mathf.Abs(Mathf.Abs(nuzhnoeZ-360)-Mathf.Abs(corner-360))/7;
					// For a positive-side target the gap spans the 360 boundary, so the two
					// distances from 360 are added.
					if ((-rotationX_*30)>=0){
						rot_speed=Mathf.Abs(Mathf.Abs(nuzhnoeZ-360)+Mathf.Abs(corner-360))/7;
					}
					if (rot_speed>4){
						rot_speed=4;
					}
					txt_yy.text="rot_speed 4 = "+rot_speed;
					gameObject.transform.localEulerAngles+=new Vector3(0,0,rot_speed);
					IsReady=true;
				}
				
			}
			
			
			// When no branch moved the roll, this is shown in the readout text.
			if (!IsReady){
				txt_w.text="АЛАРМА АЛАРМА";
			}
			
		}
		
	}
	
	
	
	
	/// <summary>
	/// Only TestControl drives the object each frame.
	/// </summary>
	void Update () {
		TestControl();
	}
	
	void elevation(){
		// Builds the rotation from velocity: rot_x grows with forward speed at z/100, and rot_z is
		// zero at a sideways speed of 20 and changes by 1/180 per unit.
		float rot_x=-1*(0-rigidbody.velocity.z)/100;
		
		
		float rot_z= (20-rigidbody.velocity.x)/180;
		Quaternion deltaRotation = new Quaternion(rot_x,0,rot_z,1);
		gameObject.transform.rotation=deltaRotation;
	}
}
