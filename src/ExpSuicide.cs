/*
 * On spawn it plays the optional clip once at a fifth of full volume and destroys its object one
 * second later.
 */
using UnityEngine;

public class ExpSuicide : MonoBehaviour {
   public AudioClip myClip;

   void Start () {
      if(myClip!=null){
         audio.PlayOneShot(myClip, 0.2F);
      }
      Destroy(gameObject, 1);
   }

   void Update () {
   }
}
