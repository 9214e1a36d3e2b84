/*
 * Exercises systems that run alongside play: debug number keys, the toast queue, weather driven by
 * happiness, the camera's pixelate and hue effects with their shader values, the teleporter, tile
 * colliders and registry lookup, and decorations with the camera follow. Each test loads the
 * village or plays the intro first. It then sets game data or raises events directly, advances
 * simulated time and reads component state. Load values such as hue 146 and happiness 0.4 are the
 * baselines behind the expected numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Game {
    [Fact]
    public void NumberKeysAddATestDialogFameHappinessAndTurnDayAndNight() {
        AfterIntro();
        GameGUIManager gui = Find<GameGUIManager>();
        CameraEffect camera = Find<CameraEffect>();
        // Alpha1 and Alpha2 each add 0.1, taking fame from 0 to 0.1 and happiness from 0.4 to 0.5.
        // Alpha4 returns hue to 146 within three seconds, Alpha3 brings it to 0, and Alpha0 types
        // a test line.
        Press(KeyCode.Alpha1);
        Press(KeyCode.Alpha2);
        Assert.Equal(new[] { 0.1f, 0.5f }, new[] { gui.Fame.fillAmount, gui.Happiness.fillAmount });
        Press(KeyCode.Alpha4);
        Host.Run(3);
        Assert.Equal(146, camera.Hue.hue);
        Press(KeyCode.Alpha3);
        Host.Run(3);
        Assert.Equal(0, camera.Hue.hue);
        Press(KeyCode.Alpha0);
        Host.Run(2);
        Assert.Equal("This is a test of the typing", gui.TextMessage.text);
    }

    [Fact]
    public void AToastShowsForThreeSecondsAndOneArrivingMeanwhileIsDropped() {
        AfterIntro();
        GameGUIManager gui = Find<GameGUIManager>();
        // The second toast arrives while the first is showing and is dropped. The toast count of 2
        // is the intro toast plus the first, so the dropped one plays no sound. The panel closes
        // between 2.9 and 3.1 seconds.
        Events.InvokeAddToast("first");
        Events.InvokeAddToast("second");
        Host.Run(2.9f);
        Assert.True(gui.ToastPanel.activeSelf);
        Assert.Equal("first", gui.ToastMessage.text);
        Assert.Equal(2, Heard("Toast"));
        Host.Run(0.2f);
        Assert.False(gui.ToastPanel.activeSelf);
    }

    [Fact]
    public void TheSunShinesAboveOneHalfElseCloudsDriftAndWrapAndForcedWeatherHoldsFiveSeconds() {
        AfterIntro();
        WeatherSystem weather = Find<WeatherSystem>();
        Assert.False(weather.Sun.activeSelf);
        float x = weather.Cloud1.transform.position.x;
        // Clouds drift one unit per second. Cloud4 goes from 24.99 to 25.99, passes the edge and
        // wraps by 50 units to -24.01.
        weather.Cloud4.transform.position = new Vector3(24.99f, 9);
        Host.Run(1);
        Assert.Equal(x + 1, weather.Cloud1.transform.position.x, 3);
        Assert.Equal(-24.01f, weather.Cloud4.transform.position.x, 3);

        // At happiness 0.6 the sun shows and Cloud1 hides within one step. Forcing weather hides
        // the sun for five seconds, checked at 4.9 and 5.1.
        Data.Happiness = 0.6f;
        Host.Step();
        Assert.True(weather.Sun.activeSelf);
        Assert.False(weather.Cloud1.activeSelf);
        Events.InvokeForceWeather(true);
        Host.Run(4.9f);
        Assert.False(weather.Sun.activeSelf);
        Host.Run(0.2f);
        Assert.True(weather.Sun.activeSelf);
    }

    [Fact]
    public void PixelateAndSaturationRiseToTheirTargetsNeverFallAndRenderWithThoseValues() {
        AfterIntro();
        CameraEffect camera = Find<CameraEffect>();
        // Fame 0.5 drives pixelate scale to 450 and happiness 1 drives saturation to 0. Lowering
        // both afterwards leaves these values unchanged.
        Data.Fame = 0.5f;
        Data.Happiness = 1;
        Host.Run(5);
        Assert.Equal(new[] { 450f, 0f }, new[] { camera.Pixelate.scale, camera.Hue.saturation });
        Data.Fame = 0;
        Data.Happiness = 0.2f;
        Host.Run(1);
        Assert.Equal(new[] { 450f, 0f }, new[] { camera.Pixelate.scale, camera.Hue.saturation });

        // One step after hue is set by hand, the final screen material reads hue 12, saturation 0
        // and value 0. The source texture's material holds the pixelate scale of 450.
        camera.Hue.hue = 12;
        Host.Step();
        RenderTexture screen = Camera.main.screen;
        Assert.Equal(new object[] { 12f, 0f, 0f }, new[] { "_Hue", "_Saturation", "_Value" }.Select(p => screen.material.values[p]));
        Assert.Equal(450f, ((RenderTexture)screen.source).material.values["_Scale"]);
    }

    [Fact]
    public void AFadeToDayWaitsForTheFadeToNight() {
        AfterIntro();
        CameraEffect camera = Find<CameraEffect>();
        // Night is requested before day. At 2.5 seconds hue is still between 130 and 146, so the
        // day fade waits; three more seconds bring hue and value to 0.
        Events.InvokeChangeDayTime(false);
        Events.InvokeChangeDayTime(true);
        Host.Run(2.5f);
        Assert.InRange(camera.Hue.hue, 130, 146);
        Host.Run(3);
        Assert.Equal(new[] { 0f, 0f }, new[] { camera.Hue.hue, camera.Hue.value });
    }

    [Fact]
    public void ThePlayerEnteringTheTeleporterLandsOnItsTargetAndOthersDoNot() {
        AfterIntro();
        CameraEffect camera = Find<CameraEffect>();
        Host.Run(2);
        // Walking west from the origin reaches (-3, 0) and lands at (-3, 6). The count of 2
        // includes the intro teleport. The guard moved to (-3, 0) stays there with no new sound.
        Press(KeyCode.A, 0.5f);
        Assert.Equal(new Vector3(-3, 6), Find<CharacterMovement>().transform.position);
        Assert.Equal(2, Heard("Teleport"));
        Assert.InRange(camera.Pixelate.scale, 100, 120);

        Rigidbody2D guard = Find<NPCMoveInLine>().GetComponent<Rigidbody2D>();
        guard.MovePosition(new Vector2(-3, 0));
        Assert.Equal(new Vector2(-3, 0), guard.position);
        Assert.Equal(2, Heard("Teleport"));
    }

    [Fact]
    public void BlockedSidesGetCollidersAndTilesAreFoundUntilDestroyed() {
        Load("Village");
        // Boxes collects the colliders on one tile's object. Tile (4, 4) has one centred 0.3 box,
        // (1, 2) has one box offset 0.1 up, (2, 2) has boxes 0.1 right and left, and (4, 2) has no
        // tile.
        BoxCollider2D[] Boxes(TileElement tile) => All<BoxCollider2D>().Where(b => b.gameObject == tile.gameObject).ToArray();
        TileElement barrier = TileRegistry.FindTile(4, 4);
        BoxCollider2D centre = Assert.Single(Boxes(barrier));
        Assert.Equal((new Vector2(0.3f, 0.3f), Vector2.zero), (centre.size, centre.offset));
        Assert.Equal(new Vector2(0, 0.1f), Assert.Single(Boxes(TileRegistry.FindTile(1, 2))).offset);
        Assert.Equal(new[] { new Vector2(0.1f, 0), new Vector2(-0.1f, 0) }, Boxes(TileRegistry.FindTile(2, 2)).Select(b => b.offset));
        Assert.Null(TileRegistry.FindTile(4, 2));

        // One step after the destroy, the registry no longer returns that tile.
        Object.Destroy(barrier.gameObject);
        Host.Step();
        Assert.Null(TileRegistry.FindTile(4, 4));
    }

    [Fact]
    public void DecorationsFadeSpinSlideAndFollow() {
        AfterIntro();
        // After nine seconds the light has dimmed to intensity 2 and the spinner stands at 105
        // degrees about y.
        Host.Run(9);
        Assert.Equal(2, Find<FadeLight>().lightToDim.intensity, 1);
        Assert.Equal(105, Find<RotateObject>().transform.eulerAngles.y, 0);
        Transform cart = Find<TranslateObject>().transform;
        // Thirty half-second samples span the cart's travel, reaching 6.5 to 7 on one side and -7
        // to -6.5 on the other while y stays at -2.
        float[] xs = Enumerable.Range(0, 30).Select(_ => { Host.Run(0.5f); return cart.position.x; }).ToArray();
        Assert.InRange(xs.Min(), -7, -6.5f);
        Assert.InRange(xs.Max(), 6.5f, 7);
        Assert.Equal(-2, cart.position.y);

        Transform camera = Camera.main.transform;
        // After one step right to (1, 0), the camera settles at (1, 5, -10). Its 26.57 degree tilt
        // equals atan(5/10), which looks down onto the player.
        Press(KeyCode.D);
        Host.Run(3);
        Assert.Equal(new[] { 1f, 5f, -10f }, new[] { camera.position.x, camera.position.y, camera.position.z }, new FloatComparer());
        Assert.Equal(26.57f, camera.eulerAngles.x, 2);
    }
}
