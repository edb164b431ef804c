using UnityEngine;
using KGFMath;
using KGFScriptBot.Movement;

public class СatchTriggerEnter : MonoBehaviour
{
    void Start()
    {
        
    }
    
	void Update () {
		
	}
	
}
