using UnityEngine;

public class AdsPrefabController : MonoBehaviour 
{
	
	
	/// <summary>
	/// Static, so only the first instance survives scene loads.
	/// </summary>
	static bool created = false;
	
	void Awake(){
		
		if(!created){
			// this is the first instance - make it persist
            DontDestroyOnLoad(this.gameObject);
			created = true;
		} 
		else
		{
			// this must be a duplicate from a scene reload - DESTROY!
			Destroy(this.gameObject) ;
		}
	}

}
