/*
 * Tracks an enemy's health, scaled up by the current level, and shows it on an optional hpBar
 * child. Hits lower the health, spawn blood and play a sound. When health reaches zero, or when
 * other code sets dead, the enemy dies once. It either becomes a ragdoll or plays its death
 * animation with its AI turned off.
 */
using UnityEngine;
using KGFNavigation;
	public class EnemyStats : MonoBehaviour
	{
		public float HP;
		float MaxHP;
		public GameObject ragdoll_for_death;
		public GameObject blood;
		public bool flag_is_death_animation;
		public GameObject anim;
		public AudioClip myClip_die;
		public AudioClip myClip_bullet_hit;
		bool already_die;
		public bool dead;
	void Start()
	{
	
		// Example: a base HP of 50 at level 3 becomes 80. MaxHP keeps that value, so the bar
		// starts full.
		HP+=MApplication.CurrentLevel*10;
		MaxHP=HP;
		if(transform.Find("hpBar")!=null)
		{
			// The bar value runs from 0 to 200. At 40 of 80 HP it is 100.
			transform.Find("hpBar").GetComponent<hpChange>().RefreshHPbar(HP/MaxHP*200);
		}
	}
	void Update(){
		if(dead)
		{
			Death();
		}
	}
	void put_blood_without_ray()
	{
		if(blood!=null)
		Instantiate (blood, new Vector3(transform.position.x,94,transform.position.z), new Quaternion());
	}
	public void damage()
	{
		HP-=15;
		Debug.Log(HP);
		if(HP<=0)
		{
			// Death may destroy this object, but Destroy takes effect at the end of the frame, so
			// the bar refresh, blood and sound below still run.
			Death();
		}
		if(transform.Find("hpBar")!=null)
		{
			transform.Find("hpBar").GetComponent<hpChange>().RefreshHPbar(HP/MaxHP*200);
		}
		put_blood_without_ray();
		audio.PlayOneShot(myClip_bullet_hit,15);

	}
	public void damage(int dmg)
	{
		HP-=dmg;
		Debug.Log(HP);
		if(HP<=0)
		{
			Death();
		}
		if(transform.Find("hpBar")!=null)
		{
			transform.Find("hpBar").GetComponent<hpChange>().RefreshHPbar(HP/MaxHP*200);
		}
		put_blood_without_ray();
		audio.PlayOneShot(myClip_bullet_hit,15);
	}
	void Death()
	{   
		    // already_die makes Death run once, though Update calls it every frame while dead and
		    // several hits can land in one frame.
		    if (already_die)
			    return;
		    already_die = true;
		    // The object named Center has Remove called on its WinScript once per death.
		    GameObject.Find("Center").GetComponent<WinScript>().Remove();
		    if (myClip_die !=null)
			{
				Debug.Log("я проигрываю звук смерти");
				GetComponent<AudioSource>().mute=true;
				audio.PlayOneShot(myClip_die,10);
			}
		    if (ragdoll_for_death != null)
			{
			    Debug.Log("генерю регдол");
			    // The ragdoll appears 2 units below the enemy and is parented under the Enemy
			    // object before this enemy is destroyed.
			    GameObject go = Instantiate(ragdoll_for_death, new Vector3(transform.position.x,transform.position.y-2,transform.position.z), transform.rotation) as GameObject;
			    go.transform.parent = GameObject.Find("Enemy").transform;
			    Destroy(gameObject);
			}
		// This branch does not depend on the ragdoll branch, so both run when both are set up.
		if(flag_is_death_animation)
		{
			// Clearing the tag keeps tag-based lookups from finding the corpse. Disabling the
			// agent, the AI and this component stops all further movement and damage handling.
			transform.tag="Untagged";
			anim.GetComponent<Animation>().Play("Death");
			GetComponent<NavMeshAgent>().enabled=false;
			GetComponent<AllAboutZomby>().enabled=false;
			GetComponent<EnemyStats>().enabled=false;
			Destroy(transform.FindChild("KGFMapIcon_enemy").gameObject);
		}
	}
	
	/// <summary>
	/// Copies world position and rotation from src onto dst. It then recurses into each child of
	/// dst that has a same-named direct child under src. Children of dst with no match keep their
	/// transforms.
	/// </summary>
	public void CopyTransformsRecurse (Transform src, GameObject dst) {
		    dst.transform.position = src.position;
		    dst.transform.rotation = src.rotation;
		    foreach(Transform child in dst.transform)
		    {  
		        var curSrc = src.Find(child.name);  
		        if (curSrc)
		        {
		            CopyTransformsRecurse (curSrc, child.gameObject);    
		        }
		    }
	}
		
}
