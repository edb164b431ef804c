/*
 * Steers an enemy flyer around the hero once per frame: Update calls Dispatcher_v2, which first
 * casts a 250-unit ray forward through no_clash and, if something other than the hero is hit, runs
 * escape_clash; otherwise it measures distance and angle to the hero and runs fly, dodgeHero,
 * make_distance or turn. Each manoeuvre advances the object speed units along its own forward axis
 * per frame. func_choice remembers the last manoeuvre, so flag_new_move is true only on the frame
 * the manoeuvre changes, which is when dodgeHero and make_distance draw new random offsets.
 * flag_turning locks the turn manoeuvre in until the hero is nearly dead ahead.
 */
using UnityEngine;

public class EnemyMove_v0 : MonoBehaviour {
	private float speed;
	private RaycastHit r_hit;
	private Ray r;
	private int collision_side;//1 - ВЛЕВО, 2 - ВПРАВО, 3 - ВВЕРХ, 4 - ВНИЗ.
	/// <summary>
	/// Name of the manoeuvre run last frame; compared against each branch's name to set
	/// flag_new_move.
	/// </summary>
	private string func_choice;
	public GameObject testSphere;
	private GameObject Hero;
	/// <summary>
	/// True only on the first frame of a manoeuvre, so random choices stay fixed while it
	/// continues.
	/// </summary>
	private bool flag_new_move;
	/// <summary>
	/// World-space offset added to the hero's position as the dodge target; chosen once per dodge.
	/// </summary>
	private Vector3 dodge_hero_vector;
	private Vector3 make_distance_vector;
	/// <summary>
	/// Set when a turn starts and cleared once the hero is within 2 degrees of forward.
	/// </summary>
	private bool flag_turning;
	// Use this for initialization
	void Start () {
		speed = 2.0f;
		flag_new_move = true;
		Hero = GameObject.Find ("Hero").gameObject;
	}

	void fly (){//ЛЕТЕТЬ СТРОГО НА ГЕРОЯ, КОГДА МЕЖДУ НИМИ ТЕРПИМАЯ ДИСТАНЦИЯ.
		Debug.Log ("ЯЛЕЧУ");
		// Saves the rotation, uses LookAt only to compute the target rotation, restores it, then
		// rotates at most 0.4 degrees per frame toward the target, giving a gentle curve instead
		// of a snap.
		Quaternion currentRotation = this.gameObject.transform.rotation;
		this.gameObject.transform.LookAt (GameObject.Find ("Hero").transform);
		Quaternion newRotation = this.gameObject.transform.rotation;
		this.gameObject.transform.rotation = currentRotation;
		Quaternion rotateTo = Quaternion.RotateTowards (currentRotation, newRotation, 0.4f);
		this.gameObject.transform.rotation = rotateTo;
		// Movement is per frame, not scaled by Time.deltaTime, so real speed depends on frame
		// rate.
		this.gameObject.transform.position += gameObject.transform.TransformDirection (0, 0, speed);
	}

	void dodgeHero (){//НЕ ТАРАНИТЬ ГОРДОГО "ГЕРОЯ";)
		Debug.Log ("ЯУКЛОНЯЮСЬ");
		float dodge_height;
		if (gameObject.transform.position.y > r_hit.point.y) {
			dodge_height = 550;
		} else {
			dodge_height = -550;
		}
		Quaternion currentRotation = this.gameObject.transform.rotation;
		// rand_x lies in [-200, 200] and rand_y is ±(200 - rand_x), so rand_x = 50 gives rand_y =
		// ±150 and rand_x = -200 gives ±400.
		if (flag_new_move) {
			float rand_x = Random.Range(-200f, 200f);
			int rand_y_sign = Random.Range(0, 2);//semisemi_high-random-stuff <_< .
			if (rand_y_sign == 0)
					rand_y_sign = -1;
			float rand_y = rand_y_sign * (200 - rand_x);
			Debug.Log("rand_x = " + rand_x.ToString() + "rand_y = " + rand_y.ToString());
			dodge_hero_vector = new Vector3(rand_x, rand_y, 0);
		}
		this.gameObject.transform.LookAt (new Vector3 (Hero.transform.position.x, Hero.transform.position.y, Hero.transform.position.z) + dodge_hero_vector);
		Quaternion newRotation = this.gameObject.transform.rotation;
		this.gameObject.transform.rotation = currentRotation;
		// Turns twice as fast as fly, up to 0.8 degrees per frame, toward the offset point beside
		// the hero.
		Quaternion rotateTo = Quaternion.RotateTowards (currentRotation, newRotation, 0.8f);
		this.gameObject.transform.rotation = rotateTo;
		this.gameObject.transform.position += gameObject.transform.TransformDirection (0, 0, speed);
	}

	void make_distance (){//ПОДРУЧИТЬ ДИСТАНЦИЮ.
		Debug.Log ("ЯНАРАЩИВАЮДИСТАНЦИЮ");
		if (flag_new_move) {
			float randx = Random.Range(-0.1f, 0.1f);
			float randy = Random.Range(-0.1f, 0.1f);
			float randz = Random.Range(-0.1f, 0.1f);
			make_distance_vector = new Vector3(randx, randy, randz);
			// Nudges the heading by up to 0.1 on each axis once per new manoeuvre; after that the
			// object flies straight.
			transform.forward = transform.forward + make_distance_vector;
		}
		this.gameObject.transform.position += gameObject.transform.TransformDirection (0, 0, speed);
	}

