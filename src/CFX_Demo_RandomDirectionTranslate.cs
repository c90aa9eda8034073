/*
 * Start builds a direction from three random 0–360 values, normalizes it, scales it per component
 * by axis and adds baseDir. Update then moves along it in local space.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30.0f;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;
    
    Vector3 dir;
    
    void Start ()
    {
        dir = new Vector3(Random.Range(0,360.0f), Random.Range(0,360.0f), Random.Range(0,360.0f)).normalized;
        // With the default axis of forward, only the z component survives the scaling.
        dir.Scale(axis);
        dir += baseDir;
    }
    
    void Update ()
    {
        transform.Translate(dir*speed*Time.deltaTime);
        if (gravity)
            transform.Translate(Physics.gravity*Time.deltaTime);
    }
}
