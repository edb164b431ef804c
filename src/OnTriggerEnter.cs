/*
 * Declares CatchTriggerEnter, a component whose Start and Update do nothing.
 */
using UnityEngine;
using KGFMath;
using KGFScriptBot.Movement;

public class CatchTriggerEnter : MonoBehaviour
{
    void Start()
    {
        
    }
    
	void Update () {
		
	}
	
}
