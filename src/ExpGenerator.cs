/*
 * Spawns one of three effect prefabs at pos for each raised flag: other scripts set pos and a
 * flag, and the next Update instantiates the matching prefab and clears the flag, so several
 * requests in one frame share one position.
 */
using UnityEngine;

public class ExpGenerator : MonoBehaviour {
	public bool flag;
	public bool flag2;
    public bool flag3;

	public Vector3 pos;

	public GameObject exp;
	public GameObject exp2;
	public GameObject exp3;
    
	void Start () {
		flag = false;
		flag2 = false;
        flag3 = false;
	}

	void Update () {
		
		if(flag == true) {
			Instantiate(exp, pos, new Quaternion(0,0,0,0));
			flag = false;
		}
		
		if(flag2 == true) {
			Instantiate(exp2, pos, new Quaternion(0,0,0,0));
			flag2 = false;
		}

        if (flag3 == true)
        {
            Instantiate(exp3, pos, new Quaternion(0, 0, 0, 0));
            flag3 = false;
        }
	}
}
