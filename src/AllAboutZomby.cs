/*
 * Drives an enemy that wanders between random positions taken from a points object's children
 * using a NavMeshAgent, and shoots at the scene object named "Hero" when a raycast reaches it.
 * Each frame, Update calls Dispatcher, which either raycasts and patrols or, once an attack has
 * begun, waits out animation_pause and then calls Shot. Turn_to_hero turns toward the hero, and
 * within 30 degrees it sets flag_attack_started and starts the attack sound and animation. Shot
 * fires once both timers have expired and clears the flag. The Animator "state" integer is 2 while
 * the agent wants to move, 1 while stopped or turning, and 3 while attacking.
 */
using UnityEngine;

public class AllAboutZomby : MonoBehaviour
{
	public float range;

    public float turn_speed = 4f;

    public GameObject bullet;
    public float bullet_speed;

    public float shot_pause_max;
    public float shot_pause;

    public NavMeshAgent nma;

    public GameObject movement_points;
    /// <summary>
    /// Filled in Start from the children's world positions. NextPoint indexes into it, so the
    /// points object needs at least one child.
    /// </summary>
    Vector3[] all_movement_points;
    public Vector3 next_point;

    GameObject hero;
    RaycastHit r_hit;
    Ray r;

    public GameObject gun;

    public GameObject the_baby;

    public float animation_pause_max;
    float animation_pause;

	// Use this for initialization
	void Start ()
	{
		shot_pause = 0;
		hero = GameObject.Find ("Hero");
		if (hero == null)
		{
			Debug.Log ("ошибка");
		}

        nma = GetComponent<NavMeshAgent>();

        // When set, the scene object named "SpawnPoints" replaces whatever points object was
        // assigned in the inspector.
        if (flag_find_points_by_itself)
        {
            movement_points = GameObject.Find("SpawnPoints");
        }

        // Without a points object, the array stays unfilled and no destination is set here.
        if (movement_points != null)
        {
            all_movement_points = new Vector3[movement_points.transform.childCount];
            for (int i = 0; i < all_movement_points.Length; i++)
            {

                all_movement_points[i] = movement_points.transform.GetChild(i).transform.position;

            }

            NextPoint();
            if (test != null)
            {

                // test is an optional marker prefab, placed at the chosen point so it can be seen.
                Instantiate(test, next_point, new Quaternion());
            }
            nma.destination = next_point;
        }
	}

    public AudioClip myClip_shot;
    public AudioClip myClip_laugh;
    /// <summary>
    /// Counts down every frame. The laugh plays only while moving and then resets, so it plays at
    /// most once every pause_laught_max seconds.
    /// </summary>
    float pause_laught;
    public float pause_laught_max;
	// Update is called once per frame
	void Update ()
	{

        Dispatcher();

		shot_pause -= Time.deltaTime;

        pause_laught -= Time.deltaTime;

        if (nma.desiredVelocity.magnitude != 0)
        {
        
            GetComponent<Animator>().SetInteger("state", 2);


            if (pause_laught < 0)
            {
                audio.PlayOneShot(myClip_laugh);
                pause_laught = pause_laught_max;
            }
        }
        else
        {
            // Skipped during an attack so that state 3, set elsewhere, is not overwritten with 1.
            if (!flag_attack_started)
            {
        
                GetComponent<Animator>().SetInteger("state", 1);
            }
        }

        // Decremented after Dispatcher has run, so Shot sees the value from the previous frame.
        animation_pause -= Time.deltaTime;

	}

    void Dispatcher()
    {

        if (!flag_attack_started)
        {

            //layer mask
            int layer_mask;
            int obstacle_layer;
            int zomby_layer;

            // Shifting gives bit values 4096 and 2048. The OR gives 6144, and inverting it lets
            // the ray hit every layer except 12 and 11.
            obstacle_layer = 1 << 12;
            zomby_layer = 1 << 11;

            layer_mask = obstacle_layer | zomby_layer;
            layer_mask = ~layer_mask;


            r.origin = transform.position;
            r.direction = hero.transform.position - transform.position;
            // Ray normalises the direction, so range alone limits the distance checked.
            bool ray_cast_hit = Physics.Raycast(r, out r_hit, range, layer_mask);
            if (ray_cast_hit)
            {
                // Only a collider tagged "Hero" counts as a sighting. The agent is stopped and its
                // velocity zeroed so it stands still while it turns.
                if (r_hit.collider.tag == "Hero")
                {
                    GetComponent<Animator>().SetInteger("state", 1);
                    nma.Stop();
                    nma.velocity = new Vector3(0, 0, 0);

                    Turn_to_hero();

                }
                else
                {
                    nma.Resume();
                }
            }else{

                // On a miss, the optional marker appears at the ray origin and is destroyed after
                // one frame's worth of time.
                if (test != null)
                {
                    GameObject visible_ray = Instantiate(test, r.origin, new Quaternion()) as GameObject;
                    Destroy(visible_ray, 1 * Time.deltaTime);
                }

                nma.Resume();

            }

            // Within 30 units of the target, a new random point is picked. It may be the same
            // point again.
            if ((transform.position - next_point).magnitude < 30)
            {
                NextPoint();
                nma.destination = next_point;

            }

            // A near-zero desired speed, below 0.1, also triggers a new destination.
            if (nma.desiredVelocity.magnitude < 0.1)
            {
                NextPoint();
                nma.destination = next_point;

                
            }
        }else{
            // During an attack, state 3 is held until animation_pause runs out. Shot is then tried
            // every frame until it fires.
            if (animation_pause > 0)
            {
                GetComponent<Animator>().SetInteger("state", 3);
                return;
            }
            Shot();
        }

    }

