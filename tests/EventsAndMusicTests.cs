/*
 * Checks the event hub and the audio manager: each BardEvents invoker must be harmless with no
 * subscribers and then reach its subscriber with its argument, city music must swap only when
 * happiness passes one half, and music, sound and pause events must change the clip, the printed
 * clip lines and playback.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventsAndMusicTests : Game {
    [Fact]
    public void EveryEventReachesItsSubscribersAndInvokesWithNoneAreHarmless() {
        BardEvents events = new GameObject("Events").AddComponent<BardEvents>();
        // These calls run before anything subscribes, so the test fails here if an invoker throws
        // on an empty event.
        events.InvokeAddToast("x");
        events.InvokeForceWeather(true);
        events.InvokeChangeDayTime(true);
        events.InvokeAddForceToPlay();
        events.InvokePlaySound(BardEnums.AudioTypes.Pop);
        events.InvokePlayMusic(BardEnums.MusicTypes.Room);
        events.InvokePauseMusic(true);
        events.InvokeSetDialogState(true);
        events.InvokeAddDialog(null);

        // got records calls in order, so the final assertion also fails if any invoker reaches an
        // event other than its own.
        List<object> got = new List<object>();
        Dialog dialog = new Dialog(null, "hi");
        events.AddToast += m => got.Add(m);
        events.ForceWeather += c => got.Add("cloudy " + c);
        events.ChangeDayTime += d => got.Add("day " + d);
        events.AddForceToPlay += () => got.Add("force");
        events.PlaySound += a => got.Add(a);
        events.PlayMusic += m => got.Add(m);
        events.PauseMusic += p => got.Add("paused " + p);
        events.SetDialogState += d => got.Add("dialog " + d);
        events.AddDialog += d => got.Add(d);
        events.InvokeAddToast("x");
        events.InvokeForceWeather(true);
        events.InvokeChangeDayTime(false);
        events.InvokeAddForceToPlay();
        events.InvokePlaySound(BardEnums.AudioTypes.Pop);
        events.InvokePlayMusic(BardEnums.MusicTypes.Room);
        events.InvokePauseMusic(true);
        events.InvokeSetDialogState(false);
        events.InvokeAddDialog(dialog);

        Assert.Equal(new object[] { "x", "cloudy True", "day False", "force", BardEnums.AudioTypes.Pop, BardEnums.MusicTypes.Room, "paused True", "dialog False", dialog }, got);
    }

    [Fact]
    public void MusicSwitchesOnlyWhenHappinessCrossesOneHalf() {
        AfterIntro();
        AudioSource music = Find<AudioManager>().MusicPlayer;
        // The village starts at 0.4, so 0.5 still gives the sad track; rising to 0.6 switches to
        // happy, falling back to exactly 0.5 keeps happy, and only 0.4 returns to sad.
        Data.Happiness = 0.5f;
        Host.Step();
        Assert.Equal("SadCityMusic", music.clip.name);
        Data.Happiness = 0.6f;
        Host.Step();
        Assert.Equal("HappyCityMusic", music.clip.name);
        Data.Happiness = 0.5f;
        Host.Step();
        Assert.Equal("HappyCityMusic", music.clip.name);
        Data.Happiness = 0.4f;
        Host.Step();
        Assert.Equal("SadCityMusic", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PlayMusicSwapsTheTrackSoundsPlayTheirClipsAndPauseResumes() {
        AfterIntro();
        AudioSource music = Find<AudioManager>().MusicPlayer;
        // Room is expected to reuse NightHappyCityMusic.
        var tracks = new Dictionary<BardEnums.MusicTypes, string> {
            [BardEnums.MusicTypes.Menu] = "MenuMusic", [BardEnums.MusicTypes.HappyCity] = "HappyCityMusic",
            [BardEnums.MusicTypes.NightSad] = "NightSadCityMusic", [BardEnums.MusicTypes.NightHappy] = "NightHappyCityMusic",
            [BardEnums.MusicTypes.Room] = "NightHappyCityMusic", [BardEnums.MusicTypes.SadCity] = "SadCityMusic",
        };
        foreach (var track in tracks) {
            Events.InvokePlayMusic(track.Key);
            Assert.Equal(track.Value, music.clip.name);
        }

        foreach (BardEnums.AudioTypes sound in new[] { BardEnums.AudioTypes.Pressed, BardEnums.AudioTypes.Toast, BardEnums.AudioTypes.Reward, BardEnums.AudioTypes.Teleport, BardEnums.AudioTypes.Typing })
            Events.InvokePlaySound(sound);
        Host.Step();
        // Heard counts every matching printed line, so these are totals rather than one per call:
        // Toast and Teleport are expected twice and Typing never.
        Assert.Equal(new[] { 1, 2, 1, 2, 0 }, new[] { Heard("PressOK"), Heard("Toast"), Heard("Reward"), Heard("Teleport"), Heard("Typing") });

        // Pausing and resuming take effect at once, with no frame stepped between.
        Events.InvokePauseMusic(true);
        Assert.False(music.isPlaying);
        Events.InvokePauseMusic(false);
        Assert.True(music.isPlaying);
    }
}
