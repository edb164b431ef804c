/*
 * Runs the gun-upgrade shop screen for four stats. Start loads money and the four levels from
 * PlayerPrefs, builds the cost tables and hides the buttons of stats already at their maximum.
 * Each frame Update redraws the costs, money and "level/max" labels, checks the cheat field and
 * scrolls this object up and down by touch drag, easing it back into the 170 to 650 band. The
 * Try_to_up_ methods are button handlers: each one buys the next level if the player can afford it
 * and saves the result at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroUpgradeStats : MonoBehaviour {
	public int upGun_dmg;
	public int upGun_aim_range;
	public int upGun_aim_lerp_speed;
	public int upGun_attack_speed;

	public int max_upGun_dmg;
	public int max_upGun_aim_range;
	public int max_upGun_aim_lerp_speed;
	public int max_upGun_attack_speed;

	public Text Gun_dmg_lvl;
	public Text Gun_aim_range_lvl;
	public Text Gun_aim_lerp_speed_lvl;
	public Text Gun_attack_speed_lvl;
	public Text money_count;
	int money;

	int[] upGun_dmg_cost;
	int[] upGun_aim_range_cost;
	int[] upGun_aim_lerp_speed_cost;
	int[] upGun_attack_speed_cost;

	public Text cost_upGun_dmg;
	public Text cost_upGun_aim_range;
	public Text cost_upGun_aim_lerp_speed;
	public Text cost_upGun_attack_speed;
	public Button button_Gun_dmg_up;
	public Button button_Gun_aim_range_up;
	public Button button_Gun_aim_lerp_speed_up;
	public Button button_Gun_attack_speed_up;
	public InputField cheat_field;
	Vector2 startPos;
	Vector3 startPos_this;
	Vector3 startPos_this_first;


	// Use this for initialization
	void Start () {
		// startPos_this is the base height that a drag is measured from, and it changes whenever a
		// drag ends or the panel eases back into range.
		startPos_this = transform.position;
		startPos_this_first = startPos_this;
		money = PlayerPrefs.GetInt ("Money");
		upGun_dmg = PlayerPrefs.GetInt ("lvlGun_dmg");
		upGun_aim_range = PlayerPrefs.GetInt ("lvlGun_aim_range");
		upGun_aim_lerp_speed = PlayerPrefs.GetInt ("lvlGun_aim_lerp_speed");
		upGun_attack_speed = PlayerPrefs.GetInt ("lvlGun_attack_speed");
		
		// Entry n is the price of reaching level n, so index 0 is never read. Each table has six
		// entries, so each max_ value must stay at 5 or below for level+1 to stay in range.
		upGun_dmg_cost = new int[]{100500,100,300,800,2000,5000};
		upGun_aim_range_cost = new int[]{100500,500,500,500,500,500};
		upGun_aim_lerp_speed_cost = new int[]{100500,100,300,800,2000,5000};
		upGun_attack_speed_cost = new int[]{100500,100,300,800,2000,5000};
		if (upGun_dmg == max_upGun_dmg) {
			button_Gun_dmg_up.gameObject.SetActive(false);		
		}
		if (upGun_aim_range == max_upGun_aim_range) {
			button_Gun_aim_range_up.gameObject.SetActive(false);		
		}
		if (upGun_aim_lerp_speed == max_upGun_aim_lerp_speed) {
			button_Gun_aim_lerp_speed_up.gameObject.SetActive(false);		
		}
		if (upGun_attack_speed == max_upGun_attack_speed) {
			button_Gun_attack_speed_up.gameObject.SetActive(false);		
		}

	}

	void Refresh_costs(){
		// The label shows the price of the next level, at index level+1: damage level 2 shows
		// entry 3, which is 800. At the maximum level the label is left as it was.
		if (upGun_dmg >= max_upGun_dmg) {
		}
		else
			cost_upGun_dmg.text = upGun_dmg_cost [upGun_dmg + 1].ToString ();
		if (upGun_aim_range >= max_upGun_aim_range) {
			
		}
		else
			cost_upGun_aim_range.text = upGun_aim_range_cost [upGun_aim_range + 1].ToString ();
		if (upGun_aim_lerp_speed >= max_upGun_aim_lerp_speed) {
			
		}
		else
			cost_upGun_aim_lerp_speed.text = upGun_aim_lerp_speed_cost [upGun_aim_lerp_speed + 1].ToString ();
		if (upGun_attack_speed >= max_upGun_attack_speed) {
			
		}
		else
			cost_upGun_attack_speed.text = upGun_attack_speed_cost [upGun_attack_speed + 1].ToString ();
		money_count.text = money.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		Refresh_costs ();
		Fill_correctly ();
		If_cheat ();

		
		// Only the first touch is read. Began records where the finger went down, and Moved sets y
		// to the base height plus the finger's vertical travel.
		if(Input.touchCount > 0){
			Touch touch = Input.touches[0];
			
			switch(touch.phase)
			{
			case TouchPhase.Began:
				startPos = touch.position;
				break;
			case TouchPhase.Moved:
				Vector2 deltaPos = touch.position - startPos;
				transform.position = new Vector3(transform.position.x, startPos_this.y+deltaPos.y, transform.position.z); 
				break;
			case TouchPhase.Ended:
				float tempo_y = transform.position.y;
				// A finished drag becomes the new base only when it ends strictly between 170 and
				// 650. Outside that band the no-touch step below pulls the panel back.
				if(tempo_y > 170 && tempo_y<650) 
					startPos_this = transform.position; 
				break;
			}
		}
			// With no finger down, a panel outside the band moves 4*deltaTime of the remaining gap
			// each frame. At 60 fps, y 100 moves to about 104.7 on the first frame, and the base
			// follows it.
			if (Input.touchCount == 0) {
				float tempo_y = transform.position.y;
				if (tempo_y < 170) {
					transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, 170, transform.position.z), 4 * Time.deltaTime);
					startPos_this = transform.position;

				} else if (tempo_y > 650) {
					transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, 650, transform.position.z), 4 * Time.deltaTime);
					startPos_this = transform.position;
				}
				Debug.Log (tempo_y);
			}
	}

	

	void If_cheat(){
		// This code adds 1,000,000 to money in memory only; the amount is saved the next time a
		// purchase writes Money.
		if (cheat_field.text == "greedisgood") {
			money+=1000000;
			cheat_field.text = string.Empty;
		}
		// The text "null" resets money and all four levels to 0, shows every button again and
		// saves the zeros.
		if (cheat_field.text == "null") {
			money=0;
			upGun_dmg=0;
			upGun_aim_range=0;
			upGun_aim_lerp_speed=0;
			upGun_attack_speed=0;
			button_Gun_dmg_up.gameObject.SetActive(true);
			button_Gun_aim_range_up.gameObject.SetActive(true);
			button_Gun_aim_lerp_speed_up.gameObject.SetActive(true);
			button_Gun_attack_speed_up.gameObject.SetActive(true);
			cheat_field.text = string.Empty;
			PlayerPrefs.SetInt ("Money", money);
			PlayerPrefs.SetInt ("lvlGun_dmg", upGun_dmg);
			PlayerPrefs.SetInt ("lvlGun_aim_range", upGun_aim_range);
			PlayerPrefs.SetInt ("lvlGun_aim_lerp_speed", upGun_aim_lerp_speed);
			PlayerPrefs.SetInt ("lvlGun_attack_speed", upGun_attack_speed);
		}
	}

	void Fill_correctly(){
		// Each label reads as current level over maximum, for example "2/5".
		Gun_dmg_lvl.text = upGun_dmg.ToString () + "/" + max_upGun_dmg;
		Gun_aim_range_lvl.text = upGun_aim_range.ToString () + "/" + max_upGun_aim_range;
		Gun_aim_lerp_speed_lvl.text = upGun_aim_lerp_speed.ToString () + "/" + max_upGun_aim_lerp_speed;
		Gun_attack_speed_lvl.text = upGun_attack_speed.ToString () +  "/" + max_upGun_attack_speed;
	}


	public void Try_to_up_Gun_dmg(){
		// The level goes up first and the cost is then read at the new index, which is the same
		// entry that was checked. With level 1 and 500 money, entry 2 (300) is affordable, so the
		// level becomes 2 and 200 money is left. If the player cannot afford it, nothing changes.
		if (upGun_dmg_cost [upGun_dmg+1] <= money) {
			upGun_dmg++;
			money -= upGun_dmg_cost[upGun_dmg];
			PlayerPrefs.SetInt ("Money", money);
			PlayerPrefs.SetInt ("lvlGun_dmg", upGun_dmg);
			if (upGun_dmg == max_upGun_dmg) {
				button_Gun_dmg_up.gameObject.SetActive(false);		
			}
		}
		return;
	}

	public void Try_to_up_Gun_aim_range(){
		// This works the same way as the damage upgrade, but every aim-range level costs 500.
		if (upGun_aim_range_cost [upGun_aim_range+1] <= money) {
			upGun_aim_range++;
			money -= upGun_aim_range_cost[upGun_aim_range];
			PlayerPrefs.SetInt ("Money", money);
			PlayerPrefs.SetInt ("lvlGun_aim_range", upGun_aim_range);
			if (upGun_aim_range == max_upGun_aim_range) {
				button_Gun_aim_range_up.gameObject.SetActive(false);
			}
		}
		return;
	}

	public void Try_to_up_Gun_aim_lerp_speed(){
		// This follows the same buy, save and hide-at-max order as the damage upgrade, using its
		// own table and PlayerPrefs key.
		if (upGun_aim_lerp_speed_cost [upGun_aim_lerp_speed+1] <= money) {
			upGun_aim_lerp_speed++;
			money -= upGun_aim_lerp_speed_cost[upGun_aim_lerp_speed];
			PlayerPrefs.SetInt ("Money", money);
			PlayerPrefs.SetInt ("lvlGun_aim_lerp_speed", upGun_aim_lerp_speed);
			if (upGun_aim_lerp_speed == max_upGun_aim_lerp_speed) {
				button_Gun_aim_lerp_speed_up.gameObject.SetActive(false);	
			}
		}
		return;
	}

	public void Try_to_up_Gun_attack_speed(){
		// This follows the same buy, save and hide-at-max order as the damage upgrade, using its
		// own table and PlayerPrefs key.
		if (upGun_attack_speed_cost [upGun_attack_speed+1] <= money) {
			upGun_attack_speed++;
			money -= upGun_attack_speed_cost[upGun_attack_speed];
			PlayerPrefs.SetInt ("Money", money);
			PlayerPrefs.SetInt ("lvlGun_attack_speed", upGun_attack_speed);
			if (upGun_attack_speed == max_upGun_attack_speed) {
				button_Gun_attack_speed_up.gameObject.SetActive(false);
			}
		}
		return;
	}

	/// <summary>
	/// This code only writes PlayerPrefs (100000 money and every level at 0); the fields on screen
	/// pick these values up the next time Start runs.
	/// </summary>
	public void StartStats(){
		PlayerPrefs.SetInt ("Money", 100000);
		PlayerPrefs.SetInt ("lvlGun_dmg", 0);
		PlayerPrefs.SetInt ("lvlGun_aim_range", 0);
		PlayerPrefs.SetInt ("lvlGun_aim_lerp_speed", 0);
		PlayerPrefs.SetInt ("lvlGun_attack_speed", 0);
	}

}
