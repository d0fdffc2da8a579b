using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Selector : MonoBehaviour
{
    [Header("Персонажи")]
    public CharacterInfo[] players;
    public CharacterInfo[] bots;

    public int num;

    /// <summary>
    /// Sets up both fighters before the fight: names, hit damage, life, stage, then the p1 and p2
    /// slots. The scene needs a UFE object.
    /// </summary>
    void Awake()
    {
        UFE.config = FindObjectOfType<UFE>().UFE_Config;
        players[GlobalStack.selectperson].characterName = PlayerPrefs.GetString("CharName" + GlobalStack.selectperson);
        bots[GlobalStack.selectenemy].characterName = PlayerPrefs.GetString("EnemyName");
        // Every hit of a move takes the strength of its first hit. The multiply runs before the
        // divide: Medium (10) at level 5 gives 10 + 50 / 10 = 15.
        for (int i = 0; i < players[GlobalStack.selectperson].moves[0].attackMoves.Length; i++) //Генерация урона игрока
        {
            if (players[GlobalStack.selectperson].moves[0].attackMoves[i].hits.Length > 0)
            {
                for (int j = 0; j < players[GlobalStack.selectperson].moves[0].attackMoves[i].hits.Length; j++)
                {
                    players[GlobalStack.selectperson].moves[0].attackMoves[i].hits[j].damageOnHit = BaseDamage(players[GlobalStack.selectperson].moves[0].attackMoves[i].hits[0].hitStrength) + BaseDamage(players[GlobalStack.selectperson].moves[0].attackMoves[i].hits[0].hitStrength) * GlobalStack.currentDamagelvl / 10; // Урон из этого хита с учетом всех модификаторов
                    players[GlobalStack.selectperson].moves[0].attackMoves[i].hits[j].damageScaling = false;
                }
            }
        }
        // Each stat shifts by -1, 0 or +1, because integer Range excludes the upper bound.
        GlobalStack.enemydamage = GlobalStack.currentDamagelvl + UnityEngine.Random.Range(-1, 2);
        GlobalStack.enemyhealth = GlobalStack.currentHPlvl + UnityEngine.Random.Range(-1, 2);
        int level = GlobalStack.enemydamage + GlobalStack.enemyhealth;
        // Splits level in two. For level above 0, randhp is 0 to level-1 and randdmg is 1 to
        // level. For level 0 both are 0.
        int randhp = UnityEngine.Random.RandomRange(0, level);
        int randdmg = level - randhp;

        for (int i = 0; i < bots[GlobalStack.selectenemy].moves[0].attackMoves.Length; i++)// Размен уровней между ботом
        {
            if (bots[GlobalStack.selectenemy].moves[0].attackMoves[i].hits.Length > 0)
            {
                for (int j = 0; j < bots[GlobalStack.selectenemy].moves[0].attackMoves[i].hits.Length; j++)
                {
                    // The multiply runs before the divide: Heavy (15) with randdmg 7 gives 15 + 105
                    // / 10 = 25.
                    bots[GlobalStack.selectenemy].moves[0].attackMoves[i].hits[j].damageOnHit = BaseDamage(bots[GlobalStack.selectenemy].moves[0].attackMoves[i].hits[0].hitStrength) + BaseDamage(bots[GlobalStack.selectenemy].moves[0].attackMoves[i].hits[0].hitStrength) * randdmg / 10; // Урон из этого хита с учетом всех модификаторов
                    bots[GlobalStack.selectenemy].moves[0].attackMoves[i].hits[j].damageScaling = false;
                }
            }
        }
        // HP level 4 gives 260. The bot gets 200 plus 25 for each randhp point.
        players[GlobalStack.selectperson].lifePoints = 200 + GlobalStack.currentHPlvl * 15;
        bots[GlobalStack.selectenemy].lifePoints = 200 + randhp * 25;

        // stages[0] also takes the chosen stage's boundaries.
        UFE.config.stages[0].leftBoundary = UFE.config.stages[GlobalStack.selectedlocation].leftBoundary;
        UFE.config.stages[0].rightBoundary = UFE.config.stages[GlobalStack.selectedlocation].rightBoundary;
        UFE.config.selectedStage = UFE.config.stages[GlobalStack.selectedlocation];

        UFE.config.p1CharStorage = players[GlobalStack.selectperson];
        UFE.config.p2CharStorage = bots[GlobalStack.selectenemy];
    }

    public void LoadPlayerPrefs()
    {

    }
    int BaseDamage(HitStrengh type)
    {
        int damage;
        switch (type)
        {
            case HitStrengh.Weak:
                damage = 5;
                break;
            case HitStrengh.Medium:
                damage = 10;
                break;
            case HitStrengh.Heavy:
                damage = 15;
                break;
            case HitStrengh.Crumple:
                damage = 16;
                break;
            default:
                damage = 5;
                break;
        }
        return damage;
    }

    void Start()
    {
        num = 0;
    }
    void Update()
    {
    }

    /// <summary>
    /// Runs on the first LateUpdate only, then removes itself, so looks are generated once. Player1
    /// and Player2 must exist by then.
    /// </summary>
    void LateUpdate()
    {
        GameObject.Find("Player2").GetComponentInChildren<PlayerMesh>().StartGenerate(true);
        GameObject.Find("Player1").GetComponentInChildren<PlayerMesh>().StartGenerate(false);
        Destroy(this);
    }
}
