using UnityEngine;

/// <summary>
/// Keeps Start_Manager's static tables. It sits on the same object as Start_Manager, which sends it
/// "save" from Go and "setStart" from Reset.
/// </summary>
public class Save_Manager : MonoBehaviour
{
    /// <summary>
    /// The tables are static and outlive scene loads, so they are read back only once per launch.
    /// </summary>
    private static bool loaded;

    private void Awake()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        if (PlayerPrefs.HasKey("bestScore"))
        {
            Tables(false);
        }
        else
        {
            setStart();
        }
    }

    private void save()
    {
        Tables(true);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A new game: the six faces and slot 0 of the tops and of the bottoms at level 1, everything
    /// else locked, no balance, nothing selected, and track 0 the only complete one.
    /// </summary>
    private void setStart()
    {
        System.Array.Clear(Start_Manager.I, 0, Start_Manager.I.Length);
        for (int i = 0; i < 6; i++)
        {
            Start_Manager.I[0, i] = 1;
        }
        Start_Manager.I[1, 0] = 1;
        Start_Manager.I[2, 0] = 1;
        System.Array.Clear(Start_Manager.R, 0, Start_Manager.R.Length);
        System.Array.Clear(Start_Manager.sel, 0, Start_Manager.sel.Length);
        System.Array.Clear(Start_Manager.BGM_I, 0, Start_Manager.BGM_I.Length);
        Start_Manager.BGM_I[0] = 8;
        Start_Manager.bestScore = 0;
    }

    /// <summary>
    /// Writes every table value to PlayerPrefs, or reads it back from there.
    /// </summary>
    private void Tables(bool write)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 50; j++)
            {
                Start_Manager.I[i, j] = Value("I_" + i + "_" + j, Start_Manager.I[i, j], write);
            }
        }
        for (int i = 0; i < 2; i++)
        {
            Start_Manager.R[i] = Value("R_" + i, Start_Manager.R[i], write);
        }
        for (int i = 0; i < 4; i++)
        {
            Start_Manager.sel[i] = Value("sel_" + i, Start_Manager.sel[i], write);
        }
        for (int i = 0; i < 31; i++)
        {
            Start_Manager.BGM_I[i] = Value("BGM_I_" + i, Start_Manager.BGM_I[i], write);
        }
        Start_Manager.bestScore = Value("bestScore", Start_Manager.bestScore, write);
    }

    private int Value(string key, int value, bool write)
    {
        if (write)
        {
            PlayerPrefs.SetInt(key, value);
        }
        return PlayerPrefs.GetInt(key);
    }
}
