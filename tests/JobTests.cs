/*
 * Drives the Start scene from src/ through the scene the example builds, one xUnit fact per job,
 * sending handler names to the manager as the example's command loop does and reading back labels,
 * sprites, static tables and the ad stubs. Open removes the music player and track kept from an
 * earlier test, builds the scene, resets the tables with setStart, applies the test's own table
 * edits and only then runs the first frame, so Start draws from those values. Reopen builds again
 * without resetting, to show what survives a scene load. Two facts run the built example as a
 * separate process in a fresh temporary directory, where PlayerPrefs.txt starts absent.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// Start_Manager's tables and the engine's scene are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, through the Start scene that the example builds, with the rules the jobs
/// rest on grouped into them.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Manager of the most recent Build; every helper below reads its widgets, so Open or Reopen
    /// must come first.
    /// </summary>
    private Start_Manager m;

    [Fact]
    public void Opening_shows_the_tables_and_starts_one_player_an_ad_and_the_CD_buttons()
    {
        Open();
        Assert.Equal("jiyeon 0 0 10 10 10", Labels());
        Assert.Equal(Color.green, Sprite(m.index_Sel[0]).color);
        Assert.Equal(("Face_0", 1f, true), (Sprite(m.SP_I[0]).spriteName, Sprite(m.SP_I[0]).alpha, m.can_Sel[0].activeSelf));
        Assert.Equal("TEX_1_0 TEX_2_0 TEX_2_0", Textures());
        // Track 0 holds 8 after setStart and is the only complete one, so its button shows CD_8,
        // is yellow and takes clicks; track 1 at 0 shows CD_0, white and disabled.
        Assert.Equal(("CD_8", Color.yellow, true), Cd(0));
        Assert.Equal(("CD_0", Color.white, false), Cd(1));
        Assert.True(BannerView.Last.Shown);
        Assert.NotNull(BannerView.Last.Loaded);
        Assert.NotNull(InterstitialAd.Last.Loaded);
        var track = Playing;
        Assert.Equal("BGM_0(Clone)", track.name);

        // LoadLevel drops every object not kept, and Reopen builds a fresh Start scene; finding
        // the same object first under the BGM tag shows the playing track outlived the load.
        Application.LoadLevel("Main");
        Reopen();
        Assert.Same(track, Playing);
    }

    [Fact]
    public void Switching_part_shows_its_page_locks_numbers_stars_and_hidden_cells()
    {
        Open();
        Assert.Equal(0f, Sprite(m.SP_I[6]).alpha);
        Start_Manager.I[1, 33] = 1;
        Start_Manager.sel[1] = 33;
        // Top 33 is on the third page of twelve (33 / 12 = 2), so the first cell shows Up_24 and
        // cell index 9, slot 33, carries the tick.
        Send("Index_2");
        Assert.Equal(Color.green, Sprite(m.index_Sel[1]).color);
        Assert.Equal("Up_24", Sprite(m.SP_I[0]).spriteName);
        Assert.Equal(("", "Star_0", 0.2f, true, false), Cell(0));
        Assert.False(m.can_Lock[8].activeSelf);
        Assert.Equal(("", "Star_0", 0f, false, true), Cell(9));
        Start_Manager.I[2, 14] = 2;
        Start_Manager.sel[2] = 14;
        Send("Index_3");
        Assert.Equal("Low_12", Sprite(m.SP_I[0]).spriteName);
        // Bottom 14 is the third cell of page Low_12; it shows the number 15, one more than the
        // slot, and the star of its level 2.
        Assert.Equal(("15", "Star_2", 1f, false, true), Cell(2));
        Send("Index_1");
        Assert.Equal(("", "Star_0", 1f, false, true), Cell(0));
    }

    [Fact]
    public void Clicking_a_cell_selects_an_owned_item_and_opens_the_card_of_a_locked_top_or_bottom()
    {
        Open();
        for (int part = 0; part < 3; part++)
        {
            Send("Index_" + (part + 1));
            for (int i = 0; i < 12; i++)
            {
                Start_Manager.I[part, i] = 1;
                Send($"I_{i + 1:00}");
                Assert.Equal(i, Start_Manager.sel[part]);
            }
        }
        Send("Index_1");
        Send("I_03");
        Assert.Equal("eunjung", m.LB_Name.text);
        // Face 4 unowned, bottom 5 at 99 and bottom 4 at 0: I_05 on the faces and I_06 on the
        // bottoms must leave the selections at face 2 and bottom 11 with no card open.
        Start_Manager.I[0, 4] = 0;
        Start_Manager.I[2, 5] = 99;
        Start_Manager.I[2, 3] = 2;
        Start_Manager.I[2, 4] = 0;
        Send("I_05");
        Send("Index_3");
        Send("I_06");
        Assert.Equal((2, 11), (Start_Manager.sel[0], Start_Manager.sel[2]));
        Assert.False(m.cardPan.activeSelf);

        Send("I_04");
        Assert.True(m.can_Sel[3].activeSelf);
        // The models show face 2, top 11 left by the loop, and bottom 3.
        Assert.Equal("TEX_1_2 TEX_2_11 TEX_2_3", Textures());
        Assert.Equal("eunjung 0 0 16 16 15", Labels());
        Start_Manager.R[0] = 7;
        // Bottom 4 at level 0 opens the card instead of selecting: selection stays 3, and the card
        // pairs price 100 and 8 with balances 7 and 0.
        Send("I_05");
        Assert.Equal(3, Start_Manager.sel[2]);
        Assert.True(m.cardPan.activeSelf);
        Assert.Equal("100 8 7 0 Low_4", Card());
    }

    [Fact]
    public void Previous_and_next_item_step_over_locked_and_bought_slots_and_wrap()
    {
        Open();
        Send("A_3");
        Assert.Equal("boram", m.LB_Name.text);
        Send("A_4");
        Assert.Equal(0, Start_Manager.sel[0]);
        for (int part = 1; part < 3; part++)
        {
            // Tops and bottoms now have only slots 0, 10 (at 99, the value a purchase writes) and
            // 20 above 0; stepping must skip 10.
            Start_Manager.I[part, 10] = 99;
            Start_Manager.I[part, 20] = 2;
        }
        // Next from top 0 jumps to 20, whose page starts at Up_12, then wraps to 0; previous from
        // 0 wraps back to 20.
        Send("A_6");
        Assert.Equal((20, "Up_12"), (Start_Manager.sel[1], Sprite(m.SP_I[0]).spriteName));
        Send("A_6");
        Assert.Equal((0, "Up_0"), (Start_Manager.sel[1], Sprite(m.SP_I[0]).spriteName));
        Send("A_5");
        Assert.Equal(20, Start_Manager.sel[1]);
        Send("A_8");
        Assert.Equal((20, "Low_12"), (Start_Manager.sel[2], Sprite(m.SP_I[0]).spriteName));
        Send("A_8");
        Assert.Equal(0, Start_Manager.sel[2]);
        Send("A_7");
        Assert.Equal(20, Start_Manager.sel[2]);
    }

    [Fact]
    public void Previous_and_next_page_wrap_within_the_parts_last_page()
    {
        Open();
        Send("A_1");
        Send("A_2");
        Assert.Equal("Face_0", Sprite(m.SP_I[0]).spriteName);
        Send("Index_2");
        // Tops have pages at 0, 12 and 24: previous from the first wraps to 24, and next twice
        // goes 24, 0, 12.
        Send("A_1");
        Assert.Equal("Up_24", Sprite(m.SP_I[0]).spriteName);
        Send("A_2");
        Send("A_2");
        Assert.Equal("Up_12", Sprite(m.SP_I[0]).spriteName);
    }

    [Fact]
    public void Stats_add_the_slots_thirds_its_remainder_and_the_level_of_top_and_bottom()
    {
        Open();
        Start_Manager.I[1, 7] = 3;
        Start_Manager.sel[1] = 7;
        Start_Manager.I[2, 5] = 1;
        Start_Manager.sel[2] = 5;
        Send("Index_2");
        // Top slot 7 at level 3 gives 10/9/9, bottom slot 5 at level 1 gives 7/7/6.
        Assert.Equal("jiyeon 0 0 17 16 15", Labels());
        Assert.Equal(new[] { 17, 16, 15 }, Start_Manager.S_TOT);
    }

    [Fact]
    public void The_card_buys_only_when_both_balances_cover_the_price_and_closes()
    {
        Open();
        Start_Manager.R[0] = 340;
        Start_Manager.R[1] = 32;
        Send("Index_2");
        Send("A_2");
        Send("I_05");
        Assert.Equal("340 32 340 32 Up_16", Card());
        // Buying writes 99 into the slot, closes the card and spends both balances to 0.
        Send("card_A");
        Assert.Equal((99, false, "0 0"), (Start_Manager.I[1, 16], m.cardPan.activeSelf, m.LB_R[0].text + " " + m.LB_R[1].text));

        Send("I_06");
        // Top 17's card stays open with no purchase while only one balance covers the price,
        // whichever one it is.
        Start_Manager.R[0] = 1000;
        Send("card_A");
        Start_Manager.R[0] = 0;
        Start_Manager.R[1] = 1000;
        Send("card_A");
        Assert.Equal((0, true, 0, 1000), (Start_Manager.I[1, 17], m.cardPan.activeSelf, Start_Manager.R[0], Start_Manager.R[1]));
        Send("card_C");
        Assert.False(m.cardPan.activeSelf);
    }

    [Fact]
    public void The_playlist_plays_only_complete_tracks_each_for_its_length_and_a_second()
    {
        Open(() =>
        {
            // Only tracks 2 and 5 hold 8, so the playlist alternates between them; StartScene
            // gives track 2 a length of 5 s and track 5 of 4 s.
            Start_Manager.BGM_I[0] = 0;
            Start_Manager.BGM_I[2] = 8;
            Start_Manager.BGM_I[5] = 8;
        });
        for (int n = 0; n < 4; n++)
        {
            var track = Playing;
            Assert.Contains(track.name, new[] { "BGM_2(Clone)", "BGM_5(Clone)" });
            // For track 2, 5 + 1 - 0.25 = 5.75 s is 23 frames and keeps it playing; the next frame
            // reaches 6 s and must swap tracks and destroy the old one.
            StartScene.Wait(track.GetComponent<BGM>().bgm.length + 1 - StartScene.FrameTime);
            Assert.Same(track, Playing);
            StartScene.Wait(StartScene.FrameTime);
            Assert.NotEqual(track.name, Playing.name);
            Assert.Null(GameObject.Find(track.name));
        }
    }

    [Fact]
    public void A_CD_button_plays_its_complete_track_at_once_and_the_playlist_goes_on_from_it()
    {
        Open(() => Start_Manager.BGM_I[3] = 8);
        Click(3);
        var track = Playing;
        Assert.Equal("BGM_3(Clone)", track.name);
        // Track 4 is incomplete, so its button stays disabled and the click changes nothing.
        Click(4);
        Assert.Same(track, Playing);
        // The next complete track after 3 is found only by wrapping round to track 0.
        StartScene.Wait(track.GetComponent<BGM>().bgm_Time);
        Assert.Equal("BGM_0(Clone)", Playing.name);
    }

    [Fact]
    public void The_music_panel_opens_and_closes_and_the_chosen_category_stays_green()
    {
        Open();
        Send("BGM_Open");
        Assert.True(m.BGM_Can.activeSelf);
        Send("BGM_Close");
        Assert.False(m.BGM_Can.activeSelf);
        for (int tab = 0; tab < 3; tab++)
        {
            Send("BGM_Ca" + (tab + 1));
            Assert.Equal(tab, Array.FindIndex(Tabs(), c => c == Color.green));
            Assert.Equal(2, Tabs().Count(c => c == Color.white));
        }
        Send("BGM_Ca2");
        // Reopen skips setStart, so BGM_Ca2's green must come from state that outlives a scene
        // build.
        Reopen();
        Assert.Equal(new[] { Color.white, Color.green, Color.white }, Tabs());
    }

    [Fact]
    public void Help_shows_its_panel()
    {
        Open();
        Send("lookHelp");
        Assert.True(m.help_Pan.activeSelf);
    }

    [Fact]
    public void Go_hides_the_banner_saves_and_loads_Main_while_the_music_goes_on()
    {
        // Removing the file leaves the check below seeing only what this Go writes.
        File.Delete("PlayerPrefs.txt");
        Open();
        Send("I_05");
        var track = Playing;
        Send("Go");
        Assert.False(BannerView.Last.Shown);
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Contains("sel_0=4", File.ReadAllLines("PlayerPrefs.txt"));
        // The kept track plays on in Main, and after its bgm_Time another follows.
        Assert.Same(track, Playing);
        StartScene.Wait(track.GetComponent<BGM>().bgm_Time);
        Assert.NotSame(track, Playing);
    }

    [Fact]
    public void Reset_puts_the_start_values_back_on_screen()
    {
        Open();
        Send("I_04");
        // Selection, a balance and face 1's ownership change; Reset must restore the start labels
        // and face 1's full alpha.
        Start_Manager.R[0] = 50;
        Start_Manager.I[0, 1] = 0;
        Send("Reset");
        Assert.Equal("jiyeon 0 0 10 10 10", Labels());
        Assert.Equal(1f, Sprite(m.SP_I[1]).alpha);
    }

    [Fact]
    public void Fire3_ends_the_program_at_once()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        // Only the opening printout appears: lookHelp never runs, and the exit code is nonzero.
        var (output, exitCode) = Launch(dir, "Fire3\nlookHelp\n");
        Assert.Single(output.Split('\n'), l => l.StartsWith("---- level"));
        Assert.NotEqual(0, exitCode);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void The_banner_hides_and_shows_on_message()
    {
        Open();
        var admob = GameObject.Find("admob");
        admob.SendMessage("hide", SendMessageOptions.RequireReceiver);
        Assert.False(BannerView.Last.Shown);
        admob.SendMessage("show", SendMessageOptions.RequireReceiver);
        Assert.True(BannerView.Last.Shown);
    }

    [Fact]
    public void The_next_launch_shows_what_Go_saved_and_the_first_the_start_values()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        // The empty directory gives the start values (jiyeon); I_04 and Go save face 3, which the
        // second launch in the same directory opens on (soyeon).
        Assert.StartsWith("---- level Start\nname jiyeon ", Launch(dir, "I_04\nGo\n").output);
        Assert.StartsWith("---- level Start\nname soyeon ", Launch(dir, "").output);
        Directory.Delete(dir, true);
    }

    /// <summary>Loads the scene with setStart's values, and what the test writes, before its first frame.</summary>
    private void Open(Action tables = null)
    {
        // Kept player and track from an earlier test would stay in the scene and be found first by
        // Playing; Destroy of null does nothing in the engine stub.
        UnityEngine.Object.Destroy(GameObject.Find("BGM_Pan(Clone)"));
        UnityEngine.Object.Destroy(Playing);
        m = StartScene.Build();
        // Save_Manager reads the tables once per process, so each test resets them itself.
        Send("setStart");
        tables?.Invoke();
        Engine.Frame(0);
    }

    private void Reopen()
    {
        m = StartScene.Build();
        Engine.Frame(0);
    }

    private void Send(string handler) => m.gameObject.SendMessage(handler, SendMessageOptions.RequireReceiver);
    private void Click(int cd) => m.CD_BT[cd].SendMessage("OnClick", SendMessageOptions.RequireReceiver);

    private static GameObject Playing => GameObject.FindGameObjectWithTag("BGM");
    private static UISlicedSprite Sprite(GameObject o) => o.GetComponent<UISlicedSprite>();

    /// <summary>
    /// Name, both balances and the three stats, e.g. jiyeon 0 0 10 10 10 after setStart.
    /// </summary>
    private string Labels() => string.Join(" ", new[] { m.LB_Name, m.LB_R[0], m.LB_R[1], m.LB_S[0], m.LB_S[1], m.LB_S[2] }.Select(l => l.text));
    private string Card() => string.Join(" ", new[] { m.cardNeed1, m.cardNeed2, m.cardOwn1, m.cardOwn2 }.Select(l => l.text)) + " " + Sprite(m.cardImg).spriteName;
    private string Textures() => string.Join(" ", new[] { m.model_Face, m.model_Up, m.model_Lw }.Select(o => o.GetComponent<SkinnedMeshRenderer>().material.mainTexture.name));
    private Color[] Tabs() => new[] { m.BGM_Can1, m.BGM_Can2, m.BGM_Can3 }.Select(o => Sprite(o).color).ToArray();

    private (string, Color, bool) Cd(int i) =>
        (Sprite(m.CD_Val[i]).spriteName, Sprite(m.CD_BT[i]).color, m.CD_BT[i].GetComponent<UIButtonMessage>().enabled);

    private (string, string, float, bool, bool) Cell(int i) =>
        (m.LB_I[i].text, Sprite(m.LB_Star[i]).spriteName, Sprite(m.SP_I[i]).alpha, m.can_Lock[i].activeSelf, m.can_Sel[i].activeSelf);

    /// <summary>Runs the built example in its own working directory, its input typed on standard input.</summary>
    private static (string output, int exitCode) Launch(string dir, string input)
    {
        // The working directory decides where this run's PlayerPrefs.txt lives.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using var process = Process.Start(start);
        process.StandardInput.Write(input);
        // Closing input makes ReadLine return null, ending the example's loop if no command ended
        // it first.
        process.StandardInput.Close();
        if (!process.WaitForExit(30000))
        {
            process.Kill();
        }
        return (process.StandardOutput.ReadToEnd(), process.ExitCode);
    }
}
