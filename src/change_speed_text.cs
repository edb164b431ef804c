/*
 * Each frame, shows discret_txt when flag_continual_speed_change is set on the front_back_move
 * component of go_with_targeted_script, and continual_txt otherwise, so exactly one of the two
 * texts is active.
 */
using UnityEngine;

public class change_speed_text : MonoBehaviour {
    public GameObject discret_txt;
    public GameObject continual_txt;
    public GameObject go_with_targeted_script;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (go_with_targeted_script.GetComponent<front_back_move>().flag_continual_speed_change == true)
        {
            discret_txt.gameObject.SetActive(true);
            continual_txt.gameObject.SetActive(false);
        }
        else
        {
            discret_txt.gameObject.SetActive(false);
            continual_txt.gameObject.SetActive(true);
        }
    }

}
