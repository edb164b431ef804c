/*
 * Fires missiles from this object while a fire flag is held. Each frame, Update runs AIM_, which
 * casts a ray outward from the camera through every aim_helper child of AIM to pick an Enemy
 * target and toggle the red marker. When the flag is set and the cooldown is below zero,
 * MissleShot_ launches one missile, or one per barrel, toward that target. With no target it aims
 * at the nearest eligible hit on the camera-to-AIM ray, or at a point a fixed multiple along that
 * ray. Spray adds a small random rotation.
 */
using UnityEngine;
using System;

public class New_Shot : MonoBehaviour {
	public GameObject Missile;
	public float speed = 20;
	public float max_pause = 2.0f;
	/// <summary>
	/// Cooldown in seconds. Update subtracts frame time from it, a shot needs it below zero, and
	/// each launched missile resets it to max_pause.
	/// </summary>
	float pause; 
	public GameObject Camera;
	public GameObject AIM;
	public AudioClip myClip_shot;
	public GameObject test;
	RaycastHit[] r_hit;
	RaycastHit rh;
	/// <summary>
	/// One ray shared by AIM_, AIM__ and MissleShot_; its origin and direction are overwritten
	/// before each cast.
	/// </summary>
	Ray r;
	bool fire_flag;
	/// <summary>
	/// Set by the aiming methods each frame and read by MissleShot_. For enemies with a child named
	/// ToAim it holds that child rather than the enemy itself.
	/// </summary>
	GameObject current_turget_from_aim;

	Vector3 to_aim;
	/// <summary>
	/// Filled only by Find_enemy and read only by AIM__.
	/// </summary>
	public GameObject[] foes;

	public GameObject AIM_red;
	public GameObject launcher;

	/// <summary>
	/// Rebuilt in Start from AIM's children named aim_helper, so any values assigned in the
	/// Inspector are replaced.
	/// </summary>
	public GameObject[] aim_helpers;
	public GameObject Object_parent_with_collider;
	/// <summary>
	/// Multiplier applied to the unnormalised camera-to-AIM vector when a shot has no target and no
	/// hit point.
	/// </summary>
	public float range_to_fly_if_no_point=400.0f;
	public bool flag_debug_test_in_point;
	public bool flag_more_then_one_barrel=false;
	public bool flag_need_to_aim=false;
	public bool flag_pause_from_player_prefs=false;
	public bool flag_aim_range_from_player_prefs;
	public GameObject[] barrel_array;
	/// <summary>
	/// Scales each barrel's offset from this object before it is added to the aim point. At 0, all
	/// barrels converge on one point; at 1, each barrel aims its own offset away from that point.
	/// </summary>
	public  float offset_multiplier;
	public Vector3 offset_vector;
	float spray_multiplier=1.0f;
	bool flag_is_spray;
	public Spray spray_;
	int layerMaskFinal;
	/// <summary>
	/// Maximum distance of the aim rays cast in AIM_.
	/// </summary>
	public float aim_range;

	void Start () {
		if (flag_pause_from_player_prefs == true) {
			// Each upgrade level cuts 0.0308 s from 0.4 s; level 5 gives 0.4 − 0.154 = 0.246 s.
			max_pause = 0.4f - (PlayerPrefs.GetInt ("lvlGun_attack_speed"))*0.0308f;
			Debug.Log ("максимальная пауза в стрельбе = " + max_pause);		
		}
		if (flag_aim_range_from_player_prefs == true) {
			// Starts at 250 units at level 0 and adds 250 per level; level 2 gives 750.
			aim_range = 250 + 250 * (PlayerPrefs.GetInt ("lvlGun_aim_range"));
			Debug.Log ("максимальная ренжа автоприцела = " + aim_range);		
		}
		// Sets the bits for layers 11 and 12 and then inverts them, so the aim rays hit every
		// layer except those two.
		int layerMaskFly=1 << 12;
		int layerMaskShot=1<<11 ;
		int layerMascExclusing=layerMaskFly | layerMaskShot ;
		layerMaskFinal=~layerMascExclusing;
		// The spray settings are copied once here; later changes on spray_ are not seen.
		flag_is_spray=spray_.flag_is_spray_;
		spray_multiplier=spray_.spray_multipler;
		// Because pause starts at zero, the first Update subtracts frame time and already allows a
		// shot.
		pause = 0;
		// Two passes over the direct children of AIM. The first counts the children named
		// aim_helper to size the array; the second fills it in child order.
		int temp_counter = 0;
		for (int i = 0; i < AIM.transform.GetChildCount(); i++) {
			if (AIM.transform.GetChild (i).name == "aim_helper") {
				temp_counter++;
			}
		}
		aim_helpers = new GameObject[temp_counter];
		temp_counter = 0;
		for (int i = 0; i < AIM.transform.GetChildCount(); i++) {
			if (AIM.transform.GetChild (i).name == "aim_helper") {
				aim_helpers [temp_counter] = AIM.transform.GetChild (i).gameObject;
				temp_counter++;
			}
		}
		
	}	

