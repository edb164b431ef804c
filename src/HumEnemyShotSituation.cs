/*
 * Casts a ray toward the Hero each frame, limited to range. It sets HumEnemyShot's aim and
 * fireFlag only when the first hit is tagged Hero.
 */
using UnityEngine;

public class HumEnemyShotSituation : MonoBehaviour {
	public  float distanse;
    public float range;
	GameObject hero;
	RaycastHit r_hit;
	private Ray r;
	void Start () {
		distanse = Vector3.Distance (transform.position , GameObject.Find("Hero").transform.position);
		hero= GameObject.Find("Hero");
	}
	// Update is called once per frame
	void Update(){	
		r.direction = hero.transform.position - this.transform.position;
		r.origin = this.transform.position;
		// Only colliders on layer 11 can be hit or can block the ray.
		int layerMask=1<<11;
		bool hit = Physics.Raycast(r, out r_hit,range,layerMask);
		if(hit && r_hit.collider != null && r_hit.collider.tag=="Hero")
		{
			GetComponent<HumEnemyShot>().dir=r.direction;
			GetComponent<HumEnemyShot>().fireFlag=1;
		}
		else
		{
			GetComponent<HumEnemyShot>().fireFlag=0;
		}
	}
}
