/*
 * Sets up a level when the scene starts: it spawns one of three level prefabs chosen from the
 * current level number, places the players, and shows a quest text for quest_pause seconds before
 * hiding it. Start must run before Update shows the quest, because flag_is_main is set there.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lvl_Switcher_pref : MonoBehaviour {
	public GameObject PlayersSystem;
	public GameObject lvl1;
	public GameObject lvl2;
	public GameObject lvl3;
	public GameObject lvl4;
	public GameObject lvl0;
	int lvl;
	int lvltype;
	public Text quest_text;
	public float quest_pause=10.0f;
	bool flag_is_main;
	string quest0="Train: Destroy three enemy vessel";
	string quest1="Destroy all enemies";
	string quest2="Destroy main vessel";
	bool flag_quest_text_end;
	
	void Start () {
		lvl = MApplication.CurrentLevel;
		// Maps levels 1, 2, 3, 4, 5, 6 onto types 1, 2, 3, 1, 2, 3; level 5 gives (4 % 3) + 1 = 2.
		// Level 0 gives (-1 % 3) + 1 = 0, so no case matches and no prefab spawns.
		lvltype = (lvl-1) % 3+1;
		Debug.Log ("lvl "+lvl);
		Debug.Log ("lvltype "+lvltype);
		switch (lvltype) {
		case 1:
			Instantiate(lvl1, new Vector3(0,0,0), new Quaternion());
			break;
		case 2:
			Instantiate(lvl2, new Vector3(0,0,0), new Quaternion());
			break;
		case 3:
			Instantiate(lvl3, new Vector3(0,0,0), new Quaternion());
			break;
		}
		PlayersSystem.GetComponent<MoveOnLvl> ().Stand_place ();
		// Odd levels count as main-vessel levels and even ones as destroy-all levels; level 1 is
		// caught first by the training quest in Show_quest.
		if ((MApplication.CurrentLevel) % 2==0) {
			flag_is_main = false;
		}
		else
			flag_is_main = true;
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

	void End_show_quest(){
		quest_text.gameObject.SetActive (false);
		flag_quest_text_end = true;
	}



	void Update () {
		// quest_pause counts down by frame time. Once it is no longer positive, the text is hidden
		// and the flag stops any further calls.
		if (flag_quest_text_end == false) {
			if (quest_pause > 0) {
				quest_pause -= Time.deltaTime;
				Show_quest ();
			} else {
				End_show_quest ();
			}
		}
	}
}
