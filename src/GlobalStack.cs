/*
 * Holds selections and levels in static fields that last across scene loads for the process. Saver
 * writes only selectperson to PlayerPrefs, and Loader reads that back along with the hair choice
 * from the idHair key.
 */
using UnityEngine;

public static class GlobalStack
{
    public static int selectHair;

    public static int selectperson;
    public static int selectenemy;
    public static int selectenemycustom;

    public static int currentHPlvl;
    public static int currentDamagelvl;

    public static bool persongender;
    public static bool enemygender;

    public static int enemydamage;
    public static int enemyhealth;

    public static int selectedlocation;

    public static int fights;
    public static void Saver()
    {
        PlayerPrefs.SetInt("selectperson", selectperson);
    }
    public static void Loader()
    {
        selectperson = PlayerPrefs.GetInt("selectperson");
        selectHair = PlayerPrefs.GetInt("idHair");
    }
}
