#region "Using Directives"
using UnityEngine;
#endregion

public class BaseStats : MonoBehaviour
{
    #region "Fields"
    /// <summary>
    /// Hit points, as a plain public field with no range check here.
    /// </summary>
    public int HP;
    #endregion

    #region "Event Functions"
    // Use this for initialization
    void Start ()
    {
	
	}
    #endregion

    // Update is called once per frame
    void Update ()
    {
	
	}
}
