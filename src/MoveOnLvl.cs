/*
 * Moves this object to the position and rotation of the scene object named place_name 0.2 s after
 * Start; if none is found it only logs a message.
 */
using UnityEngine;

public class MoveOnLvl : MonoBehaviour {
    public string place_name;
    GameObject place_;
	void Start () {
        Invoke("Stand_place", 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Stand_place()
    {
        place_ = GameObject.Find(place_name);
        if (place_ != null)
        {
            transform.position = place_.transform.position;
            transform.rotation = place_.transform.rotation;
        }
        else { Debug.Log("место не найдено"); }
    }
}
