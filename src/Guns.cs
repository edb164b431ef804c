using UnityEngine;
using UnityEngine.UI;

public class Guns : MonoBehaviour {
	public GameObject bullet;
	public GameObject Hero;
	public GameObject BulletValue;
	float pause_simpe_shot;
	public AudioClip myClip;
	public GameObject pointToShoot;
	public float speed = 90;
	int i;
	// Use this for initialization
	void Start () {
		pause_simpe_shot = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (pause_simpe_shot >= 0) {
			pause_simpe_shot -= Time.deltaTime;
		}
	}

	public void simple_shot(){ //тестовый метод простой стрельбы
		
		int bullets = Hero.GetComponent<HeroStats> ().bullets;
		if (bullets > 0 && pause_simpe_shot <= 0) {
			bullets --;
			Hero.GetComponent<HeroStats> ().bullets = bullets;
			
			//Play the gun shot sound
			audio.PlayOneShot (myClip, 0.5f);
			
			//Update the amount of bullets
			BulletValue.GetComponent<Text> ().text = bullets.ToString ();

			//Bullet start rotation
			Quaternion rotate = Quaternion.Euler(90,90,0);
			
			//Bullet creation
			GameObject b = Instantiate (bullet, pointToShoot.transform.position, rotate) as GameObject;
			
			//Forward bullet motion. Can be changed
			b.rigidbody.velocity=new Vector3(70,0,0);
			pause_simpe_shot=0.5f;
		}
	}
}
