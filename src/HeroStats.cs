/*
 * Tracks the hero's health and ammo and keeps the hero above water and terrain. Each frame Update
 * hides the damage overlay once its timer runs out, counts time since the last hit, regenerates
 * health, redraws the health slider and lifts the hero if it has sunk. Damage, called from
 * outside, takes away HP, resets the hit timer and shows the overlay; once HP reaches zero, Death
 * turns the hero off, spawns selfExplose and reports a loss through UIGame.Complete(false, 1).
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroStats : MonoBehaviour {
	public GameObject hpValue;
	public GameObject selfExplose;
	public GameObject ui;
	public int bullets = 100;
	float pause;
	//Stats
	public int max_HP;
	public int HP = 100;
	public int reg_HP;
	float pouse_reg;
	GameObject water;
	public float last_damage_time;

	public bool flag_is_debug;
	
	// Use this for initialization
	void Start () {
		water=GameObject.Find("Water");
		max_HP = 100;
		// With flag_is_debug on, the hero starts with 2000 HP instead of 100.
		if (flag_is_debug) {
			max_HP=2000;
		}
		HP = max_HP;
		// When the saved lvlReg value is nonzero, reg_HP keeps its Inspector value; otherwise
		// regeneration is switched off.
		if (PlayerPrefs.GetInt ("lvlReg") != 0) {
		}
		else
			reg_HP = 0;
	}

	Ray ray; //Луч для NO_FUCKING_TERRAIN
	float end_timer = -1.0f;
	// Update is called once per frame
	public GameObject dmg_UI;
	float dmg_UI_pause;
	public float dmg_UI_pause_max = 0.2f;
	void Update () {
		dmg_UI_pause -= Time.deltaTime;
		if (dmg_UI_pause < 0) {
			dmg_UI.gameObject.SetActive (false);
		}
		last_damage_time+=Time.deltaTime;
		
		Regen ();
		
		end_timer -= Time.deltaTime;
		Refresh_hp_bar ();
		NO_FUCKING_WATER ();
		NO_FUCKING_TERRAIN ();
	}

	void Regen(){
		// Healing starts only after 2 seconds without a hit and adds reg_HP/4 (integer division)
		// once per second: reg_HP 10 gives +2 per second, and any reg_HP below 4 gives nothing.
		if (last_damage_time > 2 && HP<max_HP) {
			if(pouse_reg>0)
			{
				pouse_reg -= Time.deltaTime;
			}
			else{
				HP+=reg_HP/4;
				if (HP > max_HP) HP = max_HP;
				pouse_reg=1;
			}
		}
	}

	public void OnChildCollisionEnter(GameObject cl)
	{

	}

	public void Damage(int dmg){
		HP -= dmg;
		last_damage_time = 0;
		Refresh_hp_bar ();
		check_death ();
		Dmg_UI_animation ();
	}

	public void Dmg_UI_animation(){
		dmg_UI.gameObject.SetActive (true);
		dmg_UI_pause = dmg_UI_pause_max;
	}

	public void check_death(){
		if (HP <= 0) {
			Death ();
		}
	}
	
	public void Refresh_hp_bar(){
		// The fill is HP over max_HP, so 45 of 100 gives 0.45.
		float val = float.Parse (HP.ToString ()) / max_HP;
		hpValue.GetComponent<Slider> ().value = val;
	}
	
	public void Death(){
		gameObject.SetActive (false);
		if (selfExplose != null) {
			Debug.Log("Взрыв");
			Instantiate (selfExplose, transform.position, new Quaternion());
		}
		Debug.Log ("СМЕЕЕЕЕЕЕЕЕЕЕЕЕЕЕРТЬ111111");
		ui.GetComponent<UIGame> ().Complete (false, 1);
		end_timer = 10;
	}

	void NO_FUCKING_WATER(){
		// When the water surface rises above the hero, the hero is placed 25 units above the
		// water.
		if (water != null && water.activeInHierarchy && water.transform.position.y > transform.position.y) {
			transform.position = new Vector3 (transform.position.x, water.transform.position.y+25, transform.position.z);
		}
	}

	void NO_FUCKING_TERRAIN(){
		// The ray starts at y 100000 and runs 100000 units down, so it only finds terrain between
		// y 0 and y 100000.
		ray.direction = new Vector3(0f,-100000f,0f);
		ray.origin = new Vector3 (transform.position.x, 100000f, transform.position.z);
		RaycastHit[] r_hit = Physics.RaycastAll (ray, 100000);
		for (int i=0; i<r_hit.Length; i++) {
			// The loop stops at the first Terrain-tagged hit in the returned array and lifts the
			// hero to 25 units above it only when that hit is higher than the hero.
			if(r_hit[i].collider.tag=="Terrain"){
				if(r_hit[i].point.y>gameObject.transform.position.y){
					transform.position = new Vector3 (transform.position.x, r_hit[i].point.y+25, transform.position.z);
				}
				break;
			}
		}
	}
}
