/*
 * Lowers the object by 100 units at start and again every frame.
 */
using UnityEngine;

public class test5 : MonoBehaviour 
{
	void Start () 
	{
		transform.position -= new Vector3 (0, 100, 0);
	}
	

	void Update () 
	{
		transform.position -= new Vector3 (0, 100, 0);
	}
}
