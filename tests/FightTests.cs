/*
 * Plays the game through Program.Start and named steps, each of which must succeed, and checks the
 * fight: both fighters' looks, the stats of the chosen fighter and of the rolled enemy, the payout
 * after a knockout, pausing with Z and when ads show. The Play base wipes PlayerPrefs and
 * GlobalStack before each test, so each test saves its own setup first.
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : Play
{
    /// <summary>
    /// Flattens damageOnHit over every hit of the first move set's attack moves, in order, so the
    /// arrays compare hit by hit.
    /// </summary>
    static int[] Damage(CharacterInfo fighter)
    {
        return fighter.moves[0].attackMoves.SelectMany(m => m.hits).Select(h => h.damageOnHit).ToArray();
    }

    /// <summary>
    /// Read from GlobalStack after the enemy is rolled; it decides both how the enemy's stats are
    /// split and how much the fight pays.
    /// </summary>
    static int EnemyLevel { get { return GlobalStack.enemydamage + GlobalStack.enemyhealth; } }

    [Fact]
    public void BothFightersWearTheirSavedLooksGeneratedOnce()
    {
        string[] keys = { "idHair", "idArm", "idKit", "idColor" };
        int[] player = { 1, 2, 1, 2 }, bot = { 2, 0, 2, 1 };
        for (int i = 0; i < keys.Length; i++)
        {
            PlayerPrefs.SetInt(keys[i], player[i]);
            PlayerPrefs.SetInt(keys[i] + "Enemy", bot[i]);
        }
        Program.Start(false);
        Steps("_Fight");
        Wears("Player1", player);
        Wears("Player2", bot);
        Assert.Null(Find<Selector>());
    }

    /// <summary>
    /// Only the parts named from the ids may be active, in hair, arm, shirt, helmet order, and the
    /// kit id chooses both shirt and helmet; ids {1, 2, 1, 2} mean Hair1, Arm2, Shirt1, Helmet1 and
    /// the Color2 material.
    /// </summary>
    static void Wears(string fighter, int[] ids)
    {
        int hair = ids[0], arm = ids[1], kit = ids[2], color = ids[3];
        PlayerMesh mesh = GameObject.Find(fighter).GetComponentInChildren<PlayerMesh>();
        Assert.Equal(new[] { "Hair" + hair, "Arm" + arm, "Shirt" + kit, "Helmet" + kit },
            mesh.hairs.Concat(mesh.arms).Concat(mesh.tShort).Concat(mesh.helmet).Where(p => p.activeSelf).Select(p => p.name));
        Assert.Equal(new[] { "Skin0", "Color" + color }, mesh.matShort.materials.Select(m => m.name));
        Assert.Same(mesh.colorShortAndArms[color], mesh.arms[arm].GetComponent<SkinnedMeshRenderer>().material);
        Assert.Same(mesh.colorSportKit[color], mesh.tShort[kit].GetComponent<SkinnedMeshRenderer>().material);
        Assert.Same(mesh.colorSportKit[color], mesh.helmet[kit].GetComponent<SkinnedMeshRenderer>().material);
    }

    [Fact]
    public void TheFightIsSetUpFromTheChosenFighterEnemyAndStage()
    {
        // A shop marked as generated keeps the stats set below for fighter 1.
        PlayerPrefs.SetInt("GenerateShop", 1);
        PlayerPrefs.SetInt("openlocation2", 1);
        PlayerPrefs.SetInt("stats_ninja_hp_1", 3);
        PlayerPrefs.SetInt("stats_ninja_damagemultiplier_1", 5);
        Program.Start(false);
        Steps("_ChangeNinja:1", "_SelectNinja", "_ChangeLocation:2", "_SelectLocation", "GenerateEnemy", "_Fight");
        CharacterInfo player = UFE.config.p1CharStorage, bot = UFE.config.p2CharStorage;
        Assert.Equal(PlayerPrefs.GetString("CharName1"), player.characterName);
        Assert.Equal(PlayerPrefs.GetString("EnemyName"), bot.characterName);
        Assert.Equal(245, player.lifePoints);
        // Multiplier 5 on the base hits {5, 10, 15, 16} gives d + d * 5 / 10 in integers: 7, 15,
        // 22, 24.
        Assert.Equal(new[] { 7, 15, 22, 24 }, Damage(player));

        // The enemy's levels are the fighter's, each moved by one at most, and split between its
        // life (25 a point) and its damage.
        Assert.InRange(GlobalStack.enemydamage, 4, 6);
        Assert.InRange(GlobalStack.enemyhealth, 2, 4);
        // The split is read back from the bot's life, so any random split passes. With levels 5
        // and 3 and 275 life, lifePart is 3 and damagePart is 5, and the range makes at least one
        // point go to damage.
        Assert.Equal(0, (bot.lifePoints - 200) % 25);
        int lifePart = (bot.lifePoints - 200) / 25, damagePart = EnemyLevel - lifePart;
        Assert.InRange(lifePart, 0, EnemyLevel - 1);
        Assert.Equal(new[] { 5, 10, 15, 16 }.Select(d => d + d * damagePart / 10), Damage(bot));

        Assert.Same(UFE.config.stages[2], UFE.config.selectedStage);
        Assert.Equal(-12, UFE.config.stages[0].leftBoundary);
        Assert.Equal(12, UFE.config.stages[0].rightBoundary);
    }

    [Fact]
    public void TheEndOfAFightScoresPaysAndLeadsOn()
    {
        PlayerPrefs.SetInt("money", 1000);
        Program.Start(false);
        Steps("_ChangeNinja:2", "_SelectNinja", "_Fight", "ko:2");
        // At enemy level 8 a win is worth 180.
        int win = 100 + 10 * EnemyLevel;
        Assert.Equal(win.ToString(), Find<GameController>().scoretext.text);
        Assert.Null(Find<InputRig>());

        Steps("key:Z", "ResumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find<InputRig>());
        Assert.NotNull(Find<Canvas>());

        Steps("Replay");
        Assert.Equal(1000 + win, Money);
        Assert.Equal(2, PlayerPrefs.GetInt("fightcount"));
        Assert.Equal(1, EngineHost.ActiveScene);
        Assert.Null(Find<GameController>());

        Steps("ko:1");
        // A loss pays a quarter of the win, cut down to tens: 180 * 0.25 is 45, which is shown as
        // 40.
        float quarter = (100 + 10 * EnemyLevel) * 0.25f;
        int loss = (int)(quarter - quarter % 10);
        Assert.Equal(loss.ToString(), Find<GameController>().scoretext.text);
        // Fetched before GotoMenu leaves the fight scene, so it can still be checked afterwards.
        Image loading = GameObject.FindGameObjectWithTag("hide").GetComponent<Image>();
        Steps("GotoMenu");
        Assert.True(loading.enabled);
        Assert.Equal(0, EngineHost.ActiveScene);
        Assert.Equal((1000 + win + loss).ToString(), Find<MenuManager>().Text_Money.text);
        Assert.Equal(2, PlayerPrefs.GetInt("selectperson"));
    }

    [Fact]
    public void TheZKeyPausesAndRestartsTheFight()
    {
        Program.Start(false);
        Steps("_Fight", "key:Z");
        Assert.Equal(0, Time.timeScale);
        Steps("key:Z");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AnAdResumesTimeAndSoundButKeepsAPauseThatWasOn()
    {
        Program.Start(false);
        Steps("_Fight", "key:Z");
        Assert.Equal(1, AdsShown("ShowNow"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Steps("key:Z");
        Assert.Equal(1, AdsShown("ShowNow"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheMenusAdComesEveryThirdCallOutsideTheCooldown()
    {
        Program.Start(false);
        Steps("wait:120");
        // After 120 seconds only the second of three calls shows an ad. Sixty seconds later none
        // of the three does, and after 60 more the second call shows one again.
        Assert.Equal(new[] { 0, 1, 0 }, ThreeCalls());
        Steps("wait:60");
        Assert.Equal(new[] { 0, 0, 0 }, ThreeCalls());
        Steps("wait:60");
        Assert.Equal(new[] { 0, 1, 0 }, ThreeCalls());
    }

    static int[] ThreeCalls()
    {
        // Each call is counted on its own, giving one ad count per call.
        return Enumerable.Range(0, 3).Select(call => AdsShown("showadsmag")).ToArray();
    }
}
