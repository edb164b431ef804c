/*
 * Attached as a component, it does nothing: both Start and Update have empty bodies.
 */
using UnityEngine;

// скрипт "Магазина"

public class ShopScript : MonoBehaviour {
	
	void Start() {
	}
	
	void Update () {		
		
	}

}