	/// <summary>
	/// Collects the active objects tagged Enemy. AIM__ needs this array filled before it runs.
	/// </summary>
	void Find_enemy()
	{
		foes=GameObject.FindGameObjectsWithTag ("Enemy");	
	}

	void Update () {  // important one, update per frame
	
		pause-=Time.deltaTime;
			// Targeting runs every frame, before firing, so the red marker follows the crosshair
			// even when not shooting and a shot uses this frame's target.
			AIM_ ();

		if (fire_flag == true && pause<0) {
			MissleShot_ ();
		}


	}
	 

	/// <summary>
	/// Casts one ray per aim helper, starting at the helper and pointing away from the camera
	/// through it, up to aim_range. The first helper in array order whose ray hits an Enemy-tagged
	/// collider sets the target and ends the loop.
	/// </summary>
	void AIM_()
	{
		current_turget_from_aim = null;
		for (int i = 0; i < aim_helpers.Length; i++) {
			r.origin = aim_helpers[i].transform.position;
			// The 1000*1000 scale does not change the cast, because Raycast uses only the
			// direction and limits the distance with aim_range.
			r.direction = (aim_helpers[i].transform.position - Camera.transform.position).normalized *1000*1000;
			if(Physics.Raycast(r.origin,r.direction,out rh,aim_range,layerMaskFinal) ){
				if (rh.collider.tag == "Enemy") {
					AIM_red.gameObject.SetActive (true);
					// Shoots at the enemy's ToAim child when it has one; otherwise the collider's
					// own object becomes the target.
					if ((rh.collider.transform.FindChild ("ToAim")) != null) {
							current_turget_from_aim = rh.collider.transform.FindChild ("ToAim").gameObject;
					} else {
					current_turget_from_aim = rh.collider.gameObject;
					}
					break;
				} else {
					// A non-enemy hit turns the marker off, but a later helper in the same loop
					// can still turn it back on.
					AIM_red.gameObject.SetActive (false);
				}
			}
		}// of for
		// Also covers the case where no ray hit anything, since nothing inside the loop clears the
		// marker then.
		if (current_turget_from_aim == null && AIM_red != null) {
			AIM_red.gameObject.SetActive (false);
		}
	

}
	



	/// <summary>
	/// Picks a target from foes instead of the helper rays. For each foe within 15 degrees of the
	/// camera-to-AIM direction, it casts from the camera up to 2000 units. Where that ray crosses
	/// the collider named AIM and the foe is within 4000 units of this object, it casts a second
	/// ray from just past the crossing toward the foe. If that second ray first hits an
	/// Enemy-tagged collider, the foe becomes the target.
	/// </summary>
	void AIM__(){

		current_turget_from_aim=null;

		to_aim = AIM.transform.position - Camera.transform.position;
		r = new Ray ();
		var finded_target = false;
	 	for(int i=0;i<foes.Length;i++){
			if (foes [i] != null) {
				if (Vector3.Angle (to_aim, foes [i].transform.position - Camera.transform.position) < 15) {
					
					r.direction = foes [i].transform.position - Camera.transform.position;
					r.origin = Camera.transform.position;

					RaycastHit[] rr2 = Physics.RaycastAll (r, 2000);
					if (rr2.Length != 0) {
						Debug.Log ("rh.Length != 0");
						bool pass_flag=false;
						for (int j = 0; j < rr2.Length; j++) {
							if (rr2 [j].collider.name == "AIM") {
								if ((transform.position - foes [i].transform.position).magnitude < 4000) {
									Debug.Log ("+");


									Ray rrr2 = new Ray ();
									rrr2.direction = foes[i].transform.position-rr2[j].point;
									// Moves the start 7 units past the crossing toward the foe, so
									// the second cast begins beyond the point where the first ray
									// met AIM.
									rrr2.origin = rr2 [j].point + rrr2.direction.normalized * 7;


									RaycastHit shot1=new RaycastHit();
									if (Physics.Raycast(rrr2,out shot1,float.PositiveInfinity,11)) {
										Debug.Log ("++");
										Debug.Log ("луч попал в "+shot1.collider.name);
										if (shot1.collider.tag == "Enemy") {
											Debug.Log ("луч автоприцела попал в " + shot1.collider.name);
										}
										if (shot1.collider.tag == "Enemy") {
											AIM_red.SetActive (true);
											current_turget_from_aim = foes [i];
											finded_target = true;
											pass_flag=true;
											break;
										} 
									}else {
									}

									// Stops scanning this ray's hits after the first AIM crossing
									// within range, whether or not the second ray found an enemy.
									break;
								}
							}
						}
						if (!finded_target) {
						}

						// Once a target is found, the loop over foes also stops, so the earliest
						// qualifying foe in the array wins.
						if (pass_flag==true) {
							break;
						}
					}
				}
			}
		}

		// With no target found, the marker is turned off if it exists.
		if(!finded_target) {
			if(AIM_red!=null){
				AIM_red.SetActive(false);
			}

		 }
	}


