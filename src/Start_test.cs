/*
 * Start disables both cursor components on to_turn_on. FakeStart re-enables only CursorMove, calls
 * its Start directly and destroys button, while ReStart reloads the loaded scene.
 */
using UnityEngine;

public class Start_test : MonoBehaviour {

    public GameObject to_turn_on;
    public GameObject button;

	// Use this for initialization
	void Start () {

        to_turn_on.GetComponent<CursorMove>().enabled = false;
        to_turn_on.GetComponent<CursorMove_2>().enabled = false;
	}

    // Update is called once per frame
    void Update() {

    }
    public void FakeStart()
    {
        to_turn_on.GetComponent<CursorMove>().enabled = true;
        to_turn_on.GetComponent<CursorMove>().Start();
        Destroy(button);
    }
    public void ReStart()
    {
            Application.LoadLevel(Application.loadedLevel);
    }
}
