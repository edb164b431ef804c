using UnityEngine;

public class Follow_the_white_rabbit : MonoBehaviour
{

    public GameObject target; //Цель
    public float speed_lerp = 3f;
    public GameObject test_sphere;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - this.transform.position),
             speed_lerp * Time.deltaTime);
    }
}
