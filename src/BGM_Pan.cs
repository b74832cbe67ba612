using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGM_Pan : MonoBehaviour
{
    public GameObject[] BGM = new GameObject[31];
    private int[] CDShple = new int[31];
    private int     BGM_Sel;

    private float time;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
        shupple();
        play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void shupple()
    {
        for (int i = 0; i < 21; i++)
            CDShple[i] = i;
        for (int i = 0; i < 500; i++)
        {
            int rand = Random.Range(0, 21);
            int rand2 = Random.Range(0, 21);

            int temp = CDShple[rand];
            CDShple[rand] = CDShple[rand2];
            CDShple[rand2] = temp;
        }
    }

    void play()
    {
        // Removes the object tagged BGM so only one track plays at a time.
        GameObject Prefab = GameObject.FindGameObjectWithTag("BGM");
        if(Prefab != null)
            Destroy(Prefab.gameObject);
        // Only tracks whose BGM_I value is 8 play; others are skipped, wrapping after index 20.
        while (Start_Manager.BGM_I[CDShple[BGM_Sel]] != 8)
        {
            BGM_Sel++;
            if (BGM_Sel >= 21)
                BGM_Sel = 0;
        }
        GameObject bgm = Instantiate(BGM[CDShple[BGM_Sel]], transform.position, transform.rotation) as GameObject;
        time = bgm.gameObject.GetComponent<BGM>().bgm_Time;
        // Cancels any pending wait so a jump from playCD doesn't also advance early.
        StopAllCoroutines();
        StartCoroutine(shupple_Wait());
        BGM_Sel++;
        if (BGM_Sel >= 21)
            BGM_Sel = 0;
    }

    IEnumerator shupple_Wait()
    {
        yield return new WaitForSeconds(time);
        play();
    }

    void playCD()
    {
        shupple();
        int i = 0;
        // Moves the chosen track to the front so it plays first.
        while (CDShple[i] != Start_Manager.BGM_Play_Val)
            i++;
        int temp = CDShple[i];
        CDShple[i] = CDShple[0];
        CDShple[0] = temp;
        BGM_Sel = 0;
        play();
    }
}
