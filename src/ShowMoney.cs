using UnityEngine;
using UnityEngine.UI;

public class ShowMoney : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Read once at Start; shows 0 if "Money" was never saved.
        gameObject.GetComponent<Text>().text = "$ " + PlayerPrefs.GetInt("Money").ToString();
    }


    // Update is called once per frame
    void Update()
    {
    }
}
