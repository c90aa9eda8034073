/*
 * On start, loads the fruit count, marks "char_0" as owned so the first character is always
 * available, hides every Guinya panel and shows the stored best score. On the first run, it also
 * opens panel 0 after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuSystem : MonoBehaviour
{
    public GameObject[] Guinya;
 
    public Text teksscore;
    void Start()
    {
        Data.Fruits_save = PlayerPrefs.GetInt("fruit");
        PlayerPrefs.SetInt("char_0", 2);
        for (int i = 0; i < Guinya.Length; i++)
        {
            Guinya[i].active = false;
        }
        
        
        // A nonzero "GDPR" value means the panel was already shown. Otherwise the key is set to 1
        // first, so the delayed panel appears only once.
        if (PlayerPrefs.GetInt("GDPR") != 0)
        {
        }
        else if (PlayerPrefs.GetInt("GDPR") < 1)
        {
            
            PlayerPrefs.SetInt("GDPR", 1);
            StartCoroutine(Show_UI_GDPR());
        }

        teksscore.text = (PlayerPrefs.GetInt("score")).ToString();
    }

    public void btn_show_ui(int i)
    {
        Music_Singleton.Instance.s_play(0);
        Guinya[i].active = true;
    }

    public void btn_rateus()
    {
        string ID_App = Application.identifier;
        Music_Singleton.Instance.s_play(0);
        Application.OpenURL("market://details?id=" + ID_App);
    }

    private IEnumerator Show_UI_GDPR()
    {
        yield return new WaitForSeconds(1.2f);
        Debug.Log("active");
        // Reaches the panel through the scene object named MainMenuSystem, so an object with that
        // name and this component must exist.
        GameObject.Find("MainMenuSystem").GetComponent<MainMenuSystem>().Guinya[0].active = true;
    }
}
