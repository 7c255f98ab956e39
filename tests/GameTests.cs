/*
 * Drives the example host directly through Program.Load and Program.Frame and checks the scripts
 * by what they leave behind: the player's position, facing and Run flag, the static
 * IhenControler.exit and IhenControler.normalRound, the sign sprite, the overlay alpha and which
 * stage renderers are marked odd. Most tests begin with Corridor, set the statics by hand, then
 * walk a number of frames, each 0.02 s of game time. The random roll is judged only by its
 * outcome, so Stray plants two marks, and a count of zero or one oddity afterwards shows the old
 * marks were cleared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class: the counter, the roll, the scene and the input are static, so these never run at once.
public class GameTests
{
    static void Corridor()
    {
        // exit is zeroed after Load but before the idle frame, so every script's Start sees a
        // counter of 0.
        Program.Load("GameScenes");
        IhenControler.exit = 0;
        Walk(0, 1);
    }

    static void Walk(float axis, int frames)
    {
        for (int i = 0; i < frames; i++) Program.Frame(axis, false);
    }

    static SpriteRenderer Look(GameObject o) => o.GetComponent<SpriteRenderer>();

    /// <summary>
    /// Marked stages by the same rule as Program.Screen: a non-zero sortingOrder or flipY.
    /// </summary>
    static List<int> Odd() => Enumerable.Range(0, 6)
        .Where(i => Look(Program.stage[i]).sortingOrder != 0 || Look(Program.stage[i]).flipY).ToList();

    // Two oddities at once, which only a new roll clears.
    static void Stray()
    {
        Look(Program.stage[0]).sortingOrder = 4;
        Look(Program.stage[2]).flipY = true;
    }

    /// <summary>
    /// normalRound 0 means exactly one oddity; any other value means none.
    /// </summary>
    static void AssertRolled() => Assert.Equal(IhenControler.normalRound == 0 ? 1 : 0, Odd().Count);

    [Fact]
    public void TitleResetsTheCounterAndAClickLoadsTheCorridor()
    {
        Program.Load("TitleScenes");
        IhenControler.exit = 5;
        // An idle title frame already zeroes the counter; the click frame switches scenes at its
        // own end, within that one Frame call.
        Program.Frame(0, false);
        Assert.Equal(0, IhenControler.exit);
        Assert.Equal("TitleScenes", Program.scene);
        Program.Frame(0, true);
        Assert.Equal("GameScenes", Program.scene);
    }

    [Fact]
    public void WalkingMovesRunsAndFacesTheWayWalked()
    {
        Corridor();
        Walk(1, 10);
        // Ten frames are 0.2 s of game time; reaching -9 means one unit covered, 0.1 per frame.
        Assert.Equal(-9f, Program.player.transform.position.x, 3);
        Assert.True(Program.player.GetComponent<Animator>().GetBool("Run"));
        Assert.False(Look(Program.player).flipX);
        Walk(-1, 1);
        Assert.True(Look(Program.player).flipX);
        // A small positive axis of 0.05 still leaves the player facing left.
        Walk(0.05f, 1);
        Assert.True(Look(Program.player).flipX);
        Walk(0, 1);
        Assert.False(Program.player.GetComponent<Animator>().GetBool("Run"));
    }

    [Fact]
    public void ATriggerSendsThePlayerBackUntilPast30()
    {
        Corridor();
        Walk(1, 300);
        // 300 frames carry the player past the way on at x=20, and the player is found back at -10
        // with y at -0.8, not further along.
        Assert.Equal(-10f, Program.player.transform.position.x, 3);
        Assert.Equal(-0.8f, Program.player.transform.position.y, 3);
        Program.wayOn.SetActive(false);
        // With the way on switched off, 460 frames at 0.1 move the player 46 units, from -10 to
        // 36, across the bare collider at 35.
        Walk(1, 460);
        Assert.Equal("ClearScenes", Program.scene);
    }

    [Fact]
    public void TheWayOnCountsOnANormalCorridorAndHidesAtEight()
    {
        Corridor();
        IhenControler.exit = 3;
        Stray();
        Walk(1, 300);
        // From 3 the counter goes up by one, and the two planted marks are gone after the roll.
        Assert.Equal(4, IhenControler.exit);
        AssertRolled();
        IhenControler.normalRound = 0;
        // A crossing on a corridor rolled odd (normalRound 0) sends the counter back to 0.
        Walk(1, 300);
        Assert.Equal(0, IhenControler.exit);
        IhenControler.exit = 8;
        IhenControler.normalRound = 1;
        // Sent by hand with no collider argument; the counter stays at 8.
        Program.wayOn.SendMessage("OnTriggerEnter2D");
        Assert.Equal(8, IhenControler.exit);
        IhenControler.normalRound = 0;
        Walk(0, 1);
        // At 8 the way on stays visible while normalRound is 0 and is hidden on the next frame
        // with normalRound 1.
        Assert.True(Program.wayOn.activeSelf);
        IhenControler.normalRound = 1;
        Walk(0, 1);
        Assert.False(Program.wayOn.activeSelf);
    }

    [Fact]
    public void TheWayBackCountsOnAnOddCorridorAndElseShowsStageOne()
    {
        Corridor();
        IhenControler.exit = 3;
        IhenControler.normalRound = 0;
        Stray();
        // 100 frames left are 10 units from -10, reaching the way back at x=-20.
        Walk(-1, 100);
        Assert.Equal(4, IhenControler.exit);
        AssertRolled();
        IhenControler.exit = 8;
        IhenControler.normalRound = 0;
        Walk(-1, 100);
        // At 8 with normalRound 0 the counter holds and stage[1] stays hidden; with normalRound 1
        // it resets to 0 and stage[1] is shown.
        Assert.Equal(8, IhenControler.exit);
        Assert.False(Program.stage[1].activeSelf);
        IhenControler.normalRound = 1;
        Walk(-1, 100);
        Assert.Equal(0, IhenControler.exit);
        Assert.True(Program.stage[1].activeSelf);
    }

    [Fact]
    public void TheRollGivesOneOfFiveOdditiesExactlyOnOddRounds()
    {
        Corridor();
        IhenControler roll = Program.wayBack.GetComponent<IhenControler>();
        Stray();
        HashSet<int> rounds = new HashSet<int>(), oddities = new HashSet<int>();
        // exit alternates 0 and 1, so 200 rolls must come out normal and 200 are free; over that
        // many rolls, missing a round value or an oddity by chance is unlikely.
        for (int i = 0; i < 400; i++)
        {
            IhenControler.exit = i % 2;
            roll.IhenGenerate();
            if (IhenControler.exit == 0)
            {
                Assert.Empty(Odd());
                continue;
            }
            AssertRolled();
            rounds.Add(IhenControler.normalRound);
            oddities.UnionWith(Odd());
        }
        Assert.Equal(new[] { 0, 1 }, rounds.OrderBy(n => n));
        // stage[1] never appears among the oddities; the way back shows it instead.
        Assert.Equal(new[] { 0, 2, 3, 4, 5 }, oddities.OrderBy(n => n));
    }

    [Fact]
    public void TheSignShowsTheCounterAndZeroForcesANormalCorridor()
    {
        Corridor();
        IhenControler.exit = 5;
        IhenControler.normalRound = 0;
        Walk(0, 1);
        // The sign shows the sprite named after the counter.
        Assert.Equal("5", Look(Program.sign).sprite.name);
        Assert.Equal(0, IhenControler.normalRound);
        IhenControler.exit = 0;
        Look(Program.stage[3]).flipY = true;
        Walk(0, 1);
        Assert.Equal("0", Look(Program.sign).sprite.name);
        // A counter of 0 forces normalRound 1 and clears the flipY planted on stage[3].
        Assert.Equal(1, IhenControler.normalRound);
        Assert.Empty(Odd());
    }

    [Theory]
    [InlineData(-1, 100)]
    [InlineData(1, 300)]
    public void AnExitFadesTheOverlayFromOpaqueToClearIn2Seconds(float axis, int frames)
    {
        Corridor();
        Walk(axis, frames);
        // Straight after an exit the overlay is opaque, allowing for one frame of fade.
        Assert.InRange(Look(Program.overlay).color.a, 0.98f, 1f);
        Walk(0, 49);
        // About 50 frames, 1 s, after the exit it is half faded; after 100 frames, 2 s, it is
        // exactly 0.
        Assert.InRange(Look(Program.overlay).color.a, 0.48f, 0.52f);
        Walk(0, 51);
        Assert.Equal(0f, Look(Program.overlay).color.a);
    }

    [Fact]
    public void StageOneCyclesItsHueOnceASecond()
    {
        Corridor();
        Walk(-1, 100);
        RozueruController cycle = Program.stage[1].GetComponent<RozueruController>();
        FieldInfo hue = typeof(RozueruController).GetField("Hue", BindingFlags.NonPublic | BindingFlags.Instance);
        // 24 frames are 0.48 s, near half a cycle at one cycle a second; hue 0.5 at full
        // saturation and value gives cyan, (0, 1, 1).
        Walk(0, 24);
        Color cyan = Look(Program.stage[1]).color;
        Assert.True(cyan.r < 0.05f && cyan.g > 0.95f && cyan.b > 0.95f);
        for (int i = 0; i < 60; i++)
        {
            Color before = Look(Program.stage[1]).color;
            Walk(0, 1);
            // 60 frames are 1.2 s, more than one full cycle, so Hue staying within 0 to 1 means it
            // wraps around rather than growing.
            Assert.NotEqual(before, Look(Program.stage[1]).color);
            Assert.InRange((float)hue.GetValue(cycle), 0f, 1f);
        }
    }
}
