/*
 * Fires a bullet toward the hero whenever fireFlag is 1, which EnemyShotSituation sets each frame.
 * pouse counts down every frame, even while not firing, and a shot happens only once it drops
 * below zero, after which it resets to max_pause. Each bullet is turned toward the hero, but its
 * velocity is speed along the shooter's forward axis, and it is destroyed after 10 seconds.
 */
using UnityEngine;

public class EnemyShot : MonoBehaviour {
	
	public int fireFlag;
	public float max_pause;
	private float pouse;
	public GameObject bullet;
	public GameObject shot_effect;
	public float speed = 450;
	private GameObject hero;
	
	
	// Use this for initialization
	void Start () {
		fireFlag = 0;
		hero = GameObject.Find ("Hero").gameObject;
		if (hero == null) {
			Debug.Log ("FUCK");
		}
	}
	// Update is called once per frame
	void Update () {
		if (fireFlag == 1) {
			simple_shot();
		}

		pouse -= Time.deltaTime;
	}
	
	public void simple_shot() {
		if (pouse < 0) {
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			pouse = max_pause;
			var rotation = transform.rotation;
			GameObject clone = Instantiate(bullet, transform.position, rotation) as GameObject;
			if (shot_effect != null) {

				Instantiate(shot_effect, transform.position, Quaternion.LookRotation(hero.transform.position - transform.position));
			}
			clone.transform.LookAt (hero.transform.position);
			clone.GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, speed));
			Destroy(clone.gameObject, 10);
		}
	}
}
