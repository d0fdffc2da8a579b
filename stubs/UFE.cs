// Stand-in for the fighting engine (UFE) that the fight scripts drive: its configuration, the
// character, move and hit data they set up, the fighters' control scripts and the hit boxes that
// the editor tools copy. It runs no fight; the host program plays the fight's end.
using UnityEngine;

public class UFE : MonoBehaviour
{
    public static UFE_Config config;
    public UFE_Config UFE_Config;

    /// <summary>Stops the fight's time, or restarts it.</summary>
    public static void PauseGame(bool pause)
    {
        Time.timeScale = pause ? 0 : 1;
    }

    /// <summary>Ends the fight: time runs again and the fighters leave the configuration.</summary>
    public static void EndGame()
    {
        PauseGame(false);
        config.p1CharStorage = null;
        config.p2CharStorage = null;
    }

    public static ControlsScript GetPlayer1()
    {
        return GameObject.Find("Player1").GetComponent<ControlsScript>();
    }

    public static ControlsScript GetPlayer2()
    {
        return GameObject.Find("Player2").GetComponent<ControlsScript>();
    }
}

public class UFE_Config
{
    public StageOptions[] stages;
    public StageOptions selectedStage;
    public CharacterInfo p1CharStorage;
    public CharacterInfo p2CharStorage;
}

public class StageOptions
{
    public float leftBoundary;
    public float rightBoundary;
}

public class CharacterInfo
{
    public string characterName;
    public int lifePoints;
    public MoveSetData[] moves;
}

public class MoveSetData
{
    public MoveInfo[] attackMoves;
}

public class MoveInfo
{
    public Hit[] hits;
}

public class Hit
{
    public int damageOnHit;
    public bool damageScaling;
    public HitStrengh hitStrength;
}

public enum HitStrengh { Weak, Medium, Heavy, Crumple }

public class ControlsScript : MonoBehaviour
{
    public int currentLifePoints;
}

public class HitBoxesScript : MonoBehaviour
{
    public HitBox[] hitBoxes;
}

public class HitBox
{
    public Transform position;
}
