// Stand-in for the Flurry analytics wrapper: each event is logged, as it would go to the analytics
// server.
using UnityEngine;

public class LANRIDORFlurry : MonoBehaviour
{
    /// <summary>The one in the scene, or null.</summary>
    public static LANRIDORFlurry Instance
    {
        get { return FindObjectOfType<LANRIDORFlurry>(); }
    }

    public void pSetEventStr(string eventName)
    {
        Debug.Log("Flurry event: " + eventName);
    }

    public void pSetEventKeyVal(string key, string value)
    {
        Debug.Log("Flurry event: " + key + "= " + value);
    }
}
