/*
 * Fires bullets while fireFlag is 1, at most once per pouse_ seconds; each shot spawns a bullet
 * moving at dir times speed, plays myClip if one is set, and destroys the bullet after 10 s.
 */
using UnityEngine;

public class ZombyShot : MonoBehaviour {
	public float speed = 450;
	public int fireFlag;
	private float pouse;
	public float pouse_;

	public GameObject bullet;

	GameObject hero;

	public Vector3 dir;
	public AudioClip myClip;
	void Start () {
		fireFlag = 0;
		hero = GameObject.Find ("Hero");
		if (hero == null)
		{
			Debug.Log("FUCK");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (fireFlag == 1)
		{
			simple_shot();
		}
		// pouse counts down even while not firing, so the first shot after firing is enabled can
		// be immediate.
		pouse -= Time.deltaTime;
	}

	public void simple_shot()
	{
		if (pouse < 0)
		{
			pouse = pouse_;
			Quaternion Rot = transform.rotation;
			
			
			GameObject g = (GameObject)Instantiate (bullet, transform.position, Rot);
			g.GetComponent<Rigidbody>().velocity = dir * speed;
			if (myClip != null)
			{
				audio.PlayOneShot(myClip, 0.3f);
			}
			
			Destroy(g.gameObject, 10);
		}
	}

	public void animation_shot()
	{
	}
}
