using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests : World
{
    public SoundTests()
    {
        typeof(SoundManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void SlidersSetTheVolumesThatSourcesFollowAndProfileKeeps()
    {
        BaseProfile.SoundVolume = 0.8f;
        var sfx = Make<AudioSource>("Sfx");
        var controller = sfx.gameObject.AddComponent<BaseSoundController>();
        controller.multiplier = 0.5f;
        var settings = Make<LocalSoundManager>("Settings");
        Host.Frame();
        Assert.Equal(0.4f, sfx.volume, 3);

        settings.SetSoundVolume(0.6f);
        Host.Frame();
        Assert.Equal(0.3f, sfx.volume, 3);

        Host.PrefsFile = prefsFile;
        Assert.Equal(0.6f, BaseProfile.SoundVolume, 3);
        Assert.Contains("SoundVolume", File.ReadAllText(prefsFile));
    }
}