    public bool flag_need_bonus_rotate_y;
    public float bonus_rotate_y;

    void Turn_to_hero()
    {


        if (!flag_need_bonus_rotate_y)
        {
            // The hero's position is flattened to this object's height, so the rotation changes
            // yaw only.
            Vector3 main_common_vector1 = new Vector3(hero.transform.position.x, transform.position.y, hero.transform.position.z);

            if (Vector3.Angle(transform.forward, main_common_vector1 - transform.position) > 30 )
            {
                // Turns by at most turn_speed times deltaTime degrees per frame. For example, with
                // turn_speed 4 at 60 fps, that is about 0.067 degrees per frame.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(main_common_vector1 - transform.position), turn_speed * Time.deltaTime);

                GetComponent<Animator>().SetInteger("state", 1);

                Debug.Log("поворачиваюсь");
                return;
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(main_common_vector1 - transform.position);
                Debug.Log("повернулся и стреляю");

                 
        

                // The next frame, Dispatcher takes the attack branch. The bullet is delayed until
                // animation_pause expires.
                flag_attack_started = true;

                audio.PlayOneShot(myClip_shot, 10);
                GetComponent<Animator>().SetInteger("state", 3);
                animation_pause = animation_pause_max;

                return;
            }
        }
        else
        {
            // The target yaw is offset by bonus_rotate_y. For example, a hero at yaw 0 with a
            // bonus of 90 gives a target yaw of 90. The alignment check uses the gun's forward
            // direction rather than the body's.
            Vector3 main_common_vector1 = new Vector3(hero.transform.position.x, transform.position.y, hero.transform.position.z);
            Quaternion rotate1 = Quaternion.LookRotation(main_common_vector1 - transform.position);
        
            Vector3 main_common_points = rotate1.eulerAngles;
            Vector3 bonus_rotation_points = new Vector3( main_common_points.x, main_common_points.y + bonus_rotate_y, main_common_points.z);        

            Quaternion final_rotation_quaternion = Quaternion.Euler(bonus_rotation_points);

            if (Vector3.Angle(gun.transform.forward, main_common_vector1 - transform.position) > 30)
            {
                rotate1 = Quaternion.LookRotation(main_common_vector1 - transform.position);
                main_common_points = rotate1.eulerAngles;
                bonus_rotation_points = new Vector3( main_common_points.x, main_common_points.y + bonus_rotate_y, main_common_points.z);

                final_rotation_quaternion = Quaternion.Euler(bonus_rotation_points);

            

                transform.rotation = Quaternion.RotateTowards(transform.rotation, final_rotation_quaternion, turn_speed * Time.deltaTime);

                GetComponent<Animator>().SetInteger("state", 1);

                return;
            }
            else
            {

                transform.rotation = final_rotation_quaternion;
            
                flag_attack_started = true;

                audio.PlayOneShot(myClip_shot, 10);
                GetComponent<Animator>().SetInteger("state", 3);
                animation_pause = animation_pause_max;

                return;
            }
        }

    }

    void Shot()
    {

        
        // Both timers must be strictly negative, so a value of exactly zero waits one more frame.
        if (shot_pause < 0 && animation_pause < 0)
        {
            GetComponent<Animator>().SetInteger("state", 3);

            // The bullet is aimed from the gun straight at the hero, including any height
            // difference.
            GameObject Bullet = Instantiate(bullet, gun.transform.position, Quaternion.LookRotation(hero.transform.position - gun.transform.position)) as GameObject;
            // Stops the bullet from colliding with the shooter's own collider. The bullet is
            // removed after 20 seconds.
            Physics.IgnoreCollision(Bullet.collider, collider);
            Destroy(Bullet, 20);
            if (Bullet.GetComponent<Rigidbody>() != null)
            {
                // Local +Z is the aim direction, so the bullet flies at bullet_speed toward where
                // the hero was.
                Bullet.GetComponent<Rigidbody>().velocity = Bullet.transform.TransformDirection(new Vector3(0, 0, bullet_speed));
            }

            shot_pause = shot_pause_max;
            // Returns to the raycast and patrol branch, so each further shot needs a fresh
            // sighting and turn.
            flag_attack_started = false;
        }



    }

    void NextPoint()
    {


        // The integer form of Random.Range excludes its upper bound, so the index is always valid
        // when the array is non-empty.
        int index = Random.Range(0, all_movement_points.Length);

        


        next_point = all_movement_points[index];
    }


    public GameObject test;
    void GunRotate()
    {
        Vector3 neobhodimoe_uglovoe_smewenie = transform.forward - gun.transform.forward;

        transform.forward = transform.forward + neobhodimoe_uglovoe_smewenie;

    }

    public bool flag_find_points_by_itself;

	/// <summary>
	/// Set by Turn_to_hero and cleared by Shot. It selects Dispatcher's branch and suppresses
	/// Update's idle state.
	/// </summary>
	bool flag_attack_started;
}
