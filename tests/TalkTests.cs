/*
 * Drives the villager's dialog exchange through simulated key presses and checks what each press
 * does to the exchange's event list, the shared game data and the sounds heard. Each test first
 * walks the bard beside the villager with Beside, which also caches the DialogExchange in talk.
 * Most tests then replace the event list with one scene event through Only, so that one
 * requirement or one set of rewards is tested on its own. Heard counts keep growing across a test,
 * so a later check on the same sound is compared with the earlier count.
 */
using System;
using UnityEngine;
using Xunit;

public class TalkTests : Game {
    /// <summary>
    /// Set only by Beside, so Only and any test body that touches talk depend on Beside having run
    /// first.
    /// </summary>
    DialogExchange talk;

    /// <summary>After the intro, beside the villager.</summary>
    void Beside() {
        AfterIntro();
        // Holding D for 0.4 seconds is expected to carry the bard from x 0 after the intro to x 2,
        // and the next assertion pins that position before anything relies on it.
        Press(KeyCode.D, 0.4f);
        Assert.Equal(new Vector3(2, 0), Find<CharacterMovement>().transform.position);
        talk = Find<DialogExchange>();
    }

    /// <summary>
    /// Builds one SceneEvent whose single requirement has threshold 0.7, plus the given rewards.
    /// The 0.69 and 0.7 values in the requirement test sit just under and exactly on this
    /// threshold.
    /// </summary>
    void Only(BardEnums.Requirements requirement, params RewardStruct[] rewards) {
        EventStruct only = new EventStruct { Exchange = new ExchangeStruct { Exchange = BardEnums.Exchanges.SceneEvent } };
        only.Requirements.Add(new RequirementStruct { Requirement = requirement, RequirementValue = 0.7f });
        only.Rewards.AddRange(rewards);
        // Clearing first leaves exactly this event, so a later Single or Empty assertion shows
        // whether that one event was consumed.
        talk.DialogEvents.Clear();
        talk.DialogEvents.Add(only);
    }

    [Fact]
    public void ReturnBesideTheVillagerTypesADialogRewardsThenForcesASong() {
        Beside();
        GameGUIManager gui = Find<GameGUIManager>();
        // The first Return on the default events grants 0.1 fame at once and plays one reward
        // sound, before any text is typed.
        Press(KeyCode.Return);
        Assert.Equal(0.1f, Data.Fame);
        Assert.Equal(1, Heard("Reward"));
        Host.Run(0.5f);
        Assert.True(gui.DialogPanel.activeSelf);
        // Half a second in, only part of the line is typed; the length range confirms typing has
        // started without fixing its speed.
        Assert.InRange(gui.TextMessage.text.Length, 1, 20);
        Assert.Equal(1, Heard("Typing (loop)"));
        Host.Run(2.5f);
        Assert.Equal("Welcome, bard! Our village has not heard music in years.", gui.TextMessage.text);
        Press(KeyCode.Return);
        // Two events remain once the first line is done, so the opening exchange did not consume
        // the whole list.
        Assert.Equal(2, talk.DialogEvents.Count);

        // Next closes the panel on the following step and plays PressOK once. The Return that
        // follows opens a seven-button radial menu and leaves the NPC waiting for audio.
        Program.Click("Next");
        Host.Step();
        Assert.False(gui.DialogPanel.activeSelf);
        Assert.Equal(1, Heard("PressOK"));
        Press(KeyCode.Return);
        Assert.Equal(7, All<RadialButton>().Length);
        Assert.True(talk.NPC.WaitingForAudio);

        // Space then Return picks a song. One second later the panel is closed and one event is
        // left.
        Press(KeyCode.Space);
        Press(KeyCode.Return);
        Host.Run(1);
        Assert.False(gui.DialogPanel.activeSelf);
        Assert.Single(talk.DialogEvents);
    }

