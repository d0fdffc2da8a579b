using UnityEngine;

public class Controller_Screen : MonoBehaviour {
    bool paused;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Z toggles pause. paused starts false, so the first press sets timeScale to 0.
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.Z))
        {
            if (paused)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }
            paused = !paused;
        }
	}
}
