/*
 * Scales an AudioSource's volume by multiplier and keeps it in step with SoundManager, using the
 * in-game channel when IsInGameSound is set and the general sound channel otherwise. Awake sets
 * the base volume and subscribes, and Start applies the multiplier once. Callbacks update
 * cur_volume, which Update writes to the source every frame.
 */
using UnityEngine;

public class BaseSoundController : MonoBehaviour 
{  
  public bool IsInGameSound;
  public float cur_volume;

  public float multiplier = 1.0f;
	
	void Awake()
	{
		AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource != null)
        {

            audioSource.volume = SoundManager.instance.GetSoundValue();
            SoundManager.ValueChanged callback = delegate(float value)
            {

                if (audioSource != null)
                {
                    cur_volume = value * multiplier;
                }

            };
            if (IsInGameSound)
            {
                SoundManager.instance.GameSoundChanged += callback;
            }
            else
            {
                SoundManager.instance.SoundChanged += callback;
            }
        }
	}

  void Start()
  {
    AudioSource a = GetComponent<AudioSource>();
    // For example, a sound value of 0.8 with multiplier 0.5 gives 0.4.
    a.volume *= multiplier;
    cur_volume = a.volume;
  }

  void Update()
  {
    GetComponent<AudioSource>().volume = cur_volume;
  }
}
