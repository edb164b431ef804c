/*
 * Switches on one of four ship models according to the current level and deactivates the other
 * three.
 */
using UnityEngine;

// скрипт, отвечающий за создание корабля. Включает нужную модель на сцене в зависимости от уровня.

public class SpawnShip : MonoBehaviour {
	public GameObject ship_lvl1;
	public GameObject ship_lvl2;
	public GameObject ship_lvl3;
	public GameObject ship_lvl4;
	private int ship_lvl;
	
	void Start () {
		// Every four levels share a ship, so levels 1–4 give 1 and 5–8 give 2; level 6 gives
		// (5/4)+1 = 2. Values outside 1–4 match no case and leave all models as they were.
		ship_lvl=((MApplication.CurrentLevel-1)/4)+1;
		Debug.Log(ship_lvl);
		switch(ship_lvl){
		case 1: ship_lvl1.active=true; ship_lvl2.active=false; ship_lvl3.active=false; ship_lvl4.active=false; break;
		case 2: ship_lvl1.active=false; ship_lvl2.active=true; ship_lvl3.active=false; ship_lvl4.active=false; break;
		case 3: ship_lvl1.active=false; ship_lvl2.active=false; ship_lvl3.active=true; ship_lvl4.active=false; break;
		case 4: ship_lvl1.active=false; ship_lvl2.active=false; ship_lvl3.active=false; ship_lvl4.active=true; break;
		}
	}
	
	void Update () {
	}
}
