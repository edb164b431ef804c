/*
 * Turns a missile into a delayed area blast. Start switches off collisions between the missile and
 * the grandchildren of "Border" and between it and "Hero" and Hero's direct children, then plays
 * the launch clip. The first solid collision adds a trigger sphere of radius 50. Colliders that
 * then enter a trigger take part in the blast: Enemy-tagged ones lose 30 health, and any object
 * not tagged SmartMissile makes the missile spawn Explosion and destroy itself 0.01 seconds later.
 */
using UnityEngine;

public class GoodMissleSusicide : MonoBehaviour {
	public AudioClip myClip;
	public GameObject Explosion;
	SphereCollider sp; // the blast sphere, added on the first collision only
	// Use this for initialization
	void Start () {
		GameObject border = GameObject.Find ("Border");
		if (border != null) {
			for (int i=0; i<border.transform.childCount; i++) {
				Debug.Log (border.transform.childCount);
				// Only the grandchildren of Border are scanned; colliders on Border itself or on
				// its direct children keep colliding.
				for (int j = 0; j < border.transform.GetChild (i).GetChildCount (); j++) {
					Debug.Log (border.transform.GetChild (i).GetChildCount ());
					if (border.transform.GetChild (i).GetChild (j).collider != null) {
						Debug.Log (border.transform.GetChild (i).GetChild (j).name);
						Physics.IgnoreCollision (collider, border.transform.GetChild (i).GetChild (j).collider);
					}
				}
			}
		}
		// The scene needs an object named "Hero", because its collider is used below without a
		// null check.
		GameObject Hero = GameObject.Find("Hero");

		Physics.IgnoreCollision (collider, Hero.collider);
		for (int i=0;i<Hero.transform.childCount;i++) {
			if (Hero.transform.GetChild (i).collider != null) {
				if (collider != null) {
					if (collider.active) {
						if (Hero.transform.GetChild (i).collider.active)
							Physics.IgnoreCollision (collider, Hero.transform.GetChild (i).collider);
					}
				}
			}
		}
		if (myClip != null) {
			Debug.Log ("Я проигрываю звук выстрела");
			audio.PlayOneShot(myClip, 0.6f);
		}
	}

	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter(Collision cl) {
		Debug.Log ("Стольконовение");
		// Later collisions return here, so at most one blast sphere is ever added.
		if (sp != null) {
			return;
		}
		sp = gameObject.AddComponent<SphereCollider>();
		Debug.Log ("Добавлен коллайдер");
		// The radius is in the missile's local units, so the real reach scales with its transform.
		sp.radius = 50;
		Debug.Log ("Дан радиус");
		sp.isTrigger = true;
		Debug.Log ("Теперь он тригерный");
	}

	void OnTriggerEnter(Collider cl) {
		Debug.Log ("Вошел в функцию ОнТригерЕнтер");
		Debug.Log (cl.gameObject.tag);
		Debug.Log (cl.gameObject.name);
		if (cl.gameObject.tag == "Enemy") {
			Debug.Log("Зацепил врага");
			// Every Enemy-tagged object that enters must carry EnemyStats_v2, or this call fails.
			cl.GetComponent<EnemyStats_v2>().Damage(30);
			Debug.Log("Пизды дал");
		}
		
		// An Enemy hit also passes this test, so the same entry that deals damage sets off the
		// explosion.
		if (cl.gameObject.tag != "SmartMissile") {
			if (Explosion != null) {
				Instantiate(Explosion, transform.position, new Quaternion());
			}
			Destroy(gameObject, 0.01f);
		}
		if (collider.tag == "Terrain") {
			if (Explosion != null) {
				Instantiate(Explosion, transform.position, new Quaternion());
			}
			Destroy(gameObject, 0.01f);
		}
	}
	
	void OnTriggerStay(Collider cl) {
		
	}

	void OnDestroy() {
	}
}
