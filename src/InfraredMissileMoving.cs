/*
 * Homing missile. It starts aimed at the Hero object, slerps toward its current target by
 * speed_turn each frame and flies forward. It also raises the alarm counter on the Center object
 * and lowers it again on destroy. Its sphere trigger grows with the saved decoy level, and a
 * FakeTarget entering it becomes the new target; once it is chasing a decoy, it destroys itself
 * within 170 units of it.
 */
using UnityEngine;

public class InfraredMissileMoving : MonoBehaviour {

    public GameObject target;
    public float speed_fly;
    public float speed_turn;
    public float radius;

    private GameObject new_target;
    private AlarmInfMissile alarm;


	// Use this for initialization
	void Start () {
        alarm = GameObject.Find("Center").GetComponent<AlarmInfMissile>();
        target = GameObject.Find("Hero");
        alarm.AlarmFlag++;
        // The trigger radius is 100 plus 50 per decoy level, so level 2 gives 200.
        GetComponent<SphereCollider>().radius = 100 + 50 * (PlayerPrefs.GetInt("lvlFakeTarget"));
	}
	
	// Update is called once per frame
	void Update () {
        if (target != null)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-transform.position + target.transform.position), speed_turn*Time.deltaTime);
            gameObject.transform.position += gameObject.transform.TransformDirection(0, 0, speed_fly * 100 * Time.deltaTime);
            if (new_target != null)
            {
                if ((target.transform.position - gameObject.transform.position).magnitude <= 170)
                {
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }
	}
    
    GameObject ChackFakeTargetNear()
    {
        
        return null;
    }

    void OnTriggerEnter(Collider cl)
    {
        if (cl.gameObject.tag == "FakeTarget")
        {
            target = cl.gameObject;
            new_target = cl.gameObject;
        }
    }

    void OnDestroy()
    {
        alarm.AlarmFlag--;
    }
}
