using UnityEngine;

public class BGM : MonoBehaviour
{
    public float			bgm_Time;
    public AudioClip        bgm;

    void Awake()
    {
        // Waits one second past the clip's length before the next track starts.
        bgm_Time = bgm.length + 1;
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
