using UnityEngine;

public class GameplayUtils
{
    /// <summary>
    /// Lets game time run again after a pause such as SpawnHuman's.
    /// </summary>
    public static void ResumeGame()
    {
        Time.timeScale = 1;
    }
}
