using UnityEngine;

/// <summary>
/// Keeps an enemy gun turned toward the object named "Hero".
/// </summary>
public class AIM_limited : MonoBehaviour
{
    GameObject hero;

    void Start()
    {
        hero = GameObject.Find("Hero");
    }

    void Update()
    {
        if (hero != null)
        {
            transform.LookAt(hero.transform);
        }
    }
}
