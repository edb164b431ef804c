/*
 * Keeps its object only on odd levels above 2, where it sets flag_is_one_main_target on the
 * WinScript of the object named Center; on every other level it destroys the object.
 */
using UnityEngine;

public class Turn_boss_on : MonoBehaviour {
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		bool flag = false;
		Debug.Log (MApplication.CurrentLevel);
		if (MApplication.CurrentLevel < 2) {
			Debug.Log("УДАЛЕНИЕ ЕБАНОЕ");
			Destroy(this.gameObject);
			Destroy(this);
			flag = true;
		}
		// Level 3 keeps the object and level 4 destroys it; levels up to 2 fall into the else
		// branch.
		if(MApplication.CurrentLevel > 2){
			if(MApplication.CurrentLevel % 2 == 0){
				Destroy(this.gameObject);
				flag = true;
			}
		}
		else{
			flag = true;
			Destroy(this.gameObject);
		}

		if (!flag) {
			Debug.Log("Да, это правда делаю я");
				GameObject.Find("Center").GetComponent<WinScript>().flag_is_one_main_target = true;
		}
	}


	// Update is called once per frame
	void Update () {
	
	}

	void govno()
	{
	}
}
