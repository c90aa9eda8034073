/*
 * Each LateUpdate moves the camera only upward, toward cha_1 plus offset, once the Player-tagged
 * object is at least 0.5 above it. If the player drops 5 or more below the camera while GameActive
 * is set, game over starts.
 */
using UnityEngine;

public class camerafollow : MonoBehaviour
{
    public float SmoothSpeed = 0.125f;
    public Transform target;
    public Vector3 offset;
    float offsetX;
    [SerializeField] private Transform cha_1;
    private Camera cam;
    void Start()
    {
        offsetX = offset.x;
        cam = GetComponent<Camera>();
    }
    // Update is called once per frame
    void Update()
    {
    }
    void LateUpdate()
    {
        if (GameObject.FindGameObjectWithTag("Player").transform.position.y >= transform.position.y + .5f)
        {
            // The target set in the Inspector is replaced by cha_1 each time.
            target = cha_1;
            Vector3 desiredPosition = target.position + offset;
            // Each frame closes 12.5% of the gap. Example: camera y 10 and desired y 18 give 11.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, SmoothSpeed);
            transform.position = smoothedPosition;
            // Pins x to 0, so only height and depth follow.
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
        else if (GameObject.FindGameObjectWithTag("Player").transform.position.y <= transform.position.y - 5 && GameSystem.Instance.GameActive == true)
        {
            StartCoroutine(GameSystem.Instance.Game_Over());
            // Cleared right after starting, so the next frame does not start Game_Over a second
            // time.
            GameSystem.Instance.GameActive = false;
        }
    }

}
