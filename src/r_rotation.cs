/*
 * Spins the object around the axis named by arah at nilai degrees per second. Objects tagged
 * "Particle" always spin, while all other objects spin only while GameSystem reports the game as
 * active. When random is set, a coin flip at Start fixes the direction for that instance, and an
 * arah other than "x", "y" or "z" leaves the object still.
 */
using UnityEngine;

public class r_rotation : MonoBehaviour
{
    [SerializeField] public float nilai;
    public string arah;
    public bool random;
    int rand;
    void Start()
    {
        // Integer Random.Range leaves out its upper bound, so this gives 0 or 1, and a 1 reverses
        // the z spin.
        rand = Random.Range(0,2);
    }

    void FixedUpdate()
    {
        if(gameObject.CompareTag("Particle")) {
            if(arah == "x") {
                transform.Rotate(Time.deltaTime * nilai, 0 , 0);
            } else if(arah == "y") {
                transform.Rotate(0,Time.deltaTime * nilai,0);       
            } else if(arah == "z") {
                if(random) {
                     if(rand == 0) {
                        transform.Rotate(0,0, Time.deltaTime * nilai); 
                    } else {
                        transform.Rotate(0,0, Time.deltaTime * -nilai); 
                    }
                } else {
                    transform.Rotate(0,0, Time.deltaTime * nilai);      
                }


            }
        } else if(GameSystem.Instance.GameActive) {
            // These steps match the particle branch above but stop whenever GameActive is off, as
            // during turbo, after death or while paused.
            if(arah == "x") {
                transform.Rotate(Time.deltaTime * nilai, 0 , 0);
            } else if(arah == "y") {
                transform.Rotate(0,Time.deltaTime * nilai,0);       
            } else if(arah == "z") {
                if(random) {
                     if(rand == 0) {
                        transform.Rotate(0,0, Time.deltaTime * nilai); 
                    } else {
                        transform.Rotate(0,0, Time.deltaTime * -nilai); 
                    }
                } else {
                    transform.Rotate(0,0, Time.deltaTime * nilai);      
                }
            }       
        }
    }
}
