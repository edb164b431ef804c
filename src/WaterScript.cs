using UnityEngine;

public class WaterScript : MonoBehaviour {
	void Start () {
		// Hides the water on levels 1, 6, 11 and so on.
		if (MApplication.CurrentLevel%5 == 1)
		{
			gameObject.active = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
