/*
 * On destruction, switches off the aiming and firing components of two linked gun objects and
 * resets the first gun's pitch.
 */
using UnityEngine;

public class Shoter : MonoBehaviour
{
    public GameObject my_gun;
    public GameObject my_gun2;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnDestroy()
    {
        my_gun.GetComponent<AIM_limited>().enabled = false;
        my_gun2.GetComponent<EnemyShotSituation>().enabled = false;
        my_gun2.GetComponent<EnemyShot>().fireFlag = 0;
        my_gun2.GetComponent<EnemyShot>().enabled = false;
        // Only the x angle is set to 24; y and z keep their current values.
        my_gun.transform.localEulerAngles = new Vector3(24.0f, my_gun.transform.localEulerAngles.y, my_gun.transform.localEulerAngles.z);
    }
}
