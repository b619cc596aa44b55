/*
 * Plays the game through the host's scene as a player would. The constructor builds a fresh scene,
 * and each test then drives it frame by frame with Wait, Click and Engine.RunFrame, reading state
 * back by tag through Find. PlayBack and ClickOn are shared steps: the first waits out the
 * countdown and the playback and returns the sequence, and the second clicks a crystal at its
 * screen pixel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

/// <summary>
/// The game played through the host's scene, as a player would. The stand-in's state is static, so
/// the tests stand in one class and run one at a time.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        GameScene.Build();
        // Input is static and keeps the last pixel a previous test clicked, so without this reset
        // a test's first frames would move the pointer there.
        Input.mousePosition = new Vector3(0, 0, 0);
    }

    static GameObject[] Crystals
    {
        get { return Find<Create_Crystals>("CrystalControl").crystal_list; }
    }

    static string Look(GameObject crystal)
    {
        return crystal.GetComponent<MeshRenderer>().materials[0].name;
    }

    /// <summary>
    /// The pixel goes straight to Click unrounded, so the pointer lands right under the crystal,
    /// well within the about 0.17 of ground reach that touches it.
    /// </summary>
    static void ClickOn(GameObject crystal)
    {
        Vector3 pixel = Camera.main.WorldToScreenPoint(crystal.transform.position);
        Click(pixel.x, pixel.y);
    }

    // Countdown and playback, until the checker takes the clicks; returns the sequence.
    static int[] PlayBack(Action eachFrame = null)
    {
        // 155 frames, past the three-second countdown; the loop's 2000-frame bound (40 s) keeps a
        // flasher that never turns off from hanging the test.
        Wait(3.1f);
        for (int frame = 0; frame < 2000 && Find<SequenceFlasher>("CrystalControl").enabled; frame++)
        {
            Engine.RunFrame();
            eachFrame?.Invoke();
        }
        OrderRandomized order = Find<OrderRandomized>("CrystalControl");
        // Only the first RandomizeLen entries of RandomizeList make up the round's sequence.
        return order.RandomizeList.Take(order.RandomizeLen).ToArray();
    }

    [Fact]
    public void Crystals_stand_in_two_rings()
    {
        Engine.RunFrame();
        // Distinct positions rounded to 3 places show that no two of the 20 crystals share a spot.
        Assert.Equal(20, Crystals.Select(c => (Math.Round(c.transform.position.x, 3), Math.Round(c.transform.position.z, 3))).Distinct().Count());
        for (int i = 0; i < 20; i++)
        {
            Vector3 position = Crystals[i].transform.position;
            // The first ten stand on a ring of radius 0.75 and the next ten on radius 0.35, all at
            // height 0.25.
            Assert.Equal(i < 10 ? 0.75 : 0.35, Math.Sqrt(position.x * position.x + position.z * position.z), 3);
            Assert.Equal(0.25, position.y, 3);
        }

        // With no prefab nothing is placed; the sequence, which reads the list, is left off.
        GameScene.Build();
        // The prefab is cleared before the first frame, so the placement that starts in that frame
        // finds none.
        Find<Create_Crystals>("CrystalControl").Crystal = null;
        Find<OrderRandomized>("CrystalControl").enabled = false;
        Engine.RunFrame();
        Assert.Null(Crystals);
        Assert.False(Find<Create_Crystals>("CrystalControl").CrystalPlacementDone);
    }

    [Fact]
    public void Sequence_grows_by_one_without_repeats_up_to_its_limits()
    {
        Find<Create_Crystals>("CrystalControl").max_crystals = 5;
        Engine.RunFrame();
        OrderRandomized order = Find<OrderRandomized>("CrystalControl");
        // The tenth crystal is the last.
        foreach (int length in new[] { 5, 6, 7, 8, 9, 10, 10 })
        {
            Assert.Equal(length, order.RandomizeLen);
            Assert.Equal(length, order.RandomizeList.Take(length).Distinct().Count());
            Assert.All(order.RandomizeList.Take(length), index => Assert.InRange(index, 0, 9));
            // Each pass asks for a new round and runs one frame; the expected lengths rise by one
            // and then hold at 10.
            order.Randomize = true;
            Engine.RunFrame();
        }
        // Lowering the limit clips the next round from 10 down to 7.
        order.RandomizeLenMax = 7;
        order.Randomize = true;
        Engine.RunFrame();
        Assert.Equal(7, order.RandomizeLen);
    }

    [Fact]
    public void Countdown_holds_play_for_three_seconds()
    {
        // 145 frames and then 10 more bracket the three-second countdown: 2.9 s is too early, 3.1
        // s is late enough.
        Wait(2.9f);
        Assert.False(Find<SequenceFlasher>("CrystalControl").enabled);
        Assert.False(Find<LevelTimer>("LevelTimer").enabled);
        Wait(0.2f);
        Assert.True(Find<SequenceFlasher>("CrystalControl").enabled);
        Assert.True(Find<LevelTimer>("LevelTimer").enabled);
    }

    [Fact]
    public void Playback_lights_the_sequence_one_at_a_time_then_hands_over()
    {
        List<int> shown = new List<int>();
        int[] sequence = PlayBack(() =>
        {
            int[] lit = Enumerable.Range(0, 20).Where(i => Look(Crystals[i]) == "lit").ToArray();
            Assert.True(lit.Length <= 1);
            // Consecutive frames with the same lit crystal count once; a sequence never repeats an
            // index, so nothing real is merged.
            if (lit.Length == 1 && (shown.Count == 0 || shown[^1] != lit[0]))
                shown.Add(lit[0]);
        });
        Assert.Equal(sequence, shown);
        Assert.True(Find<SequenceChecker>("CrystalControl").enabled);
        Assert.False(Find<SequenceFlasher>("CrystalControl").enabled);
    }

    [Fact]
    public void Checker_scores_hits_charges_misses_and_starts_the_next_round()
    {
        int[] sequence = PlayBack();
        ScoreCounter score = Find<ScoreCounter>("LevelTimer");
        LevelTimer timer = Find<LevelTimer>("LevelTimer");
        ClickOn(Crystals[sequence[0]]);
        Assert.Equal(100, score.Score);
        Assert.Equal("hit", Look(Crystals[sequence[0]]));

        float before = timer.TimeLeft;
        // Pixel (50, 50) is ground point (-1.17, -0.83), about 1.43 from the centre, beyond every
        // crystal's reach, so the click is a miss.
        Click(50, 50);
        Assert.Equal(100, score.Score);
        // The miss costs one second of bar; the click's two frames drain 0.04 s more.
        Assert.Equal(before - 1.04 * 980 / 30, timer.TimeLeft, 0.01);

        foreach (int next in sequence.Skip(1))
            ClickOn(Crystals[next]);
        // One more frame after the last hit lets the round end: every crystal turns red and the
        // timer stops.
        Engine.RunFrame();
        Assert.Equal(100 * sequence.Length, score.Score);
        Assert.All(Crystals, crystal => Assert.Equal("red", Look(crystal)));
        Assert.False(timer.enabled);

        // 2.1 s later the next round plays back one crystal longer, with the bar refilled to 980.
        Wait(2.1f);
        Assert.True(Find<SequenceFlasher>("CrystalControl").enabled);
        Assert.Equal(sequence.Length + 1, Find<OrderRandomized>("CrystalControl").RandomizeLen);
        Assert.Equal(980, Find<RectTransform>("TimeBar").sizeDelta.x);
    }

    [Fact]
    public void Empty_time_bar_ends_the_game()
    {
        // 200 frames: 3 s of countdown, then about 1 s of timer at 980/30 ≈ 32.7 per second, which
        // leaves about 947.
        Wait(4);
        LevelTimer timer = Find<LevelTimer>("LevelTimer");
        Assert.InRange(timer.TimeLeft, 900, 979);
        Assert.Equal(timer.TimeLeft, Find<RectTransform>("TimeBar").sizeDelta.x);

        // The full bar lasts 30 s at that rate, so this runs it empty.
        Wait(30);
        Assert.True(Find<UnityEngine.UI.Text>("GameOver").enabled);
        Assert.False(timer.enabled);
        Assert.All(Crystals, crystal => Assert.Equal(0, crystal.GetComponent<Light>().intensity));
        Assert.False(Find<SequenceChecker>("CrystalControl").enabled);
        Assert.True(Find<MouseWait>("CrystalControl").enabled);
    }

    [Fact]
    public void Click_after_game_over_starts_a_new_game()
    {
        // A delay other than the default, as set in the editor, holds for the restart too.
        Find<StartDelay>("CrystalControl").TimeDelay = 2;
        int[] sequence = PlayBack();
        ClickOn(Crystals[sequence[0]]);
        Wait(30);
        // The miss click lands while MouseWait waits, and the extra frame lets the new game set
        // itself up.
        Click(50, 50);
        Engine.RunFrame();
        Assert.Equal(0, Find<ScoreCounter>("LevelTimer").Score);
        Assert.False(Find<UnityEngine.UI.Text>("GameOver").enabled);
        Assert.Equal(2, Find<OrderRandomized>("CrystalControl").RandomizeLen);
        Assert.Equal(0, Find<SequenceChecker>("CrystalControl").next_crystal_index);
        Assert.All(Crystals, crystal => Assert.Equal(("idle", 0.25f), (Look(crystal), crystal.GetComponent<Light>().intensity)));
        Assert.Equal(1, Crystals[sequence[0]].GetComponent<Light>().color.g);

        // 95 frames and then 10 more bracket the two-second delay set above, now applied to the
        // restart.
        Wait(1.9f);
        Assert.False(Find<SequenceFlasher>("CrystalControl").enabled);
        Wait(0.2f);
        Assert.True(Find<SequenceFlasher>("CrystalControl").enabled);
    }

    [Fact]
    public void Score_text_shows_the_score()
    {
        Find<ScoreCounter>("LevelTimer").Score = 700;
        Engine.RunFrame();
        Assert.Equal("Score: 700", Find<UnityEngine.UI.Text>("LevelTimer").text);
    }

    [Fact]
    public void Pointer_follows_the_mouse_and_escape_quits()
    {
        // The camera sees 300 pixels to a unit about the screen's middle, (400, 300).
        Input.mousePosition = new Vector3(500, 400, 0);
        Engine.RunFrame();
        Vector3 pointer = GameObject.FindGameObjectWithTag("MousePointer").transform.position;
        // (500 − 400) / 300 and (400 − 300) / 300 give 0.333 on x and z, with the pointer on the
        // ground at y 0.
        Assert.Equal((0.333, 0, 0.333), (Math.Round(pointer.x, 3), pointer.y, Math.Round(pointer.z, 3)));

        bool quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        Input.keyDown = KeyCode.Escape;
        Engine.RunFrame();
        // The event is static, so the handler is removed before the next test runs.
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void Crystals_spin_about_their_vertical_axis()
    {
        Wait(0.04f);
        Quaternion[] before = Crystals.Select(crystal => crystal.transform.rotation).ToArray();
        Wait(2);
        for (int i = 0; i < 20; i++)
        {
            Quaternion after = Crystals[i].transform.rotation;
            Assert.NotEqual(before[i], after);
            // The local y axis still lies along world vertical, pointing down, so the turning
            // leaves that axis in place.
            Assert.Equal(-1, (after * new Vector3(0, 1, 0)).y, 4);
        }
    }

    [Fact]
    public void Pointer_records_the_crystal_it_touches()
    {
        Engine.RunFrame();
        // The stub's screen point carries a depth of 9.75 in z, which ScreenPointToRay ignores.
        Input.mousePosition = Camera.main.WorldToScreenPoint(Crystals[7].transform.position);
        Engine.RunFrame();
        Assert.Same(Crystals[7], Find<ColliderScript>("MousePointer").hit);
    }
}
