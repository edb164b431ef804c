/*
 * Chooses which level layout is active and shows the quest goal for a short time. Start hides all
 * five layout roots and reads MApplication.CurrentLevel. Level 1 turns on lvl0 for training, and
 * other levels turn on one of lvl1 to lvl4 and mark odd levels as "main". Update shows the
 * matching quest text until quest_pause seconds have passed and then hides it for good.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvlSwitcher : MonoBehaviour {
	public GameObject lvl1; //0,4,8,12,16,20,...
	public GameObject lvl2; //1,5,9,13,17,21,...
	public GameObject lvl3; //2,6,10,14,18
	public GameObject lvl4; //3,7,11,15,19

	public GameObject lvl0;

	int lvl;
	int lvltype;
	public Text quest_text;
	bool flag_is_main;
	bool flag_quest_text_end = false;
	string quest0 = "Train: Destroy three enemy vessel";
	string quest1 = "Destroy all enemies";
	string quest2 = "Destroy main vessel";
	public float quest_pause = 10;
	// Use this for initialization
	void Start () {
		//get type
		lvl0.SetActive (false);
		lvl1.SetActive (false);
		lvl2.SetActive (false);
		lvl3.SetActive (false);
		lvl4.SetActive (false);
		lvl= MApplication.CurrentLevel;
		// This maps levels onto 1 to 4 in a cycle: level 6 gives 5%4+1 = 2 (lvl2), and level 9
		// gives 1 (lvl1). Level 0 gives -1%4+1 = 0, which reaches default, so no layout is turned
		// on.
		lvltype = (lvl-1)%4 + 1;
		Debug.Log ("lvl " + lvl);
		if (lvl != 1) {
			switch (lvltype) {
			case 1:
				lvl1.active = true;
				break;
			case 2:
				lvl2.active = true;
				break;
			case 3:
				lvl3.active = true;
				break;
			case 4:
				lvl4.active = true;
				break;
			default:
				break;
			}
			// Even levels ask the player to destroy all enemies, and odd levels above 1 ask for
			// the main vessel.
			if ((MApplication.CurrentLevel) % 2==0) {
				Debug.Log("!!!!!"+(MApplication.CurrentLevel) % 2);
				flag_is_main = false;
			}
			else
				flag_is_main = true;

		}
		else {
			lvl0.gameObject.SetActive(true);
			//only for lvl 1 = training
		}
	}

	void Show_quest(){
		if (MApplication.CurrentLevel == 1) {
			quest_text.text = quest0;
			return;
		}
		else
			if (!flag_is_main) {
			quest_text.text = quest1;
				return;
			}
			else
			{
			quest_text.text = quest2;
				return;
			}
	}

	void End_show_quest () {
		quest_text.gameObject.SetActive (false);
		flag_quest_text_end = true;
	}
	
	// Update is called once per frame
	void Update () {
		// The text is rewritten every frame while the timer runs. When the timer ends, the flag
		// stops all further work.
		if (!flag_quest_text_end) {
			if (quest_pause > 0) {
				quest_pause -= Time.deltaTime; 
				Show_quest();
			}
			else
				End_show_quest();
		}
	}
}