	/// <summary>
	/// Does nothing unless a Missile prefab is set and the cooldown is below zero. With a target,
	/// each missile looks at that target plus its barrel's scaled offset. Without one, the aim
	/// point comes from a raycast through AIM. The shot clip plays once per volley, not once per
	/// barrel.
	/// </summary>
	public void MissleShot_() { 
		if(Missile!=null && pause<0){
			if (current_turget_from_aim != null) {

				GameObject temp_Missile=new GameObject ();
				Destroy (temp_Missile); // a placeholder only: it goes at the end of the frame
				if (flag_more_then_one_barrel == false) {
					float temp_v=0;
					float temp_h=0;
					if(flag_is_spray==true){
						// Random pitch and yaw of up to ±0.2 degrees each, scaled by
						// spray_multiplier; a multiplier of 10 gives up to ±2 degrees.
						temp_v=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
						temp_h=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
						temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
					}
					temp_Missile = Instantiate (Missile, transform.position, transform.rotation) as GameObject;
					// Stops the new missile from colliding with the shooter's own collider, since
					// it spawns at this object's position.
					Physics.IgnoreCollision (temp_Missile.collider, Object_parent_with_collider.collider);
					// LookAt replaces the spawn rotation, so the spray is added on top of a
					// rotation that already faces the target.
					temp_Missile.transform.LookAt (current_turget_from_aim.transform.position);


					if(flag_is_spray==true){
						temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
					}
					// Velocity is set once, along the missile's final forward direction.
					temp_Missile.transform.rigidbody.velocity = temp_Missile.transform.forward * speed;
					pause = max_pause;
				
				} else {
					float temp_v=0;
					float temp_h=0;
					// One spray pair is drawn per volley, so every barrel in it gets the same
					// deviation.
					if(flag_is_spray==true){
						temp_v=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
						temp_h=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
						temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
					}
					for (int i = 0; i < barrel_array.Length; i++) {
						temp_Missile = Instantiate (Missile, barrel_array [i].transform.position, transform.rotation) as GameObject;
							// With flag_need_to_aim, each missile that has a GoodBulletv2 gets
							// auto-aim turned on and the current target assigned.
							if (flag_need_to_aim == true) {
							GoodBulletv2 temp_GoodBulletv2_;
							temp_GoodBulletv2_=temp_Missile.GetComponent<GoodBulletv2>();
							if(temp_GoodBulletv2_!=null){
								temp_GoodBulletv2_.flag_auto_aim=true;
								temp_GoodBulletv2_.target=current_turget_from_aim;
							}
						} 
						Physics.IgnoreCollision (temp_Missile.collider, Object_parent_with_collider.collider);


							// Example: with offset_multiplier 1, a barrel 2 units to the left aims
							// 2 units to the left of the target. With 0, it aims straight at the
							// target.
							offset_vector = barrel_array [i].transform.position - transform.position;
						offset_vector*=offset_multiplier;
						temp_Missile.transform.LookAt (current_turget_from_aim.transform.position+offset_vector);

						
						if(flag_is_spray==true){
							temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
						}

						temp_Missile.transform.rigidbody.velocity = temp_Missile.transform.forward * speed;
						pause = max_pause;
					}
				}

				// Plays through this object's AudioSource at volume 0.3.
				audio.PlayOneShot (myClip_shot, 0.3f);


			} else  {
			
				// With no target, casts from the camera through AIM on the default layers with no
				// distance limit, collecting every hit.
				r.direction = AIM.transform.position - Camera.transform.position;
				r.origin = Camera.transform.position;


				r_hit = Physics.RaycastAll (r, float.PositiveInfinity);

				Debug.DrawRay (r.origin, r.direction*8000, Color.red, 10000);
			
				// (-111111, -111111, -111111) marks "no point found"; the check below compares
				// against it.
				Vector3 point_to_aim_missle = new Vector3 (-111111, -111111, -111111);




				if (r_hit.Length != 0) {
				
					// The marker value starts far from the camera, so the first eligible hit
					// replaces it, and later hits replace it only when nearer. For hits at 50 and
					// 30 units, the one at 30 is kept, so this holds the nearest hit.
					Vector3 max_dist_temp = new Vector3 (-111111, -111111, -111111);


					for (int i = 0; i < r_hit.Length; i++) {

						// Hits on Border-tagged colliders and on colliders named AIM, ShotArea or
						// Hero are skipped.
						if (r_hit [i].collider.tag != "Border" && r_hit [i].collider.name != "AIM" && r_hit [i].collider.name != "ShotArea" && r_hit[i].collider.name!="Hero") {
							if ((max_dist_temp - Camera.transform.position).magnitude > (r_hit [i].point - Camera.transform.position).magnitude) {
								max_dist_temp = r_hit [i].point;
							}
						}

						point_to_aim_missle = max_dist_temp;
					}
					if (test != null &&  flag_debug_test_in_point==true) {
						Instantiate (test, point_to_aim_missle, new Quaternion ());
					}
				}
				// If an eligible hit was found, missiles aim at it; otherwise they head for a
				// point further along the camera ray.
				if (point_to_aim_missle != new Vector3 (-111111, -111111, -111111)) {
					Debug.Log ("!=");
					if (test != null && flag_debug_test_in_point==true) {
						Instantiate (test, point_to_aim_missle, new Quaternion ());
					}

				
					GameObject temp_Missile=new GameObject ();
					Destroy (temp_Missile);
					if (flag_more_then_one_barrel == false) {
						float temp_v=0;
						float temp_h=0;
						if(flag_is_spray==true){
							temp_v=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_h=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
						}
						temp_Missile = Instantiate (Missile, transform.position, transform.rotation) as GameObject;
						Physics.IgnoreCollision (temp_Missile.collider, Object_parent_with_collider.collider);
						temp_Missile.transform.LookAt (point_to_aim_missle);
						if(flag_is_spray==true){
							temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
						}
						temp_Missile.transform.rigidbody.velocity = temp_Missile.transform.forward * speed;
						pause = max_pause;
					} else {
						float temp_v=0;
						float temp_h=0;
						if(flag_is_spray==true){
							temp_v=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_h=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
						}
						for (int i = 0; i < barrel_array.Length; i++) {
							temp_Missile = Instantiate (Missile, barrel_array [i].transform.position, transform.rotation) as GameObject;
							Physics.IgnoreCollision (temp_Missile.collider, Object_parent_with_collider.collider);
							offset_vector = barrel_array [i].transform.position - transform.position;
							offset_vector*=offset_multiplier;
							temp_Missile.transform.LookAt (point_to_aim_missle+offset_vector);
							if(flag_is_spray==true){
								temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
							}
							temp_Missile.transform.rigidbody.velocity = temp_Missile.transform.forward * speed;
							pause = max_pause;
						}
					}


				} else{
					Debug.Log ("==");
					GameObject temp_Missile=new GameObject ();
					Destroy (temp_Missile);
					// r.direction is the unnormalised camera-to-AIM vector. With AIM 3 units from
					// the camera and range_to_fly_if_no_point 400, the point lies 1200 units out.
					Vector3 temp_vec=r.origin + r.direction * range_to_fly_if_no_point;
					if (flag_more_then_one_barrel == false) {
						float temp_v=0;
						float temp_h=0;
						if(flag_is_spray==true){
							temp_v=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_h=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
						}
						temp_Missile = Instantiate (Missile, transform.position, transform.rotation) as GameObject;
						Physics.IgnoreCollision (temp_Missile.collider, Object_parent_with_collider.collider);
						if(flag_is_spray==true){
							temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier/3);
						}
						temp_Missile.transform.LookAt (temp_vec);
						temp_Missile.transform.rigidbody.velocity = temp_Missile.transform.forward * speed;
						pause = max_pause;
					} else {
						float temp_v=0;
						float temp_h=0;
						if(flag_is_spray==true){
							temp_v=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_h=(UnityEngine.Random.RandomRange (-0.2f, 0.2f));
							temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier);
						}
						for (int i = 0; i < barrel_array.Length; i++) {
							temp_Missile = Instantiate (Missile, barrel_array [i].transform.position, transform.rotation) as GameObject;
							Physics.IgnoreCollision (temp_Missile.collider, Object_parent_with_collider.collider);
							offset_vector = barrel_array [i].transform.position - transform.position;
							offset_vector*=offset_multiplier;
							temp_Missile.transform.LookAt (temp_vec+offset_vector);
							if(flag_is_spray==true){
								temp_Missile.transform.Rotate(new Vector3(temp_v,temp_h,0)*spray_multiplier/3);
							}
							temp_Missile.transform.rigidbody.velocity = temp_Missile.transform.forward * speed;
							pause = max_pause;
						}
					}

				}

				audio.PlayOneShot (myClip_shot, 0.3f);
			}
		
		}


	}

	/// <summary>
	/// While fire_flag is true, Update fires whenever the cooldown is below zero; FireButtonOff
	/// clears it.
	/// </summary>
	public void FireButtonOn(){
		fire_flag = true;
	}
	public void FireButtonOff(){
		fire_flag = false;
	}
	



}
