/*
 * Dresses a fighter model from choices saved in PlayerPrefs. StartGenerate shows one hair, arm,
 * kit and helmet object and colours the shorts, arms and kit, reading keys with an Enemy suffix
 * for the bot and plain keys for the player. Helmet and kit share the idKit index, so those arrays
 * must line up.
 */
using UnityEngine;

public class PlayerMesh : MonoBehaviour
{
    public GameObject[] hairs;
    public GameObject[] arms;
    public GameObject[] tShort;
    public GameObject[] helmet;

    public SkinnedMeshRenderer matShort;

    public Material[] colorSportKit;
    public Material[] colorShortAndArms;

    public void StartGenerate(bool isbot)
    {
        if (!isbot)
        {
            // A key never saved reads as 0, so the first entry of each array is the default; every
            // stored index must lie within its array.
            hairs[PlayerPrefs.GetInt("idHair")].SetActive(true);
            arms[PlayerPrefs.GetInt("idArm")].SetActive(true);
            tShort[PlayerPrefs.GetInt("idKit")].SetActive(true);
            helmet[PlayerPrefs.GetInt("idKit")].SetActive(true);

            // The materials array handed back is separate from the renderer's, so slot 1, which
            // must exist, is changed and the array is assigned back. The arm takes the same
            // material without a null check, so each arm object needs a SkinnedMeshRenderer.
            Material[] mat = matShort.materials;
            mat[1] = colorShortAndArms[PlayerPrefs.GetInt("idColor")];
            matShort.materials = mat;
            arms[PlayerPrefs.GetInt("idArm")].GetComponent<SkinnedMeshRenderer>().material = mat[1];

            if (helmet[PlayerPrefs.GetInt("idKit")].GetComponent<SkinnedMeshRenderer>() != null)
            {
                helmet[PlayerPrefs.GetInt("idKit")].GetComponent<SkinnedMeshRenderer>().material = colorSportKit[PlayerPrefs.GetInt("idColor")];
            }
            if (tShort[PlayerPrefs.GetInt("idKit")].GetComponent<SkinnedMeshRenderer>() != null)
            {
                tShort[PlayerPrefs.GetInt("idKit")].GetComponent<SkinnedMeshRenderer>().material = colorSportKit[PlayerPrefs.GetInt("idColor")];
            }      
        }
        else
        {
            hairs[PlayerPrefs.GetInt("idHairEnemy")].SetActive(true);
            arms[PlayerPrefs.GetInt("idArmEnemy")].SetActive(true);
            tShort[PlayerPrefs.GetInt("idKitEnemy")].SetActive(true);
            helmet[PlayerPrefs.GetInt("idKitEnemy")].SetActive(true);

            Material[] mat = matShort.materials;
            mat[1] = colorShortAndArms[PlayerPrefs.GetInt("idColorEnemy")];
            matShort.materials = mat;
            arms[PlayerPrefs.GetInt("idArmEnemy")].GetComponent<SkinnedMeshRenderer>().material = mat[1];

            if (helmet[PlayerPrefs.GetInt("idKitEnemy")].GetComponent<SkinnedMeshRenderer>() != null)
            {
                helmet[PlayerPrefs.GetInt("idKitEnemy")].GetComponent<SkinnedMeshRenderer>().material = colorSportKit[PlayerPrefs.GetInt("idColorEnemy")];
            }

            if (tShort[PlayerPrefs.GetInt("idKitEnemy")].GetComponent<SkinnedMeshRenderer>() != null)
            {
                tShort[PlayerPrefs.GetInt("idKitEnemy")].GetComponent<SkinnedMeshRenderer>().material = colorSportKit[PlayerPrefs.GetInt("idColorEnemy")];
            }
        }

    }
}
