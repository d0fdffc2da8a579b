/*
 * Copies a hit-box component from one object onto another, or onto each object of a list in turn,
 * then points every copied hit box at the scene bone named like the original's. The class runs in
 * edit mode, so ticking copynow or copyListnow in the inspector makes the next Update run copy or
 * copyList, and each clears its own flag. Both share CopyComponent and CopyHitBox, then find the
 * bones by name.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangerBone : MonoBehaviour
{
    public GameObject original;
    public GameObject Copy;
    public GameObject[] CopyList;
    HitBoxesScript hitboxesOnCopy;
    HitBoxesScript hitboxesOnOriginal;
    public bool copynow;
    public bool copyListnow;
    string boneName;
    void Start()
    {
    }

    /// <summary>
    /// Adds a component of original's runtime type and copies its public fields by reflection;
    /// reference-type fields end up shared with original until they are replaced.
    /// </summary>
    T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        var dst = destination.AddComponent(type) as T;
        var fields = type.GetFields();
        foreach (var field in fields)
        {
            field.SetValue(dst, field.GetValue(original));
        }
        return dst;
    }
    /// <summary>
    /// A hit box of the copy's own with the source's public fields, so that pointing it at the
    /// copy's bone leaves the original's hit box as it was.
    /// </summary>
    HitBox CopyHitBox(HitBox source)
    {
        HitBox box = new HitBox();
        foreach (var field in typeof(HitBox).GetFields())
        {
            field.SetValue(box, field.GetValue(source));
        }
        return box;
    }
    public void copy()
    {
        CopyComponent<HitBoxesScript>(original.GetComponent<HitBoxesScript>(), Copy);
        copynow = false;
        hitboxesOnOriginal = original.GetComponent<HitBoxesScript>();
        hitboxesOnCopy = Copy.GetComponent<HitBoxesScript>();
        hitboxesOnCopy.hitBoxes = System.Array.ConvertAll(hitboxesOnOriginal.hitBoxes, CopyHitBox);
        for (int i = 0; i < hitboxesOnOriginal.hitBoxes.Length; i++)
        {
            // A Transform prints as its name, a space, then its type in parentheses, so cutting at
            // the last space keeps names that contain spaces: "Hand L (UnityEngine.Transform)"
            // gives "Hand L".
            boneName = hitboxesOnOriginal.hitBoxes[i].position.ToString();
            boneName = boneName.Substring(0, boneName.LastIndexOf(' '));
            hitboxesOnCopy.hitBoxes[i].position = GameObject.Find(boneName).transform;
        }
    }
    public void copyList()
    {
        copyListnow = false;
        for (int i = 0; i < CopyList.Length; i++)
        {
            // GameObject.Find only returns active objects, so activating this copy and
            // deactivating the previous one keeps the previous copy's bones out of the lookup; the
            // last object in the list stays active.
            CopyList[i].SetActive(true);
            if (i > 0)
            {
                CopyList[i - 1].SetActive(false);
            }
            Copy = CopyList[i];
            CopyComponent<HitBoxesScript>(original.GetComponent<HitBoxesScript>(), Copy);
            hitboxesOnOriginal = original.GetComponent<HitBoxesScript>();
            hitboxesOnCopy = Copy.GetComponent<HitBoxesScript>();
            hitboxesOnCopy.hitBoxes = System.Array.ConvertAll(hitboxesOnOriginal.hitBoxes, CopyHitBox);
            for (int m = 0; m < hitboxesOnOriginal.hitBoxes.Length; m++)
            {
                boneName = hitboxesOnOriginal.hitBoxes[m].position.ToString();
                boneName = boneName.Substring(0, boneName.LastIndexOf(' '));
                hitboxesOnCopy.hitBoxes[m].position = GameObject.Find(boneName).transform;
            }
        }
    }
    void Update()
    {
        if (copynow)
        {
            copy();
        }
        if (copyListnow)
        {
            copyList();
        }
    }
}
