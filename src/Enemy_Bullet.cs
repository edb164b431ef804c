/*
 * Each physics step, a bullet casts a 30-unit ray along its forward direction and damages the Hero
 * collider through HeroStats on the first hit. It is removed on that hit, or once its speed drops
 * below 20.
 */
using UnityEngine;

public class Enemy_Bullet : MonoBehaviour {

public int damage;
	private Ray r; 
	private	RaycastHit rh;

	private int layerMaskFinal;
	private bool already_dmg = false;

	void Start () {
	// Layers 11 and 12 are combined and then inverted, so the ray hits every layer except those
	// two.
	int uilayer = 1<<12;
	int partedlayer = 1<<11;
	int finalLayerMask = uilayer | partedlayer;
	layerMaskFinal = ~finalLayerMask;
	}
	void FixedUpdate ()
	{
		//-----Рейкаст-------//
		if(rigidbody.velocity.magnitude<20) Destroy(gameObject);
		if(!already_dmg) {
			r.origin  = transform.position;
			r.direction = transform.forward;
			if(Physics.Raycast (r, out rh, 30, layerMaskFinal) && rh.collider.name=="Hero")
			{ 
				rh.collider.gameObject.GetComponent<HeroStats>().Damage(damage);
				// The flag stops the ray from dealing damage again during the 0.01 seconds before
				// destruction.
				already_dmg = true;
				Destroy(gameObject, 0.01f);
			}
		}
	}
}
