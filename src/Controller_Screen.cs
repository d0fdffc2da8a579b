using UnityEngine;

public class Controller_Screen : MonoBehaviour {
    bool i;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Z toggles pause. i starts false, so the first press sets timeScale to 0.
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.Z))
        {
            if (i)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }
            i = !i;
        }
	}
}
