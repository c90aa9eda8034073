/*
 * Static values shared across scripts and scenes. Char_Id indexes Char_Select's sprites, and
 * Fruits_save holds the loaded fruit count.
 */
using UnityEngine;

public class Data
{
    #region Class
    //User
    public static int Char_Id = 0;
    public static int Fruits_save = 0;
    public static float iklan_index = 0f;
    public static string charname;
    public static bool move=true;
    public static int Data_Spawner;
    #endregion
}
