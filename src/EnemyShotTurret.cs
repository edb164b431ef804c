/*
 * Fires bullets from this turret while fireFlag is 1, which other code has to set, with a fixed
 * cooldown between shots. Each shot spawns 45 units ahead along the turret's local forward axis.
 * It ignores collisions with the parent object, the parent's direct children and the children of
 * the object named Border. An explosion effect is left at the muzzle.
 */
using UnityEngine;

public class EnemyShotTurret : MonoBehaviour
{
	public float speed=250f;
	public AudioClip myClip;
	public int fireFlag;
	private int right_leftFlag;
	private float pouse;
	public GameObject bullet;
	private GameObject hero;
	public GameObject explos;
	
	void Start(){
		fireFlag = 0;
		hero = GameObject.Find("havoc").gameObject;
		if(hero==null)
		{
			Debug.Log("FUCK");
		}
	
	}
	
	void Update (){
		if(fireFlag == 1) simple_shot ();
		// The cooldown runs down every frame even while not firing, so after a long pause the
		// turret shoots as soon as fireFlag becomes 1.
		pouse -= Time.deltaTime;
	}
	
	public void simple_shot(){
		if (pouse < 0){
			pouse = 4.5f;
			var setupT = transform.rotation;
			var CSpawn=(transform.TransformDirection (new Vector3(0,0,45) ) + transform.position);
			GameObject bul = Instantiate(bullet, CSpawn, setupT) as GameObject;
			bul.transform.LookAt(hero.transform.position);
			bul.GetComponent<Rigidbody>().velocity= transform.TransformDirection (new Vector3(0,0,speed));
			Physics.IgnoreCollision (bul.collider, transform.parent.gameObject.collider);
			for(int i = 0; i < transform.parent.transform.childCount; i++)
			{
				if(transform.parent.transform.GetChild(i).collider!=null)
				{
					Physics.IgnoreCollision (bul.collider, transform.parent.transform.GetChild(i).collider);
				}
				
			}
			GameObject bor = GameObject.Find("Border");
			if(bor!=null)
			{
				for(int i = 0; i < bor.transform.childCount; i++)
				{
					if(bor.transform.GetChild(i).collider!=null)
					{
						Physics.IgnoreCollision (bul.collider, bor.transform.GetChild(i).collider);
					}
				}
			}
			var ExpPosition=(transform.TransformDirection (new Vector3(0,0,45) ) + transform.position);
			Instantiate (explos, ExpPosition, new Quaternion(0, 0, 0, 0));
			// The bullet is removed after 20 seconds if nothing else destroys it first.
			Destroy(bul.gameObject, 20);
		}
	}

	
	
	
}
