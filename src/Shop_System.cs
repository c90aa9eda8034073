/*
 * Runs character browsing and buying in the shop. The static ID holds the character on show and
 * ID_selected the one in use; the next and previous buttons cycle ID through the range 0 to maxID
 * and ask Char_Shop_System to refresh. Buying selects a character that is already unlocked, or
 * pays its price in fruits and unlocks it, saving both changes through PlayerPrefs. Start has to
 * run before any button, since maxID is only set there.
 */
using DG.Tweening;
using UnityEngine;

public class Shop_System : MonoBehaviour
{
     public static int ID;
     public static int ID_selected;
    private int maxID;


    void Awake()
    {
        
    }
    void Start()
    {
        ID = Data.Char_Id;
        ID_selected = Data.Char_Id;
        GetComponent<Char_Shop_System>().Check();
        // maxID is the last index in the character list; with 5 sprites it is 4.
        maxID = GetComponent<Char_Shop_System>().Char_Refrence.GetComponent<Char_Select>().List_Player.Length - 1;

    }

    public void btn_next() {
            Music_Singleton.Instance.s_play(0);
        // Going past either end wraps round, so pressing next on 4 with maxID 4 gives 0.
        if(ID == maxID) {
                ID = 0;
        } else {
            ID++;
        }

        call();
    }

    public void btn_prev() {
            Music_Singleton.Instance.s_play(0);
        if(ID == 0) {
            ID = maxID;
        } else {
            ID--;
        }

        call();
    }

    void call() {

        GetComponent<Char_Shop_System>().Check();

    }

    public void btn_buy() {

        // GetInt returns 0 when the key is missing, so only a stored value above 0 counts as
        // unlocked.
        if(PlayerPrefs.GetInt("char_" + ID) > 0) { //char unlock
            // Choosing the character that is already in use does nothing.
            if(ID_selected != ID) {
                //Sets
                ID_selected = ID;
                Data.Char_Id = ID_selected;
                Data.charname = GetComponent<Char_Shop_System>().Char_Name[ID_selected];
                GetComponent<Char_Shop_System>().unlock_system();
            }
            
        } else { //char lock

            if(GetComponent<Char_Shop_System>().can_buy) { 

                // The price at this index is checked and then taken off; with 60 fruits and a
                // price of 50, 10 are left and saved.
                if(Data.Fruits_save >= GetComponent<Char_Shop_System>().Char_Price[ID]) { //cek berhasilny transisi
                        //Sets
                        ID_selected = ID;
                        Data.Char_Id = ID_selected;  
                        Data.charname = GetComponent<Char_Shop_System>().Char_Name[ID_selected];
                        
                        Data.Fruits_save -= GetComponent<Char_Shop_System>().Char_Price[ID]; //jumlah uang di kurang 
                        PlayerPrefs.SetInt("fruit", Data.Fruits_save);
                        PlayerPrefs.SetInt("char_" + ID, 1);

                        Music_Singleton.Instance.s_play(7);
                        GetComponent<Char_Shop_System>().unlock_system();
                    
                        
                } else {
                        Music_Singleton.Instance.s_play(6);
                }

            }


        }
    }

    /// <summary>
    /// Selects the character on show without checking whether it is unlocked or what it costs.
    /// </summary>
    public void ceksss() {
                //Sets
                ID_selected = ID;
                Data.Char_Id = ID_selected;
                Data.charname = GetComponent<Char_Shop_System>().Char_Name[ID_selected];
    }
    
}
