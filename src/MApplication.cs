/*
 * Holds app-wide static state: the current level, which starts at 1, and the menu state. The
 * static constructor runs once, before the class is first used, and also keeps the screen from
 * sleeping.
 */
using UnityEngine;

using LegacySystem.IO;
 
public class MApplication
{
    private MApplication()
    {
        
    }

    #region "Static Constructor"

    static MApplication()
    {
        CurrentLevel = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.Log("MApplication initialization performed.");
    }

    #endregion


    #region "Singleton Constructor"
    public static MApplication instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new MApplication();
            }

            return _instance;
        }
    }
    private static MApplication _instance;
    #endregion

    /// <summary>
    /// Static, so callers read it without going through instance.
    /// </summary>
    public static int CurrentLevel
    {
        get;
        set;
    }

    public static Constants.MenuState MenuState
    {
        get;
        set;
    }
}