    [Fact]
    public void EachRequirementHoldsOnlyOnceItsValueIsReached() {
        Beside();
        // With reuse off, a satisfied last event is removed, so Empty means the requirement was
        // met and Single means it was not.
        talk.ReuseLastDialog = false;
        // Each row gives a requirement, an action leaving it just short of 0.7 and one reaching it
        // exactly; Audio compares a Bad result with a Good one. FlagCount and None have no unmet
        // action and are checked only as met.
        var cases = new (BardEnums.Requirements kind, Action unmet, Action met)[] {
            (BardEnums.Requirements.Fame, () => Data.Fame = 0.69f, () => Data.Fame = 0.7f),
            (BardEnums.Requirements.Happiness, () => Data.Happiness = 0.69f, () => Data.Happiness = 0.7f),
            (BardEnums.Requirements.Energy, () => Data.Energy = 0.69f, () => Data.Energy = 0.7f),
            (BardEnums.Requirements.PersonalHappiness, () => talk.NPC.PersonalHappiness = 0.69f, () => talk.NPC.PersonalHappiness = 0.7f),
            (BardEnums.Requirements.Audio, () => talk.NPC.AudioResult = NPCElement.AudioResults.Bad, () => talk.NPC.AudioResult = NPCElement.AudioResults.Good),
            (BardEnums.Requirements.FlagCount, null, () => { }),
            (BardEnums.Requirements.None, null, () => { }),
        };
        foreach (var c in cases) {
            Only(c.kind);
            if (c.unmet != null) {
                c.unmet();
                Press(KeyCode.Return);
                Assert.Single(talk.DialogEvents);
            }
            c.met();
            Press(KeyCode.Return);
            Assert.Empty(talk.DialogEvents);
        }
        // Fame is still 0.7 from the fame case, but happiness is set to 0.5. The event must stay,
        // so every requirement on an event has to hold.
        Only(BardEnums.Requirements.Fame);
        talk.DialogEvents[0].Requirements.Add(new RequirementStruct { Requirement = BardEnums.Requirements.Happiness, RequirementValue = 0.7f });
        Data.Happiness = 0.5f;
        Press(KeyCode.Return);
        Assert.Single(talk.DialogEvents);
    }

    [Fact]
    public void EachRewardAddsToItsValueWithOneRewardSound() {
        Beside();
        talk.ReuseLastDialog = false;
        Only(BardEnums.Requirements.None,
            new RewardStruct { Reward = BardEnums.Rewards.Fame, RewardValue = 0.25f },
            new RewardStruct { Reward = BardEnums.Rewards.Happiness, RewardValue = 0.25f },
            new RewardStruct { Reward = BardEnums.Rewards.Energy, RewardValue = -0.5f },
            new RewardStruct { Reward = BardEnums.Rewards.PersonalHappiness, RewardValue = 0.25f },
            new RewardStruct { Reward = BardEnums.Rewards.FlagCount, RewardValue = 1 },
            new RewardStruct { Reward = BardEnums.Rewards.None, RewardValue = 1 });
        Press(KeyCode.Return);
        // The expected values imply starting levels of fame 0, happiness 0.4, energy 1 and
        // personal happiness 0.5. Adding 0.25, 0.25, -0.5 and 0.25 gives 0.25, 0.65, 0.5 and 0.75.
        Assert.Equal(new[] { 0.25f, 0.65f, 0.5f, 0.75f }, new[] { Data.Fame, Data.Happiness, Data.Energy, talk.NPC.PersonalHappiness });
        // Six rewards on one event still give a single reward sound.
        Assert.Equal(1, Heard("Reward"));

        Only(BardEnums.Requirements.None);
        Press(KeyCode.Return);
        Assert.Empty(talk.DialogEvents);
        // An event without rewards plays no reward sound, so the count stays at one.
        Assert.Equal(1, Heard("Reward"));
    }

    [Fact]
    public void TheLastEventStaysWhenReusedAnEmptyExchangeGoesAndOutOfReachNothingHappens() {
        Beside();
        Only(BardEnums.Requirements.None);
        Press(KeyCode.Return);
        // With ReuseLastDialog at its default, two presses still leave the single event in place.
        Press(KeyCode.Return);
        Assert.Single(talk.DialogEvents);

        // At (5, 5) the bard is out of reach, so the press leaves the event alone even though
        // reuse is now off.
        Find<CharacterMovement>().transform.position = new Vector3(5, 5);
        talk.ReuseLastDialog = false;
        Press(KeyCode.Return);
        Assert.Single(talk.DialogEvents);

        // Standing on the villager's own position counts as in reach. The first press consumes the
        // event, and a press on the empty list leaves no DialogExchange to find.
        Find<CharacterMovement>().transform.position = talk.transform.position;
        Press(KeyCode.Return);
        Assert.Empty(talk.DialogEvents);
        Press(KeyCode.Return);
        Assert.Null(Find<DialogExchange>());
    }
}
