/*
 * Each frame, resets world rotation to x and y zero, with z set to Mathf.Sign of the local z angle
 * in degrees.
 */
using UnityEngine;

public class Check_Rotation : MonoBehaviour
{
    public Transform rotasi;

    private void Update()
    {
            float sign = Mathf.Sign(gameObject.transform.localEulerAngles.z);

            gameObject.transform.eulerAngles = new Vector3(0, 0, sign);
    }
}
