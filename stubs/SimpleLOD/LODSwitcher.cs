// Stand-in for SimpleLOD's LODSwitcher: the level of detail picked by the main camera's distance.
using UnityEngine;

public class LODSwitcher : MonoBehaviour
{
    /// <summary>Distances beyond which each next level is used.</summary>
    public float[] lodDistances = { 50, 100, 200 };

    public int GetLODLevel()
    {
        float distance = Vector3.Distance(Camera.main.transform.position, transform.position);
        int level = 0;
        while (level < lodDistances.Length && distance > lodDistances[level])
            level++;
        return level;
    }
}
