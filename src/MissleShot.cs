/*
 * Fires a missile from this object's position, either at a chosen target or along the line from
 * the camera through the aim marker, and then starts a cooldown. MissleShot_ is the entry point:
 * it spawns a copy of Missile, turns it to face the aim point and gives its Rigidbody a forward
 * velocity of speed. Update counts pause down every frame and fills the button image as the
 * cooldown runs out. Start derives the cooldown length from the saved missile level.
 */
using UnityEngine;
using UnityEngine.UI;


// запускает ракету в точку, на которую указывает прицел, или в выбранную цель

public class MissleShot : MonoBehaviour {	
	public GameObject Missile;			// ракета
	public float speed;
	public GameObject MissileBotton;	// кнопка
	public float pause = 0f;
	public float max_pause;
	public GameObject Camera_;
	public GameObject AIM;				// прицел
	public GameObject test;
	private RaycastHit[] r_hit;			// хит точка
	private Ray r;						// луч
	public GameObject target_from_aim;
	public bool flag_is_target=false;
	public bool flag_pause=false;

	void Start(){
		// Each missile level shortens the cooldown by 1.8 seconds from 10, so level 0 gives 10 and
		// level 2 gives 6.4.
		max_pause=10-(1.8f*PlayerPrefs.GetInt("lvlMissile"));
		Debug.Log("max pause = "+max_pause);
	}

	void Update () {
		pause -= Time.deltaTime;
		if (pause>0){
			// The fill grows from 0 to 1 as the cooldown drains; with max_pause 10 and pause 4 the
			// button is 0.6 full.
			MissileBotton.GetComponent<Image>().fillAmount=1-(pause/max_pause);
		}
	}

	public void MissleShot_(){
		GameObject hit_object=null;
		Debug.Log("пиу пиу ракетой");
		if (Missile==null){
			Debug.Log("Да что за хуйня!");
		}
		if(Missile!=null){
			if (pause>0) {
				Debug.Log(pause);
				Debug.Log(Time.timeScale);
			}
			// A shot needs pause below zero; while the cooldown is running the call only logs.
			if (pause<0) {
				if (flag_is_target==false){
				//raycast
				Debug.Log("Захожу сюда 1");
				r.direction=AIM.transform.position-Camera_.transform.position;
				r.origin=Camera_.transform.position;
				r_hit=Physics.RaycastAll(r,float.PositiveInfinity);
				Debug.DrawRay(r.origin,r.direction*8000,Color.red,10000);
				
				// The far sentinel both marks "nothing hit" and starts the nearest-hit search with
				// a distance that every real hit beats.
				Vector3 point_to_point=new Vector3(-111111,-111111,-111111);
				if (r_hit.Length!=0){
					Vector3 final_point=new Vector3(-111111,-111111,-111111);
					
					// Keeps only the hit nearest the camera and ignores borders, the aim marker,
					// the shot area and the hero, so the missile aims at the first other object on
					// the ray.
					for (int i=0;i<r_hit.Length;i++){
						//хит с чем-нибудь
						if((r_hit[i].collider.tag!="Border")&&(r_hit[i].collider.name!="AIM")&&(r_hit[i].collider.name!="ShotArea")&&(r_hit[i].collider.name!="Hero")){
							//строю луч до 1 столкновения				
							if ((final_point-Camera_.transform.position).magnitude>(r_hit[i].point-Camera_.transform.position).magnitude){
								Debug.Log("name "+r_hit[i].collider.name);
								Debug.Log("tag "+r_hit[i].collider.tag);
								final_point=r_hit[i].point;
								hit_object=r_hit[i].collider.gameObject;
							}													
						}					
					}
					point_to_point=final_point;
					if (test!=null){
						Instantiate(test,point_to_point, new Quaternion(0,0,0,0));
					}
										
				}
				// Reaching here means an accepted hit has set hit_object, so its name can be
				// logged.
				if (point_to_point!=new Vector3(-111111,-111111,-111111)) {
					//STRELIAU 1
					Debug.Log("!=");
					Debug.Log(hit_object.name);
					if (test!=null){
						Instantiate(test,point_to_point, new Quaternion(0,0,0,0));
					}
					GameObject missile = (GameObject)(Instantiate(Missile,transform.position,transform.rotation));					
					missile.transform.LookAt(point_to_point);
					missile.GetComponent<Rigidbody>().velocity=missile.transform.TransformDirection(new Vector3(0,0,speed));
					pause=max_pause;
				}
				//STRELIAU 2
				if (point_to_point==new Vector3(-111111,-111111,-111111)) {
					Debug.Log("==");
					GameObject missile = (GameObject)(Instantiate(Missile,transform.position,transform.rotation));
					missile.transform.LookAt(r.origin+r.direction*8000);
					Debug.Log("я внатуре рисую луч");
					missile.GetComponent<Rigidbody>().velocity=missile.transform.TransformDirection(new Vector3(0,0,speed));
					pause=max_pause;
				}
			} else
			{
				//СТреляю по таргету!!

				Debug.Log("1");
				// When flag_is_target is set, the raycast is skipped and the missile heads
				// straight for target_from_aim.
				GameObject missile = (GameObject)(Instantiate(Missile,transform.position,transform.rotation));					
				missile.transform.LookAt(target_from_aim.transform.position);
				missile.GetComponent<Rigidbody>().velocity=missile.transform.TransformDirection(new Vector3(0,0,speed));
				pause=max_pause;
			}
			}

		}
		
	}
}
