/*
 * Damages the parent HeroStats while this trigger touches objects tagged Terrain: 3 HP on entry,
 * then 5 HP every 1.5 seconds of continued contact, refreshing the HP bar each time.
 */
#region
using System;
using UnityEngine;
#endregion

public class ChildCollisionEnter : MonoBehaviour
{
    #region "Fields"
    /// <summary>
    /// One timer serves every Terrain contact and is not reset on entry or exit, so a new contact
    /// can take its first 5 HP sooner than 1.5 seconds.
    /// </summary>
    private float timer = 1.5f;
    #endregion

    #region "Event Functions"
    // Use this for initialization
    void Start ()
    {

    }
    #endregion

    #region Public Methods
    // Update is called once per frame
    void Update ()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag.Equals("Terrain"))
        {
            GetComponentInParent<HeroStats>().HP -= 3;
            GetComponentInParent<HeroStats>().Refresh_hp_bar();
        }
    }

    void OnTriggerStay(Collider col)
    {
        if(col.gameObject.tag.Equals("Terrain"))
        {
            if(timer > 0.0f)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                GetComponentInParent<HeroStats>().HP -= 5;
                GetComponentInParent<HeroStats>().Refresh_hp_bar();
                timer = 1.5f;
            }
        }
    }
    #endregion
}
