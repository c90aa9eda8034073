/*
 * Destroys itself once it falls a type-dependent distance below the Player-tagged object: 8 units
 * for types 0 and 4, 16 for type 1, and 24 for type 2. Objects of any other type are never
 * destroyed here. The player is found once in Start, so it must already exist then.
 */
using UnityEngine;

public class Destroy_BG : MonoBehaviour
{
    public int type;
    GameObject Karakter;
    private void Start()
    {
        // Every type except 4 logs the shared spawner value.
        if (type != 4)
            Debug.Log("Data SPawner" + Data.Data_Spawner);
        Karakter = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
            if (type == 0 || type == 4)
            {
                if (transform.position.y <= Karakter.transform.position.y - 8)
                {
                    Debug.Log("hancur boi");
                    Destroy(gameObject);
                }
            }

            if (type == 1)
            {
                // Example: with the player at y 30, a type 1 object is destroyed once its y is 14
                // or lower.
                if (transform.position.y <= Karakter.transform.position.y - 16)
                {
                    Debug.Log("hancur boi");
                    Destroy(gameObject);
                }
            }

            if (type == 2)
            {
                if (transform.position.y <= Karakter.transform.position.y - 24)
                {
                    Debug.Log("hancur boi");
                    Destroy(gameObject);
                }
            }
    }
        
}
