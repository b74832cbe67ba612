// The start: loads the Start scene, runs its first frame, then takes one command a line from standard input
// and prints the screen after each. See README.md for the commands.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Build runs Awake; the zero-length frame then runs every Start, so the first printout
        // already shows the tables.
        var manager = StartScene.Build();
        Engine.Frame(0);
        Print(manager);
        string line;
        // Stops once a command has moved the game to another level, as Go does with Main, or when
        // input ends.
        while (Application.loadedLevelName == "Start" && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Worked out before the branches: the index of the CD button whose message name equals
            // the first word, so BGM_3 gives 3, or -1 when none matches.
            int button = Array.FindIndex(manager.CD_BT, b => b != null && b.GetComponent<UIButtonMessage>().functionName == words[0]);
            // "wait 2" lets 2 seconds pass, which Wait rounds to 2 / 0.25 = 8 frames; other
            // two-word lines fall through.
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                StartScene.Wait(seconds);
            }
            else if (words.Length == 2)
            {
                // "object message" reaches objects other than the manager, such as hide and show
                // on admob.
                var target = GameObject.Find(words[0]);
                if (target == null)
                {
                    Console.WriteLine("No object is named " + words[0]);
                }
                target?.SendMessage(words[1], SendMessageOptions.RequireReceiver);
            }
            else if (words[0] == "Fire3")
            {
                // The press counts only in the next frame, so one frame runs here; the tests
                // expect it to end the process before another printout.
                Engine.Press("Fire3");
                Engine.Frame(StartScene.FrameTime);
            }
            else if (words[0].StartsWith("card_") && !manager.cardPan.activeSelf)
            {
                Console.WriteLine("The unlock card is not shown");
            }
            else if (button >= 0)
            {
                // A CD word goes through its button, not straight to the manager, so it does
                // nothing while that button's UIButtonMessage is disabled.
                manager.CD_BT[button].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Any other word is a handler name on the manager; an unknown one prints
                // SendMessage's no-receiver line.
                manager.gameObject.SendMessage(words[0], SendMessageOptions.RequireReceiver);
            }
            Print(manager);
        }
    }

    /// <summary>
    /// Once another level is loaded only the level line and the music and banner line are printed.
    /// </summary>
    private static void Print(Start_Manager m)
    {
        Console.WriteLine("---- level " + Application.loadedLevelName);
        if (Application.loadedLevelName == "Start")
        {
            string[] parts = { "faces", "tops", "bottoms" };
            Console.WriteLine($"name {m.LB_Name.text}   balances {m.LB_R[0].text} {m.LB_R[1].text}   stats {m.LB_S[0].text} {m.LB_S[1].text} {m.LB_S[2].text}");
            // The part is the index of the green tab among faces, tops and bottoms.
            Console.WriteLine($"part {parts[Array.FindIndex(m.index_Sel, Green)]}   model {Texture(m.model_Face)} {Texture(m.model_Up)} {Texture(m.model_Lw)}");
            for (int i = 0; i < 12; i++)
            {
                var cell = Sprite(m.SP_I[i]);
                Console.WriteLine($"  I_{i + 1:00}  {cell.spriteName,-7} alpha {cell.alpha.ToString(CultureInfo.InvariantCulture),-3}  [{m.LB_I[i].text,2}]  {Sprite(m.LB_Star[i]).spriteName}"
                    + (m.can_Lock[i].activeSelf ? "  lock" : "") + (m.can_Sel[i].activeSelf ? "  tick" : ""));
            }
            if (m.cardPan.activeSelf)
            {
                Console.WriteLine($"card {Sprite(m.cardImg).spriteName}: price {m.cardNeed1.text} {m.cardNeed2.text}, balances {m.cardOwn1.text} {m.cardOwn2.text} (card_A buys, card_C closes)");
            }
            // E.g. BGM_0:CD_8:yellow:answers at the start: value sprite, a yellow button, an
            // enabled UIButtonMessage.
            Console.WriteLine("CD buttons: " + string.Join(" ", Enumerable.Range(0, 21).Select(i =>
                $"BGM_{i}:{Sprite(m.CD_Val[i]).spriteName}" + (Sprite(m.CD_BT[i]).color == Color.yellow ? ":yellow" : "")
                + (m.CD_BT[i].GetComponent<UIButtonMessage>().enabled ? ":answers" : ""))));
            // With no green tab FindIndex gives -1, printed as BGM_Ca0.
            Console.WriteLine($"music panel {Shown(m.BGM_Can)}   category tab BGM_Ca{Array.FindIndex(new[] { m.BGM_Can1, m.BGM_Can2, m.BGM_Can3 }, Green) + 1}   help {Shown(m.help_Pan)}");
        }
        var track = GameObject.FindGameObjectWithTag("BGM");
        // BannerView.Last is the newest banner created.
        Console.WriteLine($"playing {track?.name ?? "nothing"}   banner {(BannerView.Last.Destroyed ? "destroyed" : BannerView.Last.Shown ? "shown" : "hidden")}");
    }

    private static UISlicedSprite Sprite(GameObject o) => o.GetComponent<UISlicedSprite>();
    private static bool Green(GameObject o) => Sprite(o).color == Color.green;
    private static string Shown(GameObject o) => o.activeSelf ? "shown" : "hidden";
    private static string Texture(GameObject o) => o.GetComponent<SkinnedMeshRenderer>().material.mainTexture.name;
}
