using UnityEngine;

public class Char_Select : MonoBehaviour
{
    public Sprite[] List_Player;

    public SpriteRenderer Player;
    // Start is called before the first frame update
    void Start()
    {
        // Char_Id indexes List_Player directly, so it must stay within its length.
        Player.sprite = List_Player[Data.Char_Id];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
