/*
 * Plays background music in a shuffled order that persists across scene loads. shuffle fills the
 * first 21 CDShuffle slots with 0 to 20 and scrambles them; play destroys any object tagged BGM,
 * spawns the next eligible prefab and reschedules itself after that clip's bgm_Time; playCD moves
 * a chosen track to the front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGM_Pan : MonoBehaviour
{
    public GameObject[] BGM = new GameObject[31];
    private int[] CDShuffle = new int[31];
    private int     BGM_Sel;

    private float time;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
        shuffle();
        play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void shuffle()
    {
        for (int i = 0; i < 21; i++)
            CDShuffle[i] = i;
        // 500 random pair swaps scramble the order; a pair where rand equals rand2 changes
        // nothing.
        for (int i = 0; i < 500; i++)
        {
            int rand = Random.Range(0, 21);
            int rand2 = Random.Range(0, 21);

            int temp = CDShuffle[rand];
            CDShuffle[rand] = CDShuffle[rand2];
            CDShuffle[rand2] = temp;
        }
    }

    void play()
    {
        GameObject playing = GameObject.FindGameObjectWithTag("BGM");
        if(playing != null)
            Destroy(playing.gameObject);
        // Skips slots whose Start_Manager.BGM_I entry isn't 8, wrapping from slot 20 back to 0.
        while (Start_Manager.BGM_I[CDShuffle[BGM_Sel]] != 8)
        {
            BGM_Sel++;
            if (BGM_Sel >= 21)
                BGM_Sel = 0;
        }
        GameObject bgm = Instantiate(BGM[CDShuffle[BGM_Sel]], transform.position, transform.rotation) as GameObject;
        time = bgm.gameObject.GetComponent<BGM>().bgm_Time;
        // Clearing the earlier wait keeps one pending timer, so a forced play doesn't advance
        // twice.
        StopAllCoroutines();
        StartCoroutine(shuffle_Wait());
        // Moves past the track just started so the next search begins at the following slot.
        BGM_Sel++;
        if (BGM_Sel >= 21)
            BGM_Sel = 0;
    }

    IEnumerator shuffle_Wait()
    {
        yield return new WaitForSeconds(time);
        play();
    }

    void playCD()
    {
        shuffle();
        int i = 0;
        // Finds the slot holding BGM_Play_Val and swaps it into slot 0; with BGM_Sel reset, play
        // tries it first, e.g. value 5 at slot 3 trades places with slot 0.
        while (CDShuffle[i] != Start_Manager.BGM_Play_Val)
            i++;
        int temp = CDShuffle[i];
        CDShuffle[i] = CDShuffle[0];
        CDShuffle[0] = temp;
        BGM_Sel = 0;
        play();
    }
}
