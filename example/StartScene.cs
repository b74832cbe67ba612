// The Start scene, as the engine would load it from the scene file: the objects that src/ looks for or holds in
// fields, with blank placeholders for the art (a sprite is only its name, a texture its slot, a clip its length).
using System.Collections.Generic;
using UnityEngine;

public static class StartScene
{
    /// <summary>Game time of one frame, in seconds.</summary>
    public const float FrameTime = 0.25f;

    /// <summary>Builds the scene and loads it (Awake runs); the first frame runs Start.</summary>
    public static Start_Manager Build()
    {
        var scene = new List<GameObject>();
        GameObject Make(string name)
        {
            var made = new GameObject(name);
            scene.Add(made);
            return made;
        }
        GameObject Sprite(string name)
        {
            var made = Make(name);
            made.AddComponent<UISlicedSprite>().spriteName = name;
            return made;
        }
        UILabel Label(string name) => Make(name).AddComponent<UILabel>();
        GameObject Panel(string name)
        {
            var made = Make(name);
            made.SetActive(false);
            return made;
        }
        GameObject Model(string name)
        {
            var made = Make(name);
            made.AddComponent<SkinnedMeshRenderer>();
            return made;
        }

        var screen = Make("Start_Manager");
        var manager = screen.AddComponent<Start_Manager>();
        screen.AddComponent<Save_Manager>();
        manager.LB_Name = Label("LB_Name");
        for (int i = 0; i < 2; i++)
        {
            manager.LB_R[i] = Label("LB_R" + i);
        }
        for (int i = 0; i < 3; i++)
        {
            manager.LB_S[i] = Label("LB_S" + i);
            manager.index_Sel[i] = Sprite("index_Sel" + i);
        }
        for (int i = 0; i < 12; i++)
        {
            manager.LB_I[i] = Label("LB_I" + i);
            manager.LB_Star[i] = Sprite("LB_Star" + i);
            manager.SP_I[i] = Sprite("SP_I" + i);
            manager.can_Sel[i] = Make("can_Sel" + i);
            manager.can_Lock[i] = Make("can_Lock" + i);
        }
        manager.cardPan = Panel("cardPan");
        manager.BGM_Can = Panel("BGM_Can");
        manager.help_Pan = Panel("help_Pan");
        manager.cardNeed1 = Label("cardNeed1");
        manager.cardNeed2 = Label("cardNeed2");
        manager.cardOwn1 = Label("cardOwn1");
        manager.cardOwn2 = Label("cardOwn2");
        manager.cardImg = Sprite("cardImg");
        manager.BGM_Can1 = Sprite("BGM_Can1");
        manager.BGM_Can2 = Sprite("BGM_Can2");
        manager.BGM_Can3 = Sprite("BGM_Can3");
        manager.model_Face = Model("model_Face");
        manager.model_Up = Model("model_Up");
        manager.model_Lw = Model("model_Lw");
        for (int i = 0; i < 50; i++)
        {
            manager.TEX_1[i] = new Texture { name = "TEX_1_" + i };
            manager.TEX_2[i] = new Texture { name = "TEX_2_" + i };
        }

        // Prefabs: templates held in fields, not in the scene.
        manager.BGM_Pan = new GameObject("BGM_Pan") { tag = "BGM_PAN" };
        var player = manager.BGM_Pan.AddComponent<BGM_Pan>();
        for (int i = 0; i < 21; i++)
        {
            manager.CD_Val[i] = Sprite("CD_Val" + i);
            manager.CD_BT[i] = Sprite("CD_BT" + i);
            var button = manager.CD_BT[i].AddComponent<UIButtonMessage>();
            button.enabled = false;
            button.target = screen;
            button.functionName = "BGM_" + i;
            player.BGM[i] = new GameObject("BGM_" + i) { tag = "BGM" };
            player.BGM[i].AddComponent<BGM>().bgm = new AudioClip { name = "BGM_" + i, length = 3 + i % 4 };
        }

        Make("admob").AddComponent<ADDMOP>();
        Engine.Load("Start", scene.ToArray());
        return manager;
    }

    /// <summary>Lets the given seconds of game time pass, frame by frame.</summary>
    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / FrameTime); frame++)
        {
            Engine.Frame(FrameTime);
        }
    }
}
