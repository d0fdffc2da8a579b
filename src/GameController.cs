/*
 * Enabling the object hides the input rig's canvas and, if a fighter is out of life, computes the
 * reward. ResumeGame shows the rig again and unpauses, while Replay and GotoMenu end the game and
 * add the reward to the saved money before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ControlFreak2;

public class GameController : MonoBehaviour
{
    public Text scoretext;
    GameObject canvasInput;

    float scorevalue;

    int lvlenemy;

    public void Start()
    {

    }
    public void ResumeGame()
    {
        canvasInput.SetActive(true);
        UFE.PauseGame(false);
        canvasInput.GetComponentInChildren<Canvas>().enabled = true;
        LANRIDORFlurry.Instance.pSetEventStr("Resume game");
    }
    
    public void Replay()
    {
        GlobalStack.Saver();
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + (int)scorevalue);
        GlobalStack.fights++;
        PlayerPrefs.SetInt("fightcount", GlobalStack.fights); 
        UFE.EndGame();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);    
    }

    public void scoreadd()
    {
        // Runs only once a fighter is out of life; otherwise scorevalue keeps its previous value,
        // which is 0 on a fresh component.
        if (UFE.GetPlayer1().currentLifePoints <= 0 || UFE.GetPlayer2().currentLifePoints <= 0)
        {
            lvlenemy = GlobalStack.enemydamage + GlobalStack.enemyhealth;
            // Player 1 having less life counts as a loss and gets a quarter, rounded down to tens:
            // level 5 gives 150 * 0.25 = 37.5, then 30. Equal life takes the win branch and gives
            // 150.
            if (UFE.GetPlayer1().currentLifePoints < UFE.GetPlayer2().currentLifePoints)
            {
                scorevalue = 100 + 10 * lvlenemy;
                scorevalue *= 0.25f;
                scorevalue = scorevalue - (scorevalue % 10);
            } 
            else
            {
                scorevalue = 100 + 10 * lvlenemy;
                scorevalue = scorevalue - (scorevalue % 10);

            }
            scoretext.text = ((int)scorevalue).ToString();
        }

    }
    public void GotoMenu()
    {
        GameObject.FindGameObjectWithTag("hide").GetComponent<Image>().enabled = true;
        GameObject.FindGameObjectWithTag("hide").GetComponentInChildren<Text>().enabled = true;
        GlobalStack.Saver();
        UFE.EndGame();

        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + (int)scorevalue);

        Application.LoadLevel(0);
    }
    private void OnApplicationQuit()
    {
        GlobalStack.Saver();
    }
    public void OnEnable()
    {
        canvasInput = FindObjectOfType<InputRig>().gameObject;
        canvasInput.GetComponentInChildren<Canvas>().enabled = false;
        canvasInput.SetActive(false);
        scoreadd();
    }

}
