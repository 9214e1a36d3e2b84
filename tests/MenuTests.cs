/*
 * Drives the menu's looping title and panel tweens and its Play and Quit buttons, and the
 * PlayAgain screen's typewriter, through clicks and timed frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {
    [Fact]
    public void TheMenuPlaysMusicTweensBackAndForthAndPlayLoadsTheVillage() {
        Load("Menu");
        MenuGUI menu = Find<MenuGUI>();
        Assert.Equal(1, Heard("MenuMusic (loop)"));
        Host.Run(1);
        // After one second the ping-pong tweens sit at their targets, and after two they are back;
        // -5 is read rather than 355 because the tween stub sets eulerAngles without wrapping.
        Assert.Equal(2, menu.Title.transform.localScale.x, 2);
        Assert.Equal(15, menu.Title.transform.eulerAngles.x, 2);
        Assert.Equal(0.8f, menu.Panel.transform.localScale.y, 2);
        Assert.Equal(-5, menu.Panel.transform.eulerAngles.z, 2);
        Host.Run(1);
        Assert.Equal(1, menu.Title.transform.localScale.x, 2);
        Assert.Equal(0, menu.Panel.transform.eulerAngles.z, 2);

        Program.Click("Play");
        Host.Step();
        Assert.Equal(1, Heard("PressOK"));
        Assert.Equal("Village", Host.Scene);
        Host.Step();
        Assert.Equal(0.4f, Data.Happiness);
        Assert.NotNull(Find<CharacterMovement>());
    }

    [Fact]
    public void QuitEndsTheRunWithAPress() {
        Load("Menu");
        Program.Click("Quit");
        Host.Step();
        Assert.True(Host.Quitted);
        Assert.Equal(1, Heard("PressOK"));
    }

    [Fact]
    public void PlayAgainTypesItsTextLetterByLetterWithAPressEach() {
        Load("PlayAgain");
        Text text = Find<Typewriter>().textBox;
        Host.Run(0.5f);
        // Assert.StartsWith takes the expected prefix first, so this checks that the full line
        // starts with the typed text.
        Assert.InRange(text.text.Length, 2, 20);
        Assert.StartsWith(text.text, "The village fell silent. Try again?");
        Assert.Equal(text.text.Length, Heard("PressOK"));
        Host.Run(3);
        Assert.Equal("The village fell silent. Try again?", text.text);
        // 35 is the full line's length, spaces and punctuation included: one press per letter.
        Assert.Equal(35, Heard("PressOK"));
    }
}