	void turn (){//РАЗВОРОТ. ИГРОК В "МЕРТВОЙ ЗОНЕ".
		Debug.Log ("ЯРАЗВОРАЧИВАЮСЬ");
		Quaternion currentRotation = this.gameObject.transform.rotation;
		this.gameObject.transform.LookAt (GameObject.Find ("Hero").transform);
		Quaternion newRotation = this.gameObject.transform.rotation;
		this.gameObject.transform.rotation = currentRotation;
		// Same look-and-restore pattern as fly, but up to 1.4 degrees per frame for a tighter
		// turn.
		Quaternion rotateTo = Quaternion.RotateTowards (currentRotation, newRotation, 1.4f);
		this.gameObject.transform.rotation = rotateTo;
		this.gameObject.transform.position += gameObject.transform.TransformDirection (0, 0, speed);
	}

	bool no_clash() {//ЕСЛИ РАЗМЕР СРЕДНЕГО ЛУЧА 250.
		// Also fills r_hit, which escape_clash and dodgeHero read afterwards.
		r.origin = transform.position;
		r.direction = transform.forward;
		Debug.DrawRay (r.origin, r.direction * 140, Color.blue, 0.2f);
		if (Physics.Raycast (r, out r_hit, 250)) {
			// A hit on the hero-tagged object counts as no obstacle, so the flyer keeps attacking
			// instead of swerving.
			if (r_hit.collider.gameObject.tag != "Hero") {
				Debug.Log ("СРЕДНИЙ ЛУЧ ВРЕЗАЛСЯ!");
				return false;
			}
		}
		return true;
	}

	void escape_clash() {
		Debug.Log ("ЯИЗБЕГАЮСТОЛКНОВЕНИЯ");
		r.origin = transform.position;
		r.direction = transform.forward;
		if (Physics.Raycast (r, out r_hit, 250)) {
			float dodge_height;
			if (gameObject.transform.position.y > r_hit.point.y) {
				dodge_height = 550;
			} else {
				dodge_height = -550;
			}
			dodge_height = 500;
			Quaternion currentRotation = this.gameObject.transform.rotation;
			// Aims 500 units above the point the ray struck, so the flyer climbs over the
			// obstacle.
			this.gameObject.transform.LookAt (new Vector3 (r_hit.point.x, r_hit.point.y + dodge_height, r_hit.point.z));
			Quaternion newRotation = this.gameObject.transform.rotation;
			this.gameObject.transform.rotation = currentRotation;
			Quaternion rotateTo = Quaternion.RotateTowards (currentRotation, newRotation, 1.4f);
			this.gameObject.transform.rotation = rotateTo;
			this.gameObject.transform.position += gameObject.transform.TransformDirection (0, 0, speed);
		}

	}

	void Dispatcher(){
		if (no_clash ()) {
			Vector3 Br = GameObject.Find ("Hero").gameObject.transform.position - this.gameObject.transform.position; 
			float dist = Br.magnitude;//расстояние от меня до героя, в юньке длина вектора есть сразу же.
			float angle = Vector3.Angle (transform.forward, Br); // угол между своим направлением и героем.
				
			if (angle <= 15 && dist >= 270) {//полет на героя, если он не далеко.
				if (func_choice == "fly") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "fly";
				fly();
			}

			if (dist < 270) {
				Debug.Log (dist);
				if (func_choice == "dodgeHero") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "dodgeHero";
				dodgeHero();
			}

			if (angle >= 15 && dist >= 270 && dist <= 900) {//наращивание дистанции.
				if (func_choice == "make_distance") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "make_distance";
				make_distance();
			}

			if (angle >= 15 && dist >= 900) {//разворот.
				if (func_choice == "turn") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "turn";
				turn();
			}
		}else{
			if (func_choice == "escape_clash") {
				flag_new_move = false;
			}else {flag_new_move = true;}
			func_choice = "escape_clash";
			escape_clash();
		}
	}

	/// <summary>
	/// Branches are plain ifs on values measured once at the top, so at exactly angle 15 or dist
	/// 900 two manoeuvres can run in the same frame, each adding its own forward step.
	/// </summary>
	void Dispatcher_v2(){
		if (no_clash ()) {
			Vector3 Br = GameObject.Find ("Hero").gameObject.transform.position - this.gameObject.transform.position; 
			float dist = Br.magnitude;
			float angle = Vector3.Angle (transform.forward, Br); // угол между своим направлением и героем.
				
			// !flag_turning keeps the first three branches idle while a turn is in progress.
			if (angle <= 15 && dist >= 270 && !flag_turning) {//полет на героя, если он не далеко.
				if (func_choice == "fly") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "fly";
				fly();
			}

			if (dist < 270 && !flag_turning) {
				Debug.Log (dist);
				if (func_choice == "dodgeHero") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "dodgeHero";
				dodgeHero();
			}

			if (angle >= 15 && dist >= 270 && dist <= 900 && !flag_turning) {//наращивание дистанции.
				if (func_choice == "make_distance") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "make_distance";
				make_distance();
			}

			// Once a turn starts, flag_turning keeps it going and blocks the other manoeuvres until
			// the hero is within 2 degrees of forward, even after dist drops below 900.
			if ((angle >= 15 && dist >= 900) || flag_turning) {//разворот.
				flag_turning = true;
				if (func_choice == "turn") {
					flag_new_move = false;
				}else {flag_new_move = true;}
				func_choice = "turn";
				turn();
				// angle was measured before turn() rotated this frame, so the lock ends one frame
				// after the hero enters the 2-degree cone.
				if ( angle <= 2f ) {
					flag_turning = false;
				}
			}
		}else{
			if (func_choice == "escape_clash") {
				flag_new_move = false;
			}else {flag_new_move = true;}
			func_choice = "escape_clash";
			escape_clash();
		}
	}
	// Update is called once per frame
	void Update () {
		Dispatcher_v2 ();
	}
}
