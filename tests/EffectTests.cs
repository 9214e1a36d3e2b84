/*
 * Checks the camera colour effects by building one camera per effect, setting the effect's fields,
 * running one frame and reading what the camera's screen recorded: the blit pass, a source texture
 * named frame, and the material's values keyed by shader property name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectTests : Game {
    /// <summary>
    /// Names the object after the effect type and returns its Camera, whose screen the assertions
    /// read.
    /// </summary>
    static Camera Effect<T>(Action<T> set) where T : CC_Base, new() {
        GameObject g = new GameObject(typeof(T).Name);
        set(g.AddComponent<T>());
        return g.AddComponent<Camera>();
    }

    [Fact]
    public void EachEffectPassesItsParametersToItsMaterialAndBlitsThroughIt() {
        Texture lookup = new Texture();
        // Values are flat name, value pairs; _PX and _PY are one pixel of the stub's fixed 1920 by
        // 1080 screen, and _Timer is speed 3 times one frame, the only frame run.
        var expected = new Dictionary<Camera, (object[] values, int pass)> {
            [Effect<CC_Pixelate>(e => e.scale = 120)] = (new object[] { "_Scale", 120f }, -1),
            [Effect<CC_HueSaturationValue>(e => { e.hue = 30; e.saturation = -20; e.value = 5; })] = (new object[] { "_Hue", 30f, "_Saturation", -20f, "_Value", 5f }, -1),
            [Effect<CC_LookupFilter>(e => { e.lookupTexture = lookup; e.amount = 0.5f; })] = (new object[] { "_LookupTex", lookup, "_Amount", 0.5f }, 0),
            [Effect<CC_Negative>(e => e.amount = 0.3f)] = (new object[] { "_Amount", 0.3f }, -1),
            [Effect<CC_PhotoFilter>(e => e.color = Color.white)] = (new object[] { "_RGB", Color.white, "_Density", 0.35f }, -1),
            [Effect<CC_Posterize>(e => e.levels = 8)] = (new object[] { "_Levels", 8f }, -1),
            [Effect<CC_Sharpen>(e => e.clamp = 0.1f)] = (new object[] { "_PX", 1f / 1920, "_PY", 1f / 1080, "_Strength", 0.6f, "_Clamp", 0.1f }, -1),
            [Effect<CC_Technicolor>(e => e.exposure = 6)] = (new object[] { "_Exposure", 2f, "_Balance", new Vector3(0.75f, 0.75f, 0.75f), "_Amount", 0.5f }, -1),
            [Effect<CC_WhiteBalance>(e => e.mode = 0)] = (new object[] { "_White", new Color(0.5f, 0.5f, 0.5f) }, 0),
            [Effect<CC_Wiggle>(e => e.speed = 3)] = (new object[] { "_Timer", 3 * Host.FrameTime, "_Scale", 12f }, -1),
        };
        Host.Step();
        foreach (var effect in expected) {
            RenderTexture screen = effect.Key.screen;
            Assert.Equal(effect.Value.pass, screen.pass);
            Assert.Equal("frame", screen.source.name);
            // Steps by two so i lands on each property name and i + 1 on its expected value.
            for (int i = 0; i < effect.Value.values.Length; i += 2)
                Assert.Equal(effect.Value.values[i + 1], screen.material.values[(string)effect.Value.values[i]]);
        }
    }

    [Fact]
    public void IdentitySettingsCopyTheFrameAndLinearColourPicksTheLookupPass() {
        // A lookup filter without a texture, and zero amount, density or strength, are each
        // expected to copy the frame with no material.
        Camera[] copies = {
            Effect<CC_LookupFilter>(e => { }),
            Effect<CC_Negative>(e => e.amount = 0),
            Effect<CC_PhotoFilter>(e => e.density = 0),
            Effect<CC_Sharpen>(e => e.strength = 0),
        };
        Camera lookup = Effect<CC_LookupFilter>(e => e.lookupTexture = new Texture());
        // The colour space is static, so finally restores Gamma even when the step throws, leaving
        // later tests on the default.
        QualitySettings.activeColorSpace = ColorSpace.Linear;
        try {
            Host.Step();
        } finally {
            QualitySettings.activeColorSpace = ColorSpace.Gamma;
        }
        Assert.All(copies, c => Assert.Null(c.screen.material));
        Assert.All(copies, c => Assert.Equal("frame", c.screen.source.name));
        // In linear space the lookup pass is expected to be 1; the first test, in gamma space,
        // expects 0.
        Assert.Equal(1, lookup.screen.pass);
    }
}
