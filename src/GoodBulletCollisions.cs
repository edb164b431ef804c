/*
 * Handles a player bullet's hits. A collision with a Terrain, Enemy or Base object, or a trigger
 * with an Enemy or Terrain object, destroys the bullet. Before that, it may spawn an explosion,
 * apply EnemyStats damage, spawn blood or spawn a ricochet sound. The damage amount is fixed once
 * in Start.
 */
using UnityEngine;

public class GoodBulletCollisions : MonoBehaviour {
	
	public GameObject hit_ground_sound;
	public GameObject Explos;
	private int your_damage_done;
	// Use this for initialization
	void Start () {
		Debug.Log ("а я работаю");
		// PlayerPrefs.GetInt returns 0 for a missing key, so the base damage is 5, and lvlGun 3
		// gives 11.
		your_damage_done = 5+2*PlayerPrefs.GetInt("lvlGun");//начальный урон
		Debug.Log (your_damage_done);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnCollisionEnter(Collision cl) {
		if (cl.gameObject.tag =="Terrain") {
			if(Explos!=null) Instantiate(Explos,transform.position,transform.rotation);//взрыв в точке столкновения
			Destroy(gameObject);
		}
		if (cl.gameObject.tag=="Enemy"){
			Debug.Log("Пуля врезалась во врага");
			// The collision path calls damage() with no amount, so your_damage_done is used only
			// by the trigger path.
			cl.gameObject.GetComponent<EnemyStats>().damage();
			Destroy(gameObject);
		}
		// Objects tagged Base must also carry EnemyStats for this call to work.
		if (cl.gameObject.tag=="Base"){
			Debug.Log("Пуля врезалась в базу");
			cl.gameObject.GetComponent<EnemyStats>().damage();
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider cl) {
		
		if (cl.gameObject.tag=="Enemy"){
			Debug.Log("Пуля врезалась во врага");
			cl.gameObject.GetComponent<EnemyStats>().damage(your_damage_done);
						if(cl.gameObject.GetComponent<BloodGenerator>()==null) Debug.Log ("нет ну это пиздец");
						if(cl.gameObject.GetComponent<BloodGenerator>()!=null) 
		{Debug.Log ("ВЫЗЫВАЮ КРОВЬ НАХУЙ!");
						// Blood is spawned at the bullet's position, along its flight direction.
						cl.gameObject.GetComponent<BloodGenerator>().GenerateBlood(transform.position,transform.forward);}
			Destroy(gameObject);
		}
		if (cl.gameObject.tag =="Terrain") {
		if(hit_ground_sound!=null) 
			{Debug.Log ("Проигрываю звук рикошета");
			Instantiate (hit_ground_sound, transform.position, new Quaternion(0,0,0,0));
		}else Debug.Log ("звук не найден");
			// The bullet is destroyed on any Terrain trigger, whether or not a sound prefab is
			// assigned.
			Destroy(gameObject);
			Debug.Log ("Уничтожение пули");
	}}
}
