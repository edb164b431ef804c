/*
 * Bullet behaviour. On start it works out its damage from the saved gun level. When it physically
 * hits terrain, it spawns the optional explosion prefab and removes itself. When it hits a Hero,
 * it hands itself to that hero's HeroStats. When it enters an Enemy trigger, it deals damage, asks
 * the enemy's BloodGenerator (if there is one) for blood at the bullet's position and heading,
 * then removes itself.
 */
using UnityEngine;
using KGFScriptBot.Movement;
using KGFMath;

public class BadBulletCollisions1 : MonoBehaviour {
   public GameObject hit_ground_soun;
   public GameObject Explos;
   private int your_damage_done;
   
   
   void Start () 
   {
      // Damage grows by 2 per saved gun level, so level 0 gives 5 and level 3 gives 11;
      // PlayerPrefs returns 0 when the key is missing.
      your_damage_done = 5+2*PlayerPrefs.GetInt("lvlGun");
      Debug.Log("я не работаю");
   }
   void Update () 
   {
   }
   
   // При столкновении 

   void OnCollisionEnter(Collision cl) {
      Debug.Log(cl.collider.name);
      if(cl.gameObject.tag == "Terrain") {
         if (Explos != null)
             {
                 Instantiate(Explos, transform.position, transform.rotation);
             }
             Destroy(gameObject);
      }

      if(cl.gameObject.tag == "Hero"){
         cl.gameObject.GetComponent<HeroStats>().OnChildCollisionEnter(gameObject);
      }
   }

   void OnTriggerEnter (Collider cl)
   {
      Debug.Log(cl.name);
      if(cl.gameObject.tag == "Enemy") {
         Debug.Log("Пуля врезалась во врага АЗАЗАЗА");
         cl.gameObject.GetComponent<EnemyStats>().damage(your_damage_done);
         if (cl.gameObject.GetComponent<BloodGenerator>() == null)
         {
            Debug.Log("нет ну это пиздец");
         }
         if (cl.gameObject.GetComponent<BloodGenerator>() != null)
         {
            Debug.Log("ВЫЗЫВАЮ КРОВЬ НАХУЙ!");
            cl.gameObject.GetComponent<BloodGenerator>().GenerateBlood(this.transform.position, this.transform.forward); //Добавил кровь при попадании в противника 
         }
         Destroy(gameObject);
      }

      if(cl.gameObject.tag == "Terrain"){
         Debug.Log("Уничтожение пули");
      }
   }
}
