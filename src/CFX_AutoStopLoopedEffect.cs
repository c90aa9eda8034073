/*
 * Counts effectDuration down from each enable. When it reaches zero, it stops the particle system
 * and its children and disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    
    float d;
    
    void OnEnable()
    {
        d=effectDuration;
    }

    void Update ()
    {
        // The d>0 guard makes the stop run once per enable and not on every later frame.
        if (d>0)
        {
            d-=Time.deltaTime;
            if (d<=0)
            {
                GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate translate = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translate!=null)
                    translate.enabled=false;
            }
        }
    }
}
