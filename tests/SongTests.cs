/*
 * Plays songs in the village after its intro: Space opens a ring of song buttons, pointer and
 * click events mark one, and Space again closes the ring and plays it; a song pauses the music and
 * shows its effects for ten seconds, and a waiting NPC within range judges it after five seconds,
 * changing happiness and fame and, at no happiness, the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SongTests : Game {
    [Fact]
    public void SpaceOpensARingOfSongsPointingWhitensClickSelectsAndSpacePlaysIt() {
        AfterIntro();
        Press(KeyCode.Space);
        RadialButton[] buttons = All<RadialButton>();
        Assert.Equal(Scenes.Songs, buttons.Select(b => b.title.text));
        // The first button sits straight above the centre, and every button is 250 units from it,
        // checked to three decimal places.
        Assert.Equal(new Vector3(0, 250), buttons[0].transform.localPosition);
        Assert.All(buttons, b => Assert.Equal(250, Vector3.Distance(b.transform.localPosition, Vector3.zero), 3));
        // Trap's own colour is kept so the test can see it restored once another button takes the
        // selection.
        Color trap = buttons[1].circle.color;

        Program.Click("Trap");
        Host.Step();
        Assert.Equal(1, Heard("PressOK"));
        Assert.Equal(Color.white, buttons[1].circle.color);
        Program.Click("Chiptune");
        Assert.Same(buttons[3], buttons[3].myMenu.selected);
        Assert.Equal(Color.white, buttons[3].circle.color);
        Assert.Equal(trap, buttons[1].circle.color);
        // Entering and leaving another button must not undo the selected button's white.
        buttons[0].OnPointerEnter(null);
        buttons[0].OnPointerExit(null);
        Assert.Equal(Color.white, buttons[3].circle.color);

        Press(KeyCode.Space);
        Assert.Empty(All<RadialButton>());
        // Only the selected Chiptune plays, never the merely clicked Trap.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Heard("Pluck"), Heard("Chiptune"), Heard("Trap") });
    }

    [Fact]
    public void ClosingTheRingWithNothingSelectedPlaysNoSongAndAForcedSongOpensNoSecondRing() {
        AfterIntro();
        Press(KeyCode.Space);
        // A forced song while the ring is open must leave that same ring rather than add a second
        // one.
        Events.InvokeAddForceToPlay();
        Assert.Equal(7, All<RadialButton>().Length);
        Press(KeyCode.Space);
        Assert.Empty(All<RadialButton>());
        Assert.Equal(0, Heard("Pluck"));
        Assert.True(Find<AudioManager>().MusicPlayer.isPlaying);
    }

    [Fact]
    public void ASongPausesTheMusicAndShowsItsEffectsForTenSeconds() {
        AfterIntro();
        VFXListener vfx = Find<VFXListener>();
        AudioSource music = Find<AudioManager>().MusicPlayer;
        CC_Wiggle wiggle = Camera.main.GetComponent<CC_Wiggle>();
        Events.InvokePlaySound(BardEnums.AudioTypes.Rap);
        Host.Step();
        Assert.Equal(1, Heard("Rap"));
        Assert.False(music.isPlaying);
        Assert.True(vfx.Trap.gameObject.activeSelf);
        Assert.True(wiggle.enabled);
        // Music stays paused at 9.8 seconds and resumes by 10.
        Host.Run(9.8f);
        Assert.False(music.isPlaying);
        Host.Run(0.2f);
        Assert.True(music.isPlaying);
        Assert.False(vfx.Trap.gameObject.activeSelf);
        Assert.False(wiggle.enabled);

        Events.InvokePlaySound(BardEnums.AudioTypes.Serenade);
        Assert.True(vfx.Serenade.gameObject.activeSelf);
        Assert.False(vfx.Trap.gameObject.activeSelf);
    }

    [Fact]
    public void AfterFiveSecondsAFavouriteSongPleasesTheListener() {
        AfterIntro();
        NPCElement npc = Find<NPCElement>();
        npc.WaitingForAudio = true;
        Events.InvokePlaySound(BardEnums.AudioTypes.Chiptune);
        Host.Run(4.9f);
        Assert.False(npc.EnableWhenAudioGood.activeSelf);
        Host.Run(0.2f);
        Assert.True(npc.EnableWhenAudioGood.activeSelf);
        // Village happiness rises from its post-intro 0.4 to 0.5.
        Assert.Equal(new[] { 0.75f, 0.1f, 0.5f }, new[] { npc.PersonalHappiness, Data.Fame, Data.Happiness });
        Assert.Equal(NPCElement.AudioResults.Good, npc.AudioResult);
        Assert.Equal(1, Heard("Reward"));
    }

    [Fact]
    public void AnotherSongDispleasesOutOfRangeNothingHappensAndNoHappinessEndsTheGame() {
        AfterIntro();
        NPCElement npc = Find<NPCElement>();
        npc.WaitingForAudio = true;
        Transform bard = Find<CharacterMovement>().transform;
        bard.position = new Vector3(10, 0);
        Events.InvokePlaySound(BardEnums.AudioTypes.Pop);
        Host.Run(6);
        // At (10, 0) nothing changes after six seconds; back at the gate, the bad song lowers
        // personal happiness from 0.5 to 0.25 and village happiness from 0.4 to 0.3, compared
        // within 0.001.
        Assert.Equal(new[] { 0.5f, 0.4f }, new[] { npc.PersonalHappiness, Data.Happiness });

        bard.position = Vector3.zero;
        Events.InvokePlaySound(BardEnums.AudioTypes.Pop);
        Host.Run(5.1f);
        Assert.True(npc.EnableWhenAudioBad.activeSelf);
        Assert.False(npc.EnableWhenAudioGood.activeSelf);
        Assert.Equal(new[] { 0.25f, 0.3f }, new[] { npc.PersonalHappiness, Data.Happiness }, new FloatComparer());
        Assert.Equal(NPCElement.AudioResults.Bad, npc.AudioResult);
        Assert.Equal(0, Heard("Reward"));

        // From 0.1, this song's result is expected to leave no happiness and load PlayAgain.
        Data.Happiness = 0.1f;
        Events.InvokePlaySound(BardEnums.AudioTypes.Trap);
        Host.Run(5.1f);
        Assert.Equal("PlayAgain", Host.Scene);
    }
}
