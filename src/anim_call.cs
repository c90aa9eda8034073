/*
 * Button handler that plays click sound 0, then plays the named clip on this object's Animation.
 */
using UnityEngine;

public class anim_call : MonoBehaviour
{
    private Animation anim;
    // Use this for initialization
    void Start()
    {
        anim = this.GetComponent<Animation>();
    }

    public void btn_cal_animation(string i)
    {
        Music_Singleton.Instance.s_play(0);
        this.GetComponent<Animation>().Play(i);
    }
}
