/*
 * Fires bursts of missiles at the hero while fireFlag is 1, which EnemyShotSituationTurret sets. A
 * burst is up to three shots, alternating between the Gun2 and Gun1 children and spaced by
 * little_pouse, which resets to 0.15 after each shot. When big_pouse drops below zero, ShotCount
 * resets and big_pouse becomes 5 again, giving a new burst about every five seconds. Both timers
 * keep counting down while not firing, so when fire resumes after a long pause a burst starts
 * right away. Each missile is set to ignore collisions with the turret's own structure, the other
 * SmartMissile-tagged objects and the Border children. Each shot also spawns the explos object
 * ahead of the turret and can play a sound.
 */
using UnityEngine;

public class EnemyShotGoodTurret : MonoBehaviour {

	public AudioClip myClip;
	public int fireFlag;
	public GameObject Missile;
	private GameObject hero;
	public GameObject explos;
	/// <summary>
	/// True means the next missile comes from gun_left (Gun2); flipped after every shot.
	/// </summary>
	private bool side;
	private GameObject gun_right;
	private GameObject gun_left;
	public float big_pouse = 5;
	public float little_pouse = 0.3f;
	public float speed = 250;
	private int ShotCount;
	
	
	// Use this for initialization
	void Start () {
		side = true;
		fireFlag = 0;
		hero = GameObject.Find ("Hero").gameObject;
		if (hero == null) {
			Debug.Log ("FUCK");
		}
		gun_right = transform.FindChild ("Gun1").gameObject;
		gun_left = transform.FindChild ("Gun2").gameObject;
	}
	// Update is called once per frame
	void Update () {
		if (fireFlag == 1) {
			multy_shot();
		}

		big_pouse -= Time.deltaTime;
		little_pouse -= Time.deltaTime;
	}
	
	public void multy_shot() {
		
		// The reset happens only inside multy_shot, so big_pouse can go far below zero while
		// fireFlag is 0.
		if (big_pouse < 0) {
			ShotCount = 0;
			big_pouse = 5;
		}
		if (ShotCount < 3 && little_pouse < 0) {
			ShotCount ++;
			var rotation = transform.rotation;
			GameObject clone;
				if (side) {
					clone = Instantiate (Missile, gun_left.transform.position, rotation) as GameObject;
					clone.transform.LookAt (hero.transform.position);
					
					side = false;
				} else {
					clone = Instantiate (Missile, gun_right.transform.position, rotation) as GameObject;
					clone.transform.LookAt (hero.transform.position);
				
					side = true;
				}
			
			// Assumes the turret sits three levels below the object whose collider should not stop
			// its own missiles.
			if (transform.parent.parent.parent.gameObject.collider != null)
			{Physics.IgnoreCollision(clone.collider, transform.parent.parent.parent.gameObject.collider);
			}
			for (int i = 0; i < transform.parent.transform.childCount; i++) {
				if (transform.parent.transform.GetChild(i).collider != null)
				{
					Physics.IgnoreCollision(clone.collider, transform.parent.transform.GetChild(i).collider);
				}
			}
			// Stops missiles from hitting each other in flight; the new clone is skipped because
			// it is also tagged.
			GameObject[] Rockets = GameObject.FindGameObjectsWithTag("SmartMissile");
			
			foreach (GameObject i in Rockets) {
				if (i != clone) {
					Physics.IgnoreCollision (clone.collider, i.gameObject.collider);
				}
			}
			
			GameObject G = GameObject.Find("Border");
			if (G != null) {
				for (int i = 0; i < G.transform.childCount; i++) {
					if (G.transform.GetChild(i).collider != null) {
						Physics.IgnoreCollision (clone.collider, G.transform.GetChild(i).collider);
					}
				}
			}
			
			Vector3 posE;
			if (side) {
				// Effect spawns 45 units along the turret's forward axis from its position.
				posE = transform.TransformDirection((new Vector3(0, 0, 45))) + transform.position;
			}
			else {
				posE = transform.TransformDirection((new Vector3(0, 0, 45))) + transform.position;
			}
			Instantiate(explos, posE, new Quaternion(0,0,0,0));
			Destroy(clone.gameObject, 20);
			if (myClip != null) {
				audio.PlayOneShot(myClip, 0.4f);
			}
			little_pouse = 0.15f;
		}
	}
}
