/*
 * Every half second after it is enabled, checks whether the particle system or any child system is
 * still alive. Once all have finished, it deactivates the object if OnlyDeactivate is set, and
 * otherwise destroys it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate; 
    
	void OnEnable()
    {
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive ()
    {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		while(ps != null)
        {
			yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true))
            {                
                if(OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(this.gameObject); 
                break;
            }
		}
	}
}
