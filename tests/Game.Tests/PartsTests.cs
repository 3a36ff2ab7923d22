/*
 * Tests three smaller parts of the party scene: the audio manager's mood methods and
 * single-instance rule, the scene script's outdoor snapshot at start, and a grabbable object's
 * touch flag. The audio checks read the stub's static AudioMixerSnapshot.current and
 * transitionTime, so each call overwrites what the last one set.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class PartsTests
{
    [Fact]
    public void AudioManagerMoodsMuteAndStopAndASecondOneGoes()
    {
        Play.Party(1);
        AudioManager audio = AudioManager.Instance;

        // Chill moods fade in over 1 s, loud ones over 5 s, and muting is all but instant.
        audio.Start_Chill();
        Assert.Same(audio.Chill, AudioMixerSnapshot.current);
        Assert.Equal(1, AudioMixerSnapshot.transitionTime);
        audio.Start_ChillBathroom();
        Assert.Same(audio.ChillBathroom, AudioMixerSnapshot.current);
        Assert.Equal(1, AudioMixerSnapshot.transitionTime);
        audio.Start_Loud();
        Assert.Same(audio.Loud, AudioMixerSnapshot.current);
        Assert.Equal(5, AudioMixerSnapshot.transitionTime);
        audio.Start_LoudBathroom();
        Assert.Same(audio.LoudBathroom, AudioMixerSnapshot.current);
        Assert.Equal(5, AudioMixerSnapshot.transitionTime);
        audio.Mute_All();
        Assert.Same(audio.MuteAll, AudioMixerSnapshot.current);
        Assert.Equal(0.0001f, AudioMixerSnapshot.transitionTime);
        audio.Play_Stop();
        Assert.Equal(new[] { audio.discStop }, audio.sfxSource.played);

        // A second manager added while one exists is gone after one frame, and the first stays the
        // instance.
        GameObject second = new GameObject("Second");
        second.AddComponent<AudioManager>();
        Engine.Frame(1f / 30);
        Assert.True(second == null);
        Assert.Same(audio, AudioManager.Instance);
    }

    [Fact]
    public void SceneScriptPlaysTheOutdoorSnapshotAtStart()
    {
        Play.Party(1);
        Engine.Frame(1f / 30);
        Assert.Same(Party.sceneScript.Outdoor, AudioMixerSnapshot.current);
        Assert.Equal(0.01f, AudioMixerSnapshot.transitionTime);
    }

    [Fact]
    public void GrabbableObjectCountsATouchOnlyWhileCarried()
    {
        Play.Party(1);
        GameObject grabbable = new GameObject("Grabbable");
        GrabbableObject grab = grabbable.AddComponent<GrabbableObject>();
        Collider wall = new GameObject("Wall").AddComponent<Collider>();

        // SendMessage calls the trigger handler; a touch counts only once beingCarried is set.
        grabbable.SendMessage("OnTriggerEnter", wall);
        Assert.False(grab.touchedByEnviroment);
        grab.beingCarried = true;
        grabbable.SendMessage("OnTriggerEnter", wall);
        Assert.True(grab.touchedByEnviroment);
    }
}
