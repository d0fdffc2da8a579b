using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editor helper. CopyHitBoxes adds a HitBoxesScript to copyHitBox and points each hit box at the
/// copy's bone with the same name.
/// </summary>
public class CreateNewCharacter : MonoBehaviour {
    public GameObject originalHitBox;
    public GameObject copyHitBox;
    public string path;
    HitBoxesScript hitboxesOnCopy;
    HitBoxesScript hitboxesOnOriginal;
    string boneName;
    public string newCharacterName;
    public int idCharacter;
    [HideInInspector]
    public string pathCopyFile;
    public string[] moveNames;
    public List<Object> objs;
    public Mesh a;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Copies public fields only; array fields end up shared with the source component.
    /// </summary>
    T CopyComponent<T>(T original,GameObject destination) where T:Component
    {
        System.Type type = original.GetType();
        var dst = destination.AddComponent(type) as T;
        var fields = type.GetFields();
        foreach(var field in fields)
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
        foreach(var field in typeof(HitBox).GetFields())
        {
            field.SetValue(box, field.GetValue(source));
        }
        return box;
    }
    public void CopyHitBoxes()
    {
        CopyComponent<HitBoxesScript>(originalHitBox.GetComponent<HitBoxesScript>(), copyHitBox);
        hitboxesOnOriginal = originalHitBox.GetComponent<HitBoxesScript>();
        hitboxesOnCopy = copyHitBox.GetComponent<HitBoxesScript>();
        hitboxesOnCopy.hitBoxes = System.Array.ConvertAll(hitboxesOnOriginal.hitBoxes, CopyHitBox);
        for (int i =0;i< hitboxesOnOriginal.hitBoxes.Length; i++)
        {
            // Strips " (UnityEngine.Transform)" to get the bone name. The copy's bone must be the
            // only active object with that name for Find to return it.
            boneName = hitboxesOnOriginal.hitBoxes[i].position.ToString();
            boneName = boneName.Substring(0, boneName.LastIndexOf(' '));
            hitboxesOnCopy.hitBoxes[i].position = GameObject.Find(boneName).transform;
        }
    }
    public void ReplaceMoves()
    {
        Debug.Log("rabotaet");
    }



}
