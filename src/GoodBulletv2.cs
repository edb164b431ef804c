/*
 * Drives a fired projectile through optional homing toward target, an early terrain check by
 * raycast, and the results of a hit. Start fixes the launch speed, the layer mask and optional
 * values from PlayerPrefs. FixedUpdate steers and probes ahead, and OnCollisionEnter damages an
 * EnemyStats_v2, spawns effects and removes the bullet. The bullet also expires after 10 seconds.
 */
using UnityEngine;

public class GoodBulletv2 : MonoBehaviour {
    public GameObject prefab_hit_sound;
    public GameObject ship_explos;
    public GameObject prefab_terrain_hit;
    public GameObject prefab_water_hit;

    public bool dmg_from_PlayerPrefs;
    public bool flag_auto_aim;
    public bool flag_degrees_from_player_prefs;
    public int your_damage_done;
    int layerMaskFinal;

    public float degrees_movetoward;
    private int fixUpd_beetwin_auto_aim;
    public int fixUpd_beetwin_auto_aim_max = 3;
	public GameObject target;

    public float speed_auto_aim_lerp = 5f;
    float curr_speed;
    Ray r;
    RaycastHit rh;
    
	// Use this for initialization
	void Start () {
        // Launch speed, kept so that each homing step can re-aim the velocity without changing
        // speed.
        curr_speed = this.GetComponent<Rigidbody>().velocity.magnitude;

        int player = 1 << 12;
        int not_for_enemy = 1 << 11;
        int union = player | not_for_enemy;
        // Every layer except 11 and 12.
        layerMaskFinal = ~union;

        if (dmg_from_PlayerPrefs == true)
        {
            // Damage is 2 plus the stored level, so level 3 gives 5; an absent key reads as 0,
            // giving 2.
            your_damage_done = 2 + 1 * PlayerPrefs.GetInt("lvlGun_dmg");
        }
        if (flag_degrees_from_player_prefs == true)
        {
            degrees_movetoward = PlayerPrefs.GetInt("lvlGun_aim_lerp_speed");
        }
        Destroy(gameObject, 10f);
    }
	void FixedUpdate () {


        if (flag_auto_aim == true)
        {
            // Steers once every fixUpd_beetwin_auto_aim_max + 1 fixed steps, which is 4 with the
            // default of 3. With no target the counter waits at the maximum, so steering starts on
            // the first step a target is set.
            if (fixUpd_beetwin_auto_aim < fixUpd_beetwin_auto_aim_max)
            {
                fixUpd_beetwin_auto_aim++;
            }
            else
            {
                if (target != null)
                {
                    // Turns at most degrees_movetoward degrees per steering step, then points the
                    // velocity along the new heading.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), degrees_movetoward);
                    this.GetComponent<Rigidbody>().velocity = transform.forward.normalized * curr_speed;
                    fixUpd_beetwin_auto_aim = 0;
                }
            }
        }

        r.origin = this.transform.position;
        r.direction = this.transform.forward;
        // Looks 30 units ahead, so a bullet can be removed at terrain before touching it; layers
        // 11 and 12 do not block this ray.
        if (Physics.Raycast(r, out rh, 30f, layerMaskFinal) == true)
        {
            if (rh.collider.name == "Terrain")
            {
                if (prefab_terrain_hit != null)
                {
                    GameObject A = Instantiate(prefab_terrain_hit, rh.point, new Quaternion(0, 0, 0, 0)) as GameObject;
                    Destroy(A, 2f);
                }
                Destroy(this.gameObject);
            }
        }
	}
	void OnCollisionEnter(Collision cl) {
        Debug.Log(cl.collider.name);

        if (cl.gameObject.tag == "Enemy")
        {
            GameObject A = Instantiate(prefab_hit_sound, this.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
            Destroy(A, 2f);
            if (cl.gameObject != null && cl.gameObject.GetComponent<EnemyStats_v2>() != null)
            {
                // Damage may destroy the enemy, but Destroy is deferred past this update, so the
                // enemy_type read below still works.
                cl.gameObject.GetComponent<EnemyStats_v2>().Damage(your_damage_done);
                if (cl.gameObject.GetComponent<EnemyStats_v2>().enemy_type == "Ship")
                {
                    GameObject D = Instantiate(ship_explos, this.transform.position 
                        , Quaternion.LookRotation(-this.transform.forward)) as GameObject;
                    Destroy(D, 2f);
                }
            }

            BloodGenerator t = null;
            if (cl.gameObject != null)
            {
                  t = cl.gameObject.GetComponent<BloodGenerator>();
            }
            if (t != null)
            {
                t.GenerateBlood(transform.position, transform.forward);
            }



            // Destroy is deferred, so the tag checks below still run after this.
            Destroy(this.gameObject);
        }
        if (cl.gameObject.tag == "Terrain")
        {
            if (cl.gameObject.name == "Water_back")
            {
                if (prefab_water_hit != null)
                {
                    GameObject A = Instantiate(prefab_water_hit, this.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
                    Destroy(A, 2f);
                }
            }
            else
            {
                if (prefab_terrain_hit != null)
                {
                    GameObject A = Instantiate(prefab_terrain_hit, this.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
                    Destroy(A, 2f);
                }
            }
            Destroy(this.gameObject);
            Debug.Log("Уничтожение пули");
        }
        // Any collision removes the bullet, whatever the tag.
        Destroy(this.gameObject);
    }
}
