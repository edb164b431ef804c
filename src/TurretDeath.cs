/*
 * When destroyed, it asks the Terrain's ExpGenerator, if a Terrain object exists, to spawn its
 * second effect at the turret's position.
 */
using UnityEngine;

public class TurretDeath : MonoBehaviour {
    


	void Start () {
		
	}
	void Update () {
		
	}

    void OnDestroy() 
    {
      if(GameObject.Find("Terrain")!=null) {
        GameObject.Find("Terrain").GetComponent<ExpGenerator>().pos = gameObject.transform.position;
        GameObject.Find("Terrain").GetComponent<ExpGenerator>().flag2= true;
      }
    }
}
