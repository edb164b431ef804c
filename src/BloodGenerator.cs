/*
 * Spawns blood effects for a hit. Depending on its flags it places a short-lived particle prefab
 * at the hit point, a floor decal below this object, or both.
 */
using LegacySystem.IO;

#region "Using Directives"
using UnityEngine;
#endregion

public class BloodGenerator : MonoBehaviour
{
    #region "Fields"
    public bool flag_blood_on_hit_point;
    public bool flag_blood_on_floor;

    public GameObject prefab_blood_part;
    public GameObject prefab_blood_floor;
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
    #endregion

    #region Public Methods
    //start = start point
    //dir = direction
    public void GenerateBlood(Vector3 start, Vector3 dir)
    {
        if(flag_blood_on_hit_point)
        {
            // Placed 1 unit from start toward the main camera, facing dir, and destroyed after 0.3
            // seconds.
            GameObject g = Instantiate(prefab_blood_part, start + ((Camera.main.transform.position - start).normalized * 1.0f), Quaternion.LookRotation(dir)) as GameObject;
            Destroy(g, 0.3f);
        }

        if(flag_blood_on_floor)
        {
            Ray ray = new Ray();

            // The downward ray starts at this object's position, not at the hit point.
            ray.origin = transform.position;

            ray.direction = new Vector3(0, -1, 0);

            RaycastHit hit = new RaycastHit();

            if( Physics.Raycast(ray, out hit, Mathf.Infinity) )
            {
                // A decal appears only when the first collider hit is named "Terrain"; nothing
                // here ever removes floor decals.
                if( hit.collider.name == "Terrain" )
                {
                    Instantiate(prefab_blood_floor, hit.point, new Quaternion());
                }
            }
        }
    }
    #endregion
}
