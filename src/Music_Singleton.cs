/*
 * Holds the scene's sound clips in suara and plays one by index through the AudioSource on the
 * same object; Instance is the first one to run Awake while no live one is set.
 */
using UnityEngine;

public class Music_Singleton : MonoBehaviour
{
    private static Music_Singleton _instance;

    public static Music_Singleton Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        //Set instance
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public bool isMusic = true;
    public AudioClip[] suara;

    public void s_play(int i)
    {
        GetComponent<AudioSource>().PlayOneShot(suara[i]);
    }
}
