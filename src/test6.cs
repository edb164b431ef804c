/*
 * Logs lvl 0 to 10 with lvltype ((lvl-2)%4)+1. Lvl 0 gives -1, lvl 1 gives 0, and lvl 2 to 10
 * cycle through 1 to 4.
 */
using UnityEngine;

//уЛ
public class test6 : MonoBehaviour 
{
	//FS@gQ
	private int lvl;
	private int lvltype;

	void Start ()
	{
		for (int i = 0; i < 11; i++)
		{
			lvl = i;
			lvltype = ((lvl - 2) % 4) + 1;
			
			Debug.Log("lvl " + lvl);
			if (lvl == 1) lvltype = 0;
			Debug.Log("lvltype " + lvltype);
		}
	}

	void Update () 
	{
	}
}
