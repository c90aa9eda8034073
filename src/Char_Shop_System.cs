/*
 * Shows the shop entry for the character index Shop_System.ID: its name, the fruit count, its
 * sprite taken from Char_Select.List_Player on Char_Refrence, and its buy or select state. ID_Now
 * is only copied inside Check, so Check must be called again after Shop_System.ID changes.
 * Char_Name, Char_Price and List_Player must all accept the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Char_Shop_System : MonoBehaviour
{
    public GameObject Char_UI;
    public Text Text_Char_Name;
    public Text Text_Char_Price;
    public Text Text_Fruits;
    /// <summary>
    /// True only while the shown character is locked.
    /// </summary>
    public bool can_buy;
    int ID_Now;

    [SerializeField]
    GameObject Button_Lock;

    [Header("Char")]
    public string[] Char_Name;
    public int[] Char_Price;
    public GameObject Char_Refrence;

    public Sprite[] Button_Image;
    public GameObject Button_Buy;
    private void Awake()
    {
        ID_Now = Shop_System.ID;

        Check();
    }

   public void Check()
    {
        ID_Now = Shop_System.ID;
        Text_Char_Name.text = Char_Name[ID_Now];
        Text_Fruits.text = "X " + Data.Fruits_save;
        Char_UI.GetComponent<Image>().sprite = Char_Refrence.GetComponent<Char_Select>().List_Player[ID_Now];
        unlock_system();
    }

    public void unlock_system()
    {
        Text_Fruits.text = "X " + Data.Fruits_save;
        {
            // Ownership is the PlayerPrefs key "char_<id>". Any value above zero means owned.
            if (PlayerPrefs.GetInt("char_" + ID_Now) > 0)
            {
                can_buy = false;
                Button_Lock.active = false;
                // Compares against Shop_System.ID_selected to pick the already-selected label and
                // sprite 0, or the select label and sprite 1.
                if (Shop_System.ID_selected == ID_Now)
                {
                    Text_Char_Price.text = "已选择";
                    Button_Buy.GetComponent<Image>().sprite = Button_Image[0];
                }
                else
                {
                    Text_Char_Price.text = "选择";
                    Button_Buy.GetComponent<Image>().sprite = Button_Image[1];
                }
            }

            else if (PlayerPrefs.GetInt("char_" + ID_Now) < 1)
            {
                can_buy = true;
                Text_Char_Price.text = Char_Price[ID_Now].ToString();
                Button_Lock.active = true;
                Button_Buy.GetComponent<Image>().sprite = Button_Image[2];
            }
        }

    }
    private void Update()
    {
        Debug.Log(Shop_System.ID);
        Debug.Log("Data Karakter Sekarang :" + Data.Char_Id);
    }
}
