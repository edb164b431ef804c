/*
 * Returns the object to its start position once it is more than 10 units behind the main camera
 * along z.
 */
using UnityEngine;



public class SimpleLODTredMill : MonoBehaviour
{
    Vector3 startPosition;



    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        if (transform.position.z < Camera.main.transform.position.z - 10.0f)
        {
            transform.position = startPosition;
        }
    }
}
