using UnityEngine;

public class Start_ : MonoBehaviour {

	public int lvl;

	// Use this for initialization
	void Awake() {
        Debug.Log("ЛОЛ, да мне похуй что я отключен");
		if (lvl > 0)
			MApplication.CurrentLevel = lvl;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
