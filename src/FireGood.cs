/*
 * Player gun. The fire button sets a flag that makes every Update call simple_shot. That method
 * fires at most once per 0.15 s, moves the shooter 8 units left and back on alternate shots, and
 * adds random velocity jitter. The first press also hides a TipPanel if one exists. AIM scans the
 * Enemy-tagged objects found at start and shows the red aim marker while any of them lies within
 * 15 degrees of the hero's forward direction.
 */
using UnityEngine;

public class FireGood : MonoBehaviour
{
    bool clicked;
    private int fireFlag;
    private int right_leftFlag; //Левое левое/ правое правое
    private float pouse;
    public GameObject bullet;
    private GameObject hero;
    public AudioClip myClip;
     public float speed = 450f;
    private GameObject[] foes;
    public GameObject AIM_red;
    private GameObject current_turget_from_aim;
    public GameObject camera;
    private Ray ray;
    
    void Start()
    {
        clicked = false;
        fireFlag = 0;
        hero = GameObject.Find("havoc").gameObject;
        if (hero == null) { Debug.Log("FUCK"); }

        // The enemy list is captured once here, so AIM never sees enemies spawned later, and
        // destroyed ones show up as null and are skipped.
        foes = GameObject.FindGameObjectsWithTag("Enemy");
    }

	void Update () 
	{
        if (fireFlag == 1)
        {
            simple_shot();
        }
		// The cooldown keeps falling while not firing, so the first shot after a pause fires at
		// once.
		pouse-=Time.deltaTime;
	}
    void AIM()
    {
        bool flag = false;
        for (int i = 0; i < foes.Length; i++)
        {
            if (foes[i] != null)
            {
                float angle = Vector3.Angle(hero.transform.forward, foes[i].transform.position - hero.transform.position);
                Debug.DrawRay(hero.transform.position, foes[i].transform.position - hero.transform.position, Color.cyan, 1);
                // The 15 degree cone is measured from the hero's position and forward axis, while
                // the ray is cast from the camera toward the enemy.
                if (angle < 15)
                {
                    ray.direction = foes[i].transform.position - camera.transform.position;
                    ray.origin = camera.transform.position;                    
                    Debug.DrawRay(camera.transform.position, foes[i].transform.position - camera.transform.position, Color.green, 1);
                    RaycastHit[] hit = Physics.RaycastAll(ray, 2000f); 
                    Debug.Log(hit[0].collider.gameObject.name);
                    AIM_red.SetActive(true);
                    flag = true;
                }
            }
        }
        if (!flag)
        {
            AIM_red.SetActive(false);
        }
    }
    public void ButtonFireOn()
    {
        if (clicked==false)
        {
            if (GameObject.Find("TipPanel") != null)
            {
                GameObject.Find("TipPanel").active = false;
                clicked = true;
            }
            else clicked = true;
        }
        fireFlag = 1;
    }

    public void ButtonFireOff()
    {
        fireFlag = 0;     
    }
		
    public void simple_shot()
    {

        
        if (pouse < 0)
        {
            if (right_leftFlag == 0)
            {
                // right_leftFlag flips on every shot, so the object goes to x-8 and then back to
                // x, and shots alternate between two points 8 units apart.
                transform.position = new Vector3(transform.position.x - 8, transform.position.y, transform.position.z);
                right_leftFlag = 1;
            }
            else
            {
                transform.position = new Vector3(transform.position.x + 8, transform.position.y, transform.position.z);
                right_leftFlag = 0;
            }
            pouse = 0.15f;
            Quaternion Rot = transform.rotation;

            GameObject bullet_shot = Instantiate(bullet, transform.position, Rot) as GameObject;
            // Speed is along local z; Spreading then adds whole-number offsets from -10 to 9 on
            // each axis, because integer Random.Range excludes its maximum.
            bullet_shot.GetComponent<Rigidbody>().velocity = Spreading(transform.TransformDirection(new Vector3(0, 0, speed)));
            Destroy(bullet_shot.gameObject, 10);
            if (myClip != null)
            {
                audio.PlayOneShot(myClip, 0.50f);
            }
        }
    }

    public Vector3 Spreading(Vector3 cur_origin)
    {
        Vector3 result;

        float x_ = Random.Range(-10, 10);
        float z_ = Random.Range(-10, 10);
        float y_ = Random.Range (-10, 10);
        result = cur_origin + new Vector3(x_, y_, z_);

        return result;
    }

    public Quaternion SpreadingDirection(Quaternion cur_direction)
    {
        Quaternion result;
        float x_ = Random.Range(-400, 400);
        float z_ = Random.Range(-400, 400);
        float y_ = Random.Range(-400, 400);
        result = new Quaternion(cur_direction.x + x_, cur_direction.y + y_, cur_direction.z + z_, cur_direction.w);
        return result;
    }

}
