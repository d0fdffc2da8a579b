/*
 * Checks the main menu through MenuManager: what a fresh save holds, browsing fighters and
 * locations, buying fighters, upgrades and locations with the saved money, saving choices and
 * rolling the enemy. A step's number moves the shown fighter or location by that many from index
 * 0, so _ChangeNinja:1 followed by :6 reaches fighter 7.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Looked up on each use, so after a second Program.Start it reads the new menu; locals named
    /// menu hold the instance from a single run.
    /// </summary>
    static MenuManager Menu { get { return Find<MenuManager>(); } }

    [Fact]
    public void AFreshSaveStartsWithTheFirstFighterAndLocationAndAShopGeneratedOnce()
    {
        Program.Start(false);
        Assert.Equal("0", Menu.Text_Money.text);
        Assert.Equal(1, PlayerPrefs.GetInt("openninja0"));
        Assert.Equal(1, PlayerPrefs.GetInt("openlocation0"));
        Assert.Equal("Fight: 1", Menu.Text_EnemyLevel.text);
        string name = Menu.CharacterName.text;
        Assert.NotEmpty(name);
        Assert.Equal(name, PlayerPrefs.GetString("CharName0"));
        // Each fighter's points add up to the budget its price gives.
        int[] budgets = { 3, 4, 6, 7, 9, 12, 18 };
        // Fighters 1 to 7 are read, and for each one hp plus damage must match its budget, in
        // order.
        int[] hp = Enumerable.Range(1, 7).Select(i => PlayerPrefs.GetInt("stats_ninja_hp_" + i)).ToArray();
        Assert.Equal(budgets, Enumerable.Range(1, 7).Select(i => hp[i - 1] + PlayerPrefs.GetInt("stats_ninja_damagemultiplier_" + i)));

        // A second start must leave the generated stats and the name as they were.
        Program.Start(false);
        Assert.Equal(hp, Enumerable.Range(1, 7).Select(i => PlayerPrefs.GetInt("stats_ninja_hp_" + i)));
        Assert.Equal(name, Menu.CharacterName1.text);
    }

    [Fact]
    public void BrowsingShowsEachFightersButtonsCostBarsAndUpgradePrices()
    {
        // The hand-set stats survive because the shop counts as generated: fighter 1 has hp 2 and
        // damage 1, and fighter 7 has hp 8.
        PlayerPrefs.SetInt("GenerateShop", 1);
        PlayerPrefs.SetInt("stats_ninja_hp_1", 2);
        PlayerPrefs.SetInt("stats_ninja_damagemultiplier_1", 1);
        PlayerPrefs.SetInt("stats_ninja_hp_7", 8);
        Program.Start(false);
        MenuManager menu = Menu;
        Assert.False(menu.BTN_PreviousNinja.activeSelf);
        Assert.True(menu.BTN_NextNinja.activeSelf);

        Steps("_ChangeNinja:1");
        Assert.True(menu.BTN_PreviousNinja.activeSelf);
        Assert.True(menu.Model_Ninja[1].activeSelf);
        Assert.False(menu.Model_Ninja[0].activeSelf);
        Assert.True(menu.BTN_BuyNinja.activeSelf);
        Assert.False(menu.BTN_SelectNinja.activeSelf);
        Assert.Equal("500", menu.Text_NinjaCost.text);
        // The bars fill as a level out of 8, so hp 2 is 0.25, damage 1 is 0.125 and the gray bar
        // is 3/8. The prices here and in the upgrade test fit 100 plus 50 per current level, so hp
        // 2 costs 200 and damage 1 costs 150.
        Assert.Equal(0.25f, menu.Bar_HP.fillAmount);
        Assert.Equal(0.125f, menu.Bar_Boom.fillAmount);
        Assert.Equal(3 / 8f, menu.Bar_Hp_Gray.fillAmount);
        Assert.Equal("200", menu.Text_BuyHPCost.text);
        Assert.Equal("150", menu.Text_BuyBoomCost.text);
        // With fighter 1 not bought, its HP upgrade button stays hidden while the price still
        // shows.
        Assert.False(menu.BTN_BuyHP.activeSelf);

        Steps("_ChangeNinja:6");
        Assert.False(menu.BTN_NextNinja.activeSelf);
        Assert.Equal("3000", menu.Text_NinjaCost.text);
        Assert.Equal("MAX", menu.Text_BuyHPCost.text);
    }

    [Fact]
    public void BuyingAFighterTakesItsCostOnlyWhenTheMoneyIsThere()
    {
        PlayerPrefs.SetInt("money", 400);
        Program.Start(false);
        // Fighter 1 costs 500, so 400 is refused and left untouched; with 600 the purchase goes
        // through and leaves 100.
        Steps("_ChangeNinja:1", "_TryToBuyNinja");
        Assert.Equal(0, PlayerPrefs.GetInt("openninja1"));
        Assert.Equal(400, Money);

        Steps("GiveHimSomeMoney:200", "_TryToBuyNinja");
        Assert.Equal(1, PlayerPrefs.GetInt("openninja1"));
        Assert.Equal("100", Menu.Text_Money.text);
        Assert.True(Menu.BTN_SelectNinja.activeSelf);
    }

    [Fact]
    public void UpgradesCostByLevelAndStopAtTheFightersCap()
    {
        PlayerPrefs.SetInt("money", 300);
        PlayerPrefs.SetInt("stats_ninja_hp_0", 3);
        Program.Start(false);
        // false buys damage and true buys hp. Damage 0 to 1 costs 100; hp 3 to 4 then needs 250,
        // so the remaining 200 is refused.
        Steps("_TryToBuyUpgrade:false");
        Assert.Equal(1, PlayerPrefs.GetInt("stats_ninja_damagemultiplier_0"));
        Assert.Equal(200, Money);
        Assert.Equal("150", Menu.Text_BuyBoomCost.text);

        Steps("_TryToBuyUpgrade:true");
        Assert.Equal(3, PlayerPrefs.GetInt("stats_ninja_hp_0"));
        Assert.Equal(200, Money);

        Steps("GiveHimSomeMoney:50", "_TryToBuyUpgrade:true");
        Assert.Equal(4, PlayerPrefs.GetInt("stats_ninja_hp_0"));
        Assert.Equal(0, Money);
        // Hp 4 is fighter 0's cap: the price reads MAX, the button hides and more money buys
        // nothing.
        Assert.Equal("MAX", Menu.Text_BuyHPCost.text);
        Assert.False(Menu.BTN_BuyHP.activeSelf);

        Steps("GiveHimSomeMoney:1000", "_TryToBuyUpgrade:true");
        Assert.Equal(4, PlayerPrefs.GetInt("stats_ninja_hp_0"));
        Assert.Equal(1000, Money);
    }

    [Fact]
    public void ChoosingAFighterSavesItAndOpensTheChosenNextPanel()
    {
        Program.Start(false);
        MenuManager menu = Menu;
        Steps("_ChangeNinja:2", "_SelectNinja");
        Assert.Equal(2, PlayerPrefs.GetInt("ninja_player"));
        Assert.Equal(2, GlobalStack.selectperson);
        Assert.False(menu.Panel_NinjaSelect.activeSelf);
        Assert.True(menu.Panel_LocationSelect.activeSelf);

        // Setting the next window to 1 makes the next selection open the league panel instead of
        // the location panel.
        Steps("_SetWindowAfterNinjaSelect:1", "_SelectNinja");
        Assert.True(menu.Panel_LeagueSelect.activeSelf);

        Program.Start(false);
        // The selected fighter is the one shown after a restart.
        Assert.True(Menu.Model_Ninja[2].activeSelf);
    }

    [Fact]
    public void LocationsAreBrowsedBoughtAndSelected()
    {
        PlayerPrefs.SetInt("money", 1000);
        Program.Start(false);
        MenuManager menu = Menu;
        Assert.False(menu.BTN_PreviousLocation.activeSelf);
        // Location 1 costs 2000, so 1000 is not enough; location 2 costs 3000 and location 3 is
        // the last.
        Steps("_ChangeLocation:1", "_TryToBuyLocation");
        Assert.True(menu.LocationName[1].activeSelf);
        Assert.False(menu.Model_Location[0].activeSelf);
        Assert.True(menu.BTN_BuyLocation.activeSelf);
        Assert.False(menu.BTN_SelectLocation.activeSelf);
        Assert.Equal("2000", menu.Text_LocationCost.text);
        Assert.Equal(1000, Money);

        Steps("GiveHimSomeMoney:1000", "_TryToBuyLocation", "_SelectLocation");
        Assert.Equal(1, PlayerPrefs.GetInt("openlocation1"));
        Assert.Equal(0, Money);
        Assert.True(menu.BTN_SelectLocation.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("location"));
        Assert.Equal(1, GlobalStack.selectedlocation);

        Steps("_ChangeLocation:1");
        Assert.Equal("3000", menu.Text_LocationCost.text);
        Steps("_ChangeLocation:1");
        Assert.False(menu.BTN_NextLocation.activeSelf);
    }

    [Fact]
    public void TheFightScreenRollsAnotherFighterAsEnemyAndStartsTheLocationsFight()
    {
        string[] maleEnemies = { "Brown", "Brick", "Jack", "Steve", "Marty" };
        string[] femaleEnemies = { "Jane", "Teena", "Rachel", "Katerina", "Rosa" };
        PlayerPrefs.SetInt("openlocation2", 1);
        Program.Start(false);
        MenuManager menu = Menu;
        Steps("_ChangeNinja:3");
        // Twenty rolls check that the enemy is never fighter 3 and that odd indices take a female
        // name and even ones a male name. The name must be saved as EnemyName, and only the
        // enemy's own model and flag may show.
        for (int roll = 0; roll < 20; roll++)
        {
            Steps("GenerateEnemy");
            int enemy = GlobalStack.selectenemy;
            Assert.NotEqual(3, enemy);
            Assert.Contains(menu.EnemyName.text, enemy % 2 == 1 ? femaleEnemies : maleEnemies);
            Assert.Equal(menu.EnemyName.text, PlayerPrefs.GetString("EnemyName"));
            Assert.Equal(new[] { enemy }, Enumerable.Range(0, 8).Where(i => menu.FightScreen_EnemyNinjas[i].activeSelf));
            Assert.Same(menu.flags[enemy], menu.flagEnemy.sprite);
            Assert.Same(menu.flags[3], menu.flagPlayer.sprite);
        }
        Steps("Back");
        Assert.DoesNotContain(menu.FightScreen_EnemyNinjas, model => model.activeSelf);
        Assert.False(menu.Model_Ninja[3].activeSelf);

        Steps("_ChangeLocation:2", "_SelectLocation", "_Fight");
        // Location 2's fight loads scene 3 and counts as the first fight.
        Assert.Equal(3, EngineHost.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("fightcount"));
    }

    [Fact]
    public void MoneyComesFromGiftsRewardsAndTheAKeyAndZWipesTheSaveOnlyInTheEditor()
    {
        Program.Start(false);
        Steps("GiveHimSomeMoney:500");
        Assert.Equal("500", Menu.Text_Money.text);
        // Z outside the editor keeps the save. In the editor it deletes keys such as money and
        // openninja0, and A then sets money to 99999.
        Steps("GiveMoney", "key:Z");
        Assert.Equal("99999", Menu.Text_Money.text);
        Assert.True(PlayerPrefs.HasKey("openninja0"));
        Application.isEditor = true;
        Steps("key:Z");
        Assert.False(PlayerPrefs.HasKey("openninja0"));
        Assert.False(PlayerPrefs.HasKey("money"));
        Steps("key:A");
        Assert.Equal(99999, Money);
    }
}
