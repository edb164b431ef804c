using UnityEngine;

public class Script_3 : MonoBehaviour{
    public GameObject Spawner;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("Current lvl = " + MApplication.CurrentLevel);
        if (MApplication.CurrentLevel == 1)
        {
            Spawner.gameObject.SetActive(false);
        }
        else
        {
            Spawner.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
