/*
 * Tracks an enemy's hit points and handles what a hit and a death set off. Damage lowers cur_hp
 * and refreshes the optional health bar. It may also turn on aggression in a MoveTestScript, pass
 * a zero-damage hit up to a parent transport, and drop a blood sprite on the terrain below. Die is
 * reached from Damage at zero hit points or from Update while flag_dead is set; it plays the death
 * sound, spawns death models and may destroy the object. current_time is the clock that hit times
 * are stored against.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyStats_v2 : MonoBehaviour {
    
    float current_time = 0;

    public int speed; //for move


    public int max_hp;
    public int cur_hp;

    public int dmg;
    public int dmg_delay;
    public GameObject weapon;

    public bool is_nav_mesh;

    public bool flag_is_ragdoll;
    public bool flag_is_animation_dead;
    public bool flag_is_script_dead;

    public bool flag_dead;
    public bool flag_need_to_destroy;


    public bool flag_is_hp_bar;


    public bool flag_is_model_after_death;
    public bool flag_agro_after_dmg;


    public bool flag_is_parent_transport;
    public bool flag_generate_blood;
    public bool flag_multiplier_hp;

    public GameObject parent_transport;
    float last_take_damage_time;
    public float duration_agro;
    bool flag_agro_curr;

    public GameObject model_after_death;
    
    public float time_to_destoy_model_after_death;


    public GameObject hp_bar_perf;
    public float hp_bar_size_scale;
    GameObject hp_bar;
    Image hp_value;
    public float indent;
    public GameObject die_sound;

    public string enemy_type;

    public GameObject prefab_blood_sprite;

    public bool flag_already_model_after_death;

    public int const_hp_for_multiplie;
    bool already_die;

	// Use this for initialization
	void Start () {
        current_time = 0;
        if (flag_multiplier_hp == true)
        {
        }
        cur_hp = max_hp;

        // The bar is spawned indent units above the object and parented so it follows; its fill
        // Image must be a child named Hp_value.
        if(flag_is_hp_bar == true)
        {
            GameObject A = Instantiate(hp_bar_perf, new Vector3 (this.transform.position.x, this.transform.position.y+indent, this.transform.position.z), new Quaternion(0,0,0,0)) as GameObject;
            A.transform.parent = this.transform;
            A.transform.localScale = A.transform.localScale * hp_bar_size_scale;

            hp_bar = A;
            hp_value = hp_bar.transform.FindChild("Hp_value").GetComponent<Image>();
            Update_hpbar();
        }
	}
	
	// Update is called once per frame
	void Update () {
        current_time += Time.deltaTime;
        if (flag_is_hp_bar == true)
        {
            // Turns the bar toward the main camera every frame.
            hp_bar.transform.LookAt(Camera.mainCamera.transform.position);
        }

        if (flag_dead == true)
        {
            Die();
        }
        if(flag_agro_after_dmg == true)
        {
        }

	}
    void Update_hpbar()
    {
        // Equals cur_hp / max_hp: with max 10 and cur 4, 1 - 6/10 = 0.4. A max_hp of 0 yields a
        // non-finite fill.
        hp_value.fillAmount = 1 - ((max_hp - cur_hp) / (float)max_hp);
    }
    /// <summary>
    /// A negative dmg adds hit points.
    /// </summary>
    public void Damage(int dmg)
    {
        last_take_damage_time = current_time;
        cur_hp = cur_hp - dmg;
        if(flag_is_hp_bar)
        {
            Update_hpbar();
        }
        // Runs on every hit at or below zero; the guard in Die keeps the effects to one.
        if(cur_hp <= 0)
        {
            Die();
        }
        if(flag_agro_after_dmg == true)
        {
            if (this.gameObject.GetComponent<MoveTestScript>() != null)
            {
                flag_agro_curr = true;
                this.gameObject.GetComponent<MoveTestScript>().flag_agro = true;
                Debug.Log("я агрюсь, сучки");
            }
        }

        if (flag_is_parent_transport == true)
        {
            if (parent_transport != null && parent_transport.GetComponent<EnemyStats_v2>() != null)
            {
                // Zero damage leaves the parent's hit points unchanged but still runs all of its
                // hit handling: the time stamp, bar refresh, aggression, blood, its own parent,
                // and Die if its hit points are already at or below zero.
                parent_transport.GetComponent<EnemyStats_v2>().Damage(0);
            }
        }
        if (flag_generate_blood == true)
        {
            Debug.Log("буду генерить кровь");
            if (prefab_blood_sprite != null)
            {
                RaycastHit hit;
                Ray ray = new Ray();
                ray.origin = this.transform.position;
                ray.direction = new Vector3(0,-1,0);

                // Casts straight down with no length limit; blood appears only when the first
                // collider hit is named Terrain.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    if (hit.collider.name == "Terrain")
                    {
                        Instantiate(prefab_blood_sprite, hit.point, new Quaternion(0, 0, 0, 0));
                    }
                } 
            }
        }
    }
    void Die()
    {
        // Once only, though Update calls it every frame while flag_dead is set and a body that
        // stays can still be hit.
        if (already_die)
            return;
        already_die = true;
        if(die_sound != null)
        {
            Instantiate(die_sound, this.transform.position, new Quaternion());
        }
        if (flag_is_ragdoll)
        {
            // This copy gets no timed Destroy, unlike the one spawned below.
            Instantiate(model_after_death, this.transform.position, this.transform.rotation);
        }
        if (flag_is_animation_dead)
        {
        }
        if (flag_is_script_dead)
        {
                }

        if (flag_is_model_after_death == true)
        {
            Debug.Log("Ну епта бля1");
                    // flag_already_model_after_death is public, so a value set before death stops
                    // this spawn.
                    if (model_after_death != null && flag_already_model_after_death == false)
                    {
                        Debug.Log("Ну епта бля2");
                        GameObject parts_after_death = Instantiate(model_after_death, this.transform.position, this.transform.rotation) as GameObject;
                        Destroy(parts_after_death, time_to_destoy_model_after_death);
                        flag_already_model_after_death = true;
                    }
                
            }
        // Without this flag the object remains in the scene after death.
        if(flag_need_to_destroy == true)
            Destroy(this.gameObject);
    }
}
