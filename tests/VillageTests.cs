/*
 * Loads the village scene and checks, over simulated time, the HUD and the music chosen by
 * happiness, the intro sequence, tile-by-tile player movement, and three kinds of non-player
 * walkers. Tests start either from Load or from AfterIntro. The intro test shows that the intro
 * ends with the player at the origin and removes its SceneEvents object. All expected positions
 * are whole tile coordinates.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VillageTests : Game {
    [Fact]
    public void TheHudShowsTheDayAndBarsAndTheMusicFollowsHappiness() {
        Load("Village");
        GameGUIManager gui = Find<GameGUIManager>();
        Assert.Equal("Day 1", gui.Date.text);
        Assert.Equal(new[] { 0f, 0.4f, 1f }, new[] { gui.Fame.fillAmount, gui.Happiness.fillAmount, gui.Energy.fillAmount });
        // At the starting happiness of 0.4 the sad track plays. After a reload, raising happiness
        // to 0.6 must switch to the happy track within one step and keep it playing.
        Assert.Equal("SadCityMusic", Find<AudioManager>().MusicPlayer.clip.name);

        Host.Load("Village");
        Data.Happiness = 0.6f;
        Host.Step();
        Assert.Equal("HappyCityMusic", Find<AudioManager>().MusicPlayer.clip.name);
        Assert.True(Find<AudioManager>().MusicPlayer.isPlaying);
    }

    [Fact]
    public void TheIntroFallsToNightShowsItsToastFadesToDayAndMovesThePlayerOnce() {
        Load("Village");
        CameraEffect camera = Find<CameraEffect>();
        // Hue 146 with value -20 is the starting tint, and the intro later fades both to 0.
        Assert.Equal(new[] { 146f, -20f }, new[] { camera.Hue.hue, camera.Hue.value });
        Host.Run(0.5f);
        Assert.Equal("In the middle of a sprawling grassland, a somber village sleeps quietly.", Find<GameGUIManager>().ToastMessage.text);
        Assert.True(Find<GameGUIManager>().ToastPanel.activeSelf);
        Assert.Equal(1, Heard("Toast"));
        // By about 5.6 seconds the player has been teleported to the origin once. Pixelation is
        // then between 100 and 120 and hue is partway back toward 0. Five more seconds finish the
        // fade with no second teleport.
        Host.Run(5.1f);
        Assert.Equal(new Vector3(0, 0), Find<CharacterMovement>().transform.position);
        Assert.Equal(1, Heard("Teleport"));
        Assert.InRange(camera.Pixelate.scale, 100, 120);
        Assert.InRange(camera.Hue.hue, 0, 40);
        Host.Run(5);
        Assert.Equal(new[] { 0f, 0f }, new[] { camera.Hue.hue, camera.Hue.value });
        Assert.Null(Find<SceneEvents>());
        Assert.Equal(1, Heard("Teleport"));
    }

    [Fact]
    public void KeysMoveOneTilePerCooldownWithFacingFramesAndFootstepsThenSnap() {
        AfterIntro();
        CharacterMovement bard = Find<CharacterMovement>();
        SpriteRenderer look = bard.GetComponentInChildren<SpriteRenderer>();
        // Half a second of D moves three tiles, from x 0 to x 3, and shows one of the east walk
        // frames Sprites6 to Sprites8.
        Press(KeyCode.D, 0.5f);
        Assert.Equal(new Vector3(3, 0), bard.transform.position);
        Assert.True(bard.IsWalking);
        Assert.Contains(look.sprite.name, new[] { "Sprites6", "Sprites7", "Sprites8" });
        Assert.Equal(1, Heard("Footsteps (loop)"));
        // Each 0.17 second press moves exactly one tile, and 0.3 idle seconds let the step finish.
        // Facing and the matching three-frame set are then checked.
        var steps = new (KeyCode key, BardEnums.Directions facing, Vector3 to, string[] frames)[] {
            (KeyCode.W, BardEnums.Directions.North, new Vector3(3, 1), new[] { "Sprites9", "Sprites10", "Sprites11" }),
            (KeyCode.A, BardEnums.Directions.West, new Vector3(2, 1), new[] { "Sprites3", "Sprites4", "Sprites5" }),
            (KeyCode.S, BardEnums.Directions.South, new Vector3(2, 0), new[] { "Sprites0", "Sprites1", "Sprites2" }),
        };
        foreach (var step in steps) {
            Press(step.key, 0.17f);
            Host.Run(0.3f);
            Assert.Equal(step.to, bard.transform.position);
            Assert.Equal(step.facing, bard.Direction);
            Assert.Contains(look.sprite.name, step.frames);
        }
        // Once no key is held, walking and the footstep loop both stop.
        Assert.False(bard.IsWalking);
        Assert.False(bard.footsteps.isPlaying);

        // An off-grid position snaps to the nearest tile within 0.2 seconds: (2.4, 0.6) rounds to
        // (2, 1).
        bard.transform.position = new Vector3(2.4f, 0.6f);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(2, 1), bard.transform.position);
    }

    [Fact]
    public void TheVillagerWandersInRangeButStandsStillInADialogOrWhileListening() {
        Load("Village");
        Transform villager = Find<NPCMovement>().transform;
        HashSet<Vector3> seen = new HashSet<Vector3>();
        // Forty half-second samples must all lie within one unit of (2, 0) and cover at least
        // three distinct cells. This shows the villager both moves and stays in range.
        for (int i = 0; i < 40; i++) {
            Host.Run(0.5f);
            Assert.True(Vector3.Distance(villager.position, new Vector3(2, 0)) <= 1);
            seen.Add(villager.position);
        }
        Assert.True(seen.Count > 2);
        villager.position = new Vector3(5, 0);
        // Placed three units out, the villager must walk back within 8 simulated seconds. The 5000
        // ms wall-clock wait stops the test hanging if Host.Run never returns.
        Assert.True(System.Threading.Tasks.Task.Run(() => Host.Run(8)).Wait(5000));
        Assert.True(Vector3.Distance(villager.position, new Vector3(2, 0)) <= 1);

        // The 2-second run lets a step in progress finish before the position is recorded. The
        // villager must then stand still while a dialog is open and again while AlreadyListening
        // is set.
        Events.InvokeSetDialogState(true);
        Host.Run(2);
        Vector3 stood = villager.position;
        Host.Run(10);
        Assert.Equal(stood, villager.position);
        Events.InvokeSetDialogState(false);
        villager.GetComponent<NPCElement>().AlreadyListening = true;
        Host.Run(10);
        Assert.Equal(stood, villager.position);
    }

    [Fact]
    public void TheGuardPatrolsBetweenItsStartAndDistanceTiles() {
        Load("Village");
        Transform guard = Find<NPCMoveInLine>().transform;
        HashSet<float> rows = new HashSet<float>();
        for (int i = 0; i < 40; i++) {
            Host.Run(0.5f);
            rows.Add(guard.position.y);
        }
        // Over 20 seconds the guard's rows must be exactly 2, 3 and 4.
        Assert.Equal(new HashSet<float> { 2, 3, 4 }, rows);
    }

    [Theory]
    [InlineData(true, 3, 6, -3)]
    [InlineData(false, 6, 3, 3)]
    public void TheFarmerWalksToTheWellOneAxisFirstThenStops(bool xFirst, float firstSteps, float cornerX, float cornerY) {
        Load("Village");
        NPCWaypoint farmer = Find<NPCWaypoint>();
        farmer.XFirst = xFirst;
        Host.Run(firstSteps + 0.5f);
        Assert.Equal(new Vector3(cornerX, cornerY), farmer.transform.position);
        Assert.True(farmer.IsWalking);
        Host.Run(10);
        Assert.Equal(new Vector3(6, 3), farmer.transform.position);
        Assert.False(farmer.IsWalking);
    }
}
