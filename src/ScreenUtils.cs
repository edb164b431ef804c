using UnityEngine;

public class ScreenUtils
{
    /// <summary>
    /// Height of the UI canvas's reference resolution.
    /// </summary>
    public const float ReferenceHeight = 800f;

    /// <summary>
    /// Screen pixels per 160-dpi unit, 1 when the dpi is unknown (0).
    /// </summary>
    public static float DpxRatio()
    {
        if (Screen.dpi == 0)
        {
            return 1f;
        }
        return Screen.dpi / 160f;
    }

    /// <summary>
    /// Screen pixels per UI canvas unit.
    /// </summary>
    public static float ScaleRatio()
    {
        return Screen.height / ReferenceHeight;
    }
}
