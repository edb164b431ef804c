/*
 * test toggles the SoundManager sound value: a value within 0.01 of 1 becomes 0, and anything else
 * becomes 1.
 */
using UnityEngine;
using System;

public class TestScript : MonoBehaviour {
	public void Start() {
	}
	public void test()
	{
		if (Math.Abs (SoundManager.instance.GetSoundValue () - 1.0f) < 0.01f) {
			SoundManager.instance.SetSoundValue (0.0f);
		} else {
			SoundManager.instance.SetSoundValue (1.0f);
		}
	}

}
