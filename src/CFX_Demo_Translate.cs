/*
 * Start sets local euler angles to random 0–360 values masked by rotation, so the default of
 * forward randomizes only z. Update moves along axis in local space.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{	
	public float speed = 30.0f;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;
    
    Vector3 dir;
    
    void Start ()
    {
        dir = new Vector3(Random.Range(0,360.0f), Random.Range(0,360.0f), Random.Range(0,360.0f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }
    
    void Update ()
    {
        transform.Translate(axis*speed*Time.deltaTime, Space.Self);
    }
}
