/*
 * Gives the object a random sprite from SpriteList, draws it at sorting order 2, and spins it at a
 * random whole speed from 30 to 99 degrees per second. A coin flip at Start picks the direction.
 */
using UnityEngine;

public class Sprite_Randomizer : MonoBehaviour
{
    public Sprite[] SpriteList;

    [Header("Rotation Randomizer")]
    public bool Angle_Right;
    private float SpinSpeed;


    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = SpriteList[Random.Range(0,SpriteList.Length)];
        GetComponent<SpriteRenderer>().sortingOrder = 2;
        //Random data
        SpinSpeed = Random.Range(30,100); 
        if(Random.Range(0,2) == 0) {
            Angle_Right = true;
        }  else {
            Angle_Right = false;
        } 
    }

    void FixedUpdate()
    {
        //Rotation spawner
        if(Angle_Right) {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so SpinSpeed works
            // out as degrees per second.
            transform.Rotate(0,0, SpinSpeed * Time.deltaTime);
        }  else {
            transform.Rotate(0,0, -SpinSpeed * Time.deltaTime);
        } 
    }
}
