/*
 * Enemy missile lifetime: it dies on any collision except with the Hero, which receives it through
 * HeroStats instead, and on a GoodBullet trigger unless it is tagged SmartMissile. On destroy it
 * reports its position to the Terrain's ExpGenerator, raising flag3 for objects named SmartMissle
 * or its clone and flag for all others.
 */
using UnityEngine;
using KGFScriptBot.Movement;
public class MissileSuicide : MonoBehaviour {
   public AudioClip myClip;
   private bool flag;

   void Start () {
      flag = false;
      if(myClip!=null){
         
      }
   }

   void Update () {
      
   }
	
	public void OnTriggerEnter(Collider cl)
	{
		if(gameObject.tag != "SmartMissile" && cl.tag == "GoodBullet"){
			Destroy(gameObject);
		}
	}
	
   void OnCollisionEnter(Collision cl) {
      if(cl.gameObject.tag == "Hero"){
         cl.gameObject.GetComponent<HeroStats>().OnChildCollisionEnter(gameObject);
      }
      else{
         Destroy(gameObject);
      }

   }

   void OnDestroy() 
   {
      if(GameObject.Find("Terrain")!=null){
         if (gameObject.name == "SmartMissle" || gameObject.name == "SmartMissle(Clone)") 
         {
            // pos is written before the flag so that the next ExpGenerator Update spawns the
            // effect at this position.
            GameObject.Find("Terrain").GetComponent<ExpGenerator>().pos = gameObject.transform.position;
            GameObject.Find("Terrain").GetComponent<ExpGenerator>().flag3= true;
         }
         else 
         {
            GameObject.Find("Terrain").GetComponent<ExpGenerator>().pos = gameObject.transform.position;
            GameObject.Find("Terrain").GetComponent<ExpGenerator>().flag = true;
         }
      }
   }
}
