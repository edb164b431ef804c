/*
 * Fires one bullet along dir whenever the pouse_ cooldown has run out while fireFlag is 1.
 * HumEnemyShotSituation sets both fireFlag and dir.
 */
using UnityEngine;

public class HumEnemyShot : MonoBehaviour {
	public float speed=450;
	public int fireFlag;
	float pouse;
	public float pouse_;
	public GameObject bullet;
	GameObject hero;
	public Vector3 dir;
	public AudioClip myClip;
	
	void Start () {
		fireFlag = 0;
		hero = GameObject.Find("Hero").gameObject;
		if(hero==null)
		{
			Debug.Log("FUCK");
		}
	}
	
	void Update () {
		if(fireFlag == 1) simple_shot();
		pouse -= Time.deltaTime;
	}
	
	public void simple_shot(){
		if (pouse < 0){
			// The cooldown restarts at pouse_ seconds after each shot. It keeps counting down in
			// Update even while the enemy is not firing.
			pouse = pouse_;
			var setupT = transform.rotation;
			GameObject bul = Instantiate(bullet, transform.position, setupT) as GameObject;
			// dir is a unit vector, so the bullet flies at speed.
			bul.GetComponent<Rigidbody>().velocity = dir*speed;
			if(myClip != null)
			{
				audio.PlayOneShot(myClip,0.3f);
			}
			Destroy(bul.gameObject, 10);
		}
	}
		
	public void animation_shot(){
	}
}
