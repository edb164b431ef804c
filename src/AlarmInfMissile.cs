using UnityEngine;

/// <summary>
/// Counts the infrared missiles in flight and shows the alarm while there is any.
/// </summary>
public class AlarmInfMissile : MonoBehaviour
{
    public int AlarmFlag;
    public GameObject Alarm;

    void Update()
    {
        Alarm.SetActive(AlarmFlag > 0);
    }
}
