/*
 * Keeps one music source alive across scene loads, with its volume following SoundManager's music
 * setting; later copies destroy themselves.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BackgroundMusic : MonoBehaviour
{
    private static BackgroundMusic instance = null;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this);

            if (audio != null)
            {
                audio.volume = SoundManager.instance.GetMusicValue();
            }
                
            // The subscription is never removed here, and the null check covers the source being
            // gone.
            SoundManager.instance.MusicChanged += delegate(float value)
            {
                if (audio != null)
                {
                    audio.volume = value;
                }
            };
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

}
