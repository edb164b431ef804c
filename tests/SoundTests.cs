/*
 * Checks the volume chain. BaseProfile holds the saved volumes, LocalSoundManager changes them,
 * and BaseSoundController and BackgroundMusic sources follow with their own multipliers. Sound
 * builds an AudioSource whose controller scales the profile volume by its multiplier. A level load
 * is expected to keep a single music source and drop the settings object.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SoundTests : World
{
    public SoundTests()
    {
        // The private static singletons are cleared by reflection, so an instance left over from
        // an earlier test cannot be picked up here.
        typeof(SoundManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(BackgroundMusic).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static BaseSoundController Sound(string name, float multiplier, bool inGame)
    {
        var controller = Make<AudioSource>(name).gameObject.AddComponent<BaseSoundController>();
        controller.multiplier = multiplier;
        controller.IsInGameSound = inGame;
        return controller;
    }

    [Fact]
    public void SlidersSetTheVolumesThatSourcesFollowAndProfileKeeps()
    {
        BaseProfile.SoundVolume = 0.8f;
        var sfx = Sound("Sfx", 0.5f, false).audio;
        var game = Sound("Engine", 1, true).audio;
        var settings = Make<LocalSoundManager>("Settings");
        Host.Frame();
        // 0.8 × 0.5 = 0.4 for sfx. The in-game source has multiplier 1, so it gets 0.8.
        Assert.Equal(0.4f, sfx.volume, 3);
        Assert.Equal(0.8f, game.volume, 3);

        settings.SetSoundVolume(0.6f);
        Host.Frame();
        Assert.Equal(0.3f, sfx.volume, 3);
        Assert.Equal(0.6f, game.volume, 3);

        // The prefs are reloaded from the file, and the new volume has to be there.
        Host.PrefsFile = prefsFile;
        Assert.Equal(0.6f, BaseProfile.SoundVolume, 3);
        Assert.Contains("SoundVolume", File.ReadAllText(prefsFile));
    }

    [Fact]
    public void OneMusicSourceIsKeptAndFollowsTheMusicVolume()
    {
        BaseProfile.MusicVolume = 0.8f;
        var music = Make<BackgroundMusic>("Music").audio;
        // MusicValue halves the volume only after a short delay: after the first frame it is still
        // 0.8, and 0.1 s later it is 0.4.
        music.gameObject.AddComponent<MusicValue>().multiply = 0.5f;
        // This second BackgroundMusic is expected to be destroyed.
        var copy = Make<BackgroundMusic>("Music").gameObject;
        var settings = Make<LocalSoundManager>("Settings");
        Host.Frame();
        Assert.True(music && !copy);
        Assert.Equal(0.8f, music.volume, 3);
        Host.Seconds(0.1f);
        Assert.Equal(0.4f, music.volume, 3);

        settings.SetMusicVolume(0.3f);
        // The new volume takes effect at once, with no frame stepped, and reads 0.3.
        Assert.Equal(0.3f, music.volume, 3);

        // After the load, the music survives, the settings object is gone, and a new
        // BackgroundMusic in the next scene is dropped.
        Application.LoadLevel(1);
        Host.Frame();
        var next = Make<BackgroundMusic>("Music");
        Host.Frame();
        Assert.True(music && !settings && !next);
        SoundManager.instance.SetMusicValue(0.7f);
        Assert.Equal(0.7f, music.volume, 3);
    }

    [Fact]
    public void ToggleSwitchesSoundAndProfileReadsValuesBackWithTheirTypes()
    {
        // With nothing saved, both volumes default to 1 and grade defaults to 0.
        Assert.Equal((1f, 1f, 0), (BaseProfile.SoundVolume, BaseProfile.MusicVolume, BaseProfile.Grade));
        var sfx = Sound("Sfx", 1, true).audio;
        var toggle = Make<TestScript>("SoundButton");
        Host.Frame();
        toggle.test();
        Host.Frame();
        Assert.Equal((0f, 0f), (BaseProfile.SoundVolume, sfx.volume));
        toggle.test();
        Assert.Equal(1f, BaseProfile.SoundVolume);
        BaseProfile.SoundVolume = 0.5f;
        // A volume of 0.5 toggles to 1, not to 0.
        toggle.test();
        Assert.Equal(1f, BaseProfile.SoundVolume);

        BaseProfile.MusicVolume = 0.7f;
        BaseProfile.Grade = 3;
        // After the reload, the float and int values come back unchanged.
        Host.PrefsFile = prefsFile;
        Assert.Equal((1f, 0.7f, 3), (BaseProfile.SoundVolume, BaseProfile.MusicVolume, BaseProfile.Grade));
    }
}
