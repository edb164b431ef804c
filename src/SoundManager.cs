using UnityEngine;

/// <summary>
/// Keeps the sound and music volumes in BaseProfile and tells listeners when they change.
/// </summary>
public class SoundManager
{
    private SoundManager()
    {
    }

    /// <summary>
    /// Created on first access.
    /// </summary>
    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundManager();
            }

            return _instance;
        }
    }
    private static SoundManager _instance;

    public delegate void ValueChanged(float value);

    public event ValueChanged SoundChanged;
    public event ValueChanged GameSoundChanged;
    public event ValueChanged MusicChanged;

    public float GetSoundValue()
    {
        return BaseProfile.SoundVolume;
    }

    public float GetMusicValue()
    {
        return BaseProfile.MusicVolume;
    }

    /// <summary>
    /// The sound volume drives both the general and the in-game sound channels.
    /// </summary>
    public void SetSoundValue(float value)
    {
        BaseProfile.SoundVolume = value;
        if (SoundChanged != null)
        {
            SoundChanged(value);
        }
        if (GameSoundChanged != null)
        {
            GameSoundChanged(value);
        }
    }

    public void SetMusicValue(float value)
    {
        BaseProfile.MusicVolume = value;
        if (MusicChanged != null)
        {
            MusicChanged(value);
        }
    }
}
