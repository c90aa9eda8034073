/*
 * Runs one play session. It holds the score and the GameActive flag that other scripts read
 * through the static Instance, refreshes the score and fruit texts, and drives the pause,
 * game-over and best-score screens. Game_Over and Best_Score only run when passed to
 * StartCoroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class GameSystem : MonoBehaviour
{
    private static GameSystem _instance;

    public static GameSystem Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first GameSystem to wake becomes Instance; a later one leaves it unchanged.
    /// </summary>
    private void Awake()
    {
        //Set instance
        if (_instance == null)
        {
            _instance = this;
        }
    }

    [Header("Game Info")]
    public bool GameActive;
    public bool Char_Turbo;
    public int Score;
    public int Score_Highscore;

    [Header("UI Settings Here")]
    public Text UI_Score;
    public Text UI_GameFinish_Score;
    public Text UI_GameFinish_Highscores;
    public Text UI_Fruits;

    [Header("GUI Settings Here")]
    public GameObject GUI_Paused;
    public GameObject GUI_GameFinish;
    public GameObject GUI_Best;

    [Header("Enemy List Here")]
    public GameObject[] Enemy_Spawn_List;

    [Header("Particle & Object Spawn")]
    public GameObject Spawn_Bomb;
    public GameObject Spawn_Particle;
    public GameObject Spawn_Player;
    public GameObject[] Spawn_Particle_Player;
    
    public GameObject BgMusic;
    public GameObject MusicOnImage;
    public GameObject MusicOffImage;

    void Start()
    {
        Data.Fruits_save = PlayerPrefs.GetInt("fruit");
        // This snapshot of the best score is taken before the session starts. Set_Text may later
        // overwrite the pref, but Best_Score still compares against this value.
        Score_Highscore = PlayerPrefs.GetInt("score");

        Score = 0;
        GameActive = true;
        Set_Text();
    }

    public void Set_Text()
    {
        // Stores the score as the best when it equals or beats the saved one, so the finish
        // highscore text already shows it.
        if (Score >= PlayerPrefs.GetInt("score"))
        {
            PlayerPrefs.SetInt("score", Score);
        }
        UI_Fruits.text = "x " + Data.Fruits_save.ToString();
        UI_Score.text = Score.ToString();
        UI_GameFinish_Score.text = Score.ToString();
        UI_GameFinish_Highscores.text = PlayerPrefs.GetInt("score").ToString();

    }

    public IEnumerator Game_Over()
    {
        Music_Singleton.Instance.s_play(3);
        // The finish panel appears one second after the sound starts.
        yield return new WaitForSeconds(1);
        GUI_GameFinish.active = true;
        SystemCaller.Instance.DisplayADNotify("1");
    }

    public void Btn_Paused()
    {
        Music_Singleton.Instance.s_play(0);
        // Clearing GameActive also keeps camerafollow from starting game over while paused.
        GameActive = false;
        GUI_Paused.active = true;
    }

    public void Btn_Continue()
    {
        Music_Singleton.Instance.s_play(0);
        GameActive = true;
        GUI_Paused.active = false;
    }
   
    public IEnumerator Best_Score()
    {
        // Example: the stored best is 40 at Start and Score is 55. The banner still shows after
        // 1.8 seconds, although Set_Text already saved 55.
        if (Score > Score_Highscore)
        {
            yield return new WaitForSeconds(1.8f);
            Music_Singleton.Instance.s_play(9);
            GUI_Best.active = true;
            GUI_Best.GetComponent<Animation>().Play("Best");
        }
    }

    public void MusicBtn()
    {

        // Flips the shared music flag, then plays or stops this object's AudioSource and swaps the
        // on and off icons to match.
        Music_Singleton.Instance.isMusic = !Music_Singleton.Instance.isMusic;

        if (Music_Singleton.Instance.isMusic == true)
        {
            GetComponent<AudioSource>().Play();
            MusicOnImage.SetActive(true);
            MusicOffImage.SetActive(false);
        }
        else
        {
            GetComponent<AudioSource>().Stop();
            MusicOnImage.SetActive(false);
            MusicOffImage.SetActive(true);
        }

    }
}
