/*
 * Runs the main menu: choosing and buying fighters, their HP and damage upgrades, locations, and
 * the enemy for the next fight, with all progress kept in PlayerPrefs. Start loads the save, rolls
 * shop stats once and builds each screen. Button handlers change SelectedNinja or
 * SelectedLocation, then call SetNinjaSelectionInterface or SetLocationSelectionInterface, which
 * rebuild buttons, prices and bars from PlayerPrefs. Money lives only under the "money" key, and
 * Update refreshes its label every frame. _Fight writes the enemy settings and fight counter, then
 * loads the scene for the chosen location. Purchases and upgrades can trigger GBNHZshow ads.
 */
using UnityEngine;
using System;
using Heyzap;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    [Header("Персонажи")]
    public GameObject[] persons;
    public GameObject[] modelsHair;
    public GameObject[] modelsArm;
    public GameObject[] modelsSportKit;
    public GameObject[] modelsHelmet;

    public SkinnedMeshRenderer[] modelsSkin;
    public Material[] colorMaterial;
    public Material[] colorSportKitMaterial;

    public GameObject[] customize;
    public GameObject lText;

    public int idSelectedHair, idHair;
    public GameObject iconMoneyHair;
    public Text btnHairText;

    public int idSelectedArm, idArm;
    public GameObject iconMoneyArm;
    public Text btnArmText;

    public int idSelectedColor, idColor;
    public GameObject iconMoneyColor;
    public Text btnColorText;

    public int idSelectedKit, idKit;
    public GameObject iconMoneyKit;
    public Text btnKitText;

    public int[] hairsInShop;
    public int[] armsInShop;
    public int[] sportkitInShop;
    public int[] colorInShop;

    [Header("Враг")]
    public GameObject[] modelsEnemyHair;
    public GameObject[] modelsEnemyArm;
    public SkinnedMeshRenderer[] modelsEnemySkin;
    public GameObject[] modelsEnemySportKit;
    public GameObject[] modelsEnemyHelmet;

    [Header("Стоимость и зависимости")]
    public int[] maxdamage, maxstamina, damageCost, staminaCost;

    /// <summary>
    /// Price of each fighter by index. Index 0 is free, and Start marks it open. GenerateShop also
    /// scales each fighter's stat total from this price.
    /// </summary>
    private int[] NinjaCosts = new int[]{ 0, 500, 750, 1000, 1250, 1500, 2000, 3000};

    /// <summary>
    /// Price of each location by index. SetLocationSelectionInterface indexes this array and
    /// Model_Location with the same SelectedLocation, so the two must line up.
    /// </summary>
    private int[] LocationCosts = new int[]{ 0, 2000, 3000, 2000 };

    /// <summary>
    /// Cost of the next upgrade, indexed by the current HP or damage level. Level 0 costs 100,
    /// level 8 costs 500, and level 9 is priced at 1000000.
    /// </summary>
    private int[] UpgradeCosts = new int[]{ 100, 150, 200, 250, 300, 350, 400, 450, 500, 1000000 };

    [Header("Счетчики для магазина")]
    private int SelectedNinja;

    public int animcountneed;
    private int animcountcurrent;

    [Header("Кнопки для покупки кастомизации")]
    public GameObject[] btnBuyCustoms;
    public GameObject[] btnSelectCustoms;
    public GameObject[] btnSelectedCustoms;
    public Text[] textCosts;

    private string[] namesM = new string[]{
        "John",
        "Mark",
        "Hokama",
        "Mitchel",
        "Erick",
        "Walter",
        "Bobby",
        "Joseph"
    };

    private string[] namesF = new string[]{
        "Kate",
        "Maria",
        "Erica",
        "Ann",
        "Emma",
        "Josephina"
    };

    private string[] namesME = new string[]{
        "Brown",
        "Brick",
        "Jack",
        "Steve",
        "Marty"
    };

    private string[] namesFE = new string[]{
        "Jane",
        "Teena",
        "Rachel",
        "Katerina",
        "Rosa"
    }; 

    [Header("Экраны")]
    public GameObject Panel_LocationSelect;
    public GameObject Panel_LeagueSelect;
    public GameObject Panel_NinjaSelect;
    public GameObject Panel_Welcome;
    private GameObject NextPanel;
    public Text Text_Money;

    /// <summary>
    /// adCallCount counts every call, so an ad is attempted on the 2nd, 5th, 8th... call, and only
    /// once the ad cooldown allows it.
    /// </summary>
    public void showadsmag(){
        if(adCallCount % 3 == 1){
            if(GBNHZshow.Instance.canShow){
                GBNHZshow.Instance.ShowNow();
            }
        }
        adCallCount++;
    }

    //---
    public GameObject[] Model_Ninja;
    /// <summary>
    /// Per fighter, false picks a player name from namesM and true picks one from namesF. The enemy
    /// array chooses between namesME and namesFE the same way.
    /// </summary>
    public bool[] Model_Ninjagender;
    public bool[] Model_Ninjagenderenemy;
    public GameObject BTN_NextNinja;
    public GameObject BTN_PreviousNinja;
    public GameObject BTN_BuyNinja;
    public GameObject BTN_SelectNinja;
    public Text Text_NinjaCost;

    public Image Bar_Boom;
    public Image Bar_Boom_Gray;
    public Image Bar_HP;
    public Image Bar_Hp_Gray;

    public GameObject BTN_BuyBoom;
    public GameObject BTN_BuyHP;
    public Text Text_BuyBoomCost;
    public Text Text_BuyHPCost;
    
    private int adCallCount, Num2;
    //---

    //---
    private int SelectedLocation;
    //---

    //---
    public GameObject[] Model_Location;
    public GameObject[] LocationName;
    public GameObject BTN_NextLocation;
    public GameObject BTN_PreviousLocation;
    public GameObject BTN_BuyLocation;
    public GameObject BTN_SelectLocation;
    public Text Text_LocationCost;
    //---

    //---
    public GameObject BTN_StrongerEnemy;
    public GameObject BTN_WeakerEnemy;
    //---

    //---
    public Text Text_EnemyLevel;
    private int enemyninja_level;
    private int enemyninja_model;
    public GameObject[] FightScreen_MyNinjas;
    public GameObject[] FightScreen_EnemyNinjas;

    public int gameLevelCurrent;
    public int gameLevelMax;

    public Text CharacterName;
    public Text CharacterName1;
    public Text EnemyName;
    public Text EnemyFamily;

    public Image flagImage;
    public Sprite[] flags;
    public Image flagPlayer;
    public Image flagEnemy;

    //---
    void Start()
    {
        adCallCount = 0;
        Num2 = 0;

        if(!PlayerPrefs.HasKey("money")){
            PlayerPrefs.SetInt("money", 0);
        }

        GlobalStack.Loader();

        // Fighter 0 and location 0 are always owned, because these writes run on every start.
        PlayerPrefs.SetInt("openninja0", 1);
        SelectedNinja = PlayerPrefs.GetInt("ninja_player", 0);
        SetNinjaSelectionInterface();

        GlobalStack.fights = PlayerPrefs.GetInt("fightcount");
        // Reuses the saved name for this fighter or rolls a new one. RandomName(false, index)
        // stores the new name under CharName plus the index.
        if(!PlayerPrefs.HasKey("CharName"+SelectedNinja)){
            CharacterName1.text = RandomName(false, SelectedNinja);
            CharacterName.text = CharacterName1.text;
        }
        else{
            CharacterName.text = PlayerPrefs.GetString("CharName"+SelectedNinja);
            CharacterName1.text = PlayerPrefs.GetString("CharName"+SelectedNinja);
        }

        PlayerPrefs.SetInt("openlocation0", 1);
        SelectedLocation = PlayerPrefs.GetInt("location", 0);
        SetLocationSelectionInterface();

        //---

        if(PlayerPrefs.GetInt("GenerateShop") == 0){
            // The GenerateShop flag makes the random stat roll happen once per save, so later
            // starts keep the rolled values.
            GenerateShop();
            PlayerPrefs.SetInt("GenerateShop", 1);
        }

        SetFightScreen();
        
        money_Update();

        enemyninja_level = PlayerPrefs.GetInt("ninja_enemy");

        //---
        if(PlayerPrefs.GetInt("NotFirstRun") == 1){

            // A stored NotFirstRun of 1 skips the welcome panel and opens fighter selection. It is
            // cleared right away, so each write of 1 skips the welcome panel for one start only.
            Panel_Welcome.SetActive(false);
            Panel_NinjaSelect.SetActive(true);

            PlayerPrefs.SetInt("NotFirstRun", 0);
        }

        // This is the default panel after fighter selection, until _SetWindowAfterNinjaSelect
        // changes it.
        NextPanel = Panel_LocationSelect;

        gameLevelCurrent = PlayerPrefs.GetInt("GameLvlCurrent", 0);

        idHair = PlayerPrefs.GetInt("idHair");
        idArm = PlayerPrefs.GetInt("idArm");
        idColor = PlayerPrefs.GetInt("idColor");
        idKit = PlayerPrefs.GetInt("idKit");

        // Replaces the enemy level just read from ninja_enemy with one derived from
        // gameLevelCurrent.
        SetCurrentGetEnded();
        LoadMarket();
        Camera.main.transform.position = new Vector3(2, 8, -10);
        Camera.main.transform.eulerAngles = new Vector3(22, 0, 0);
    }
    //---
    public void GenerateShop(){
        for(int i = 1; i < NinjaCosts.Length;i++){
            // The stat total scales with price. Fighter 1 costs 500, so 500/1000*6 = 3; fighter 2
            // at 750 gives 4.5, cut to 4; fighter 7 at 3000 gives 18. The integer Random overload
            // excludes its upper bound, so Stamina falls in 0 to total-1 and Damage gets the rest,
            // which is never 0. Fighter 0 is skipped and keeps whatever stats are stored for it.
            float maxvalue = (float)NinjaCosts[i]/1000 * 6;
            int Stamina = UnityEngine.Random.RandomRange(0,(int)maxvalue);
            int Damage = (int)maxvalue - Stamina;
            PlayerPrefs.SetInt("stats_ninja_hp_"+i, Stamina);
            PlayerPrefs.SetInt("stats_ninja_damagemultiplier_"+i, Damage);
            int count = 0;
            // The belt level counts the leading maxdamage entries that Damage exceeds, stopping at
            // the first it does not. The second loop carries on from that index and counts
            // maxstamina entries that Stamina exceeds. The result stays between 0 and the length
            // of maxdamage.
            for(int k = 0;k<maxdamage.Length; k++){
                if(Damage > maxdamage[k]){
                    count++;
                }
                else{
                    break;
                }
            }
            for(int j = count;j<maxdamage.Length;j++){
                if(Stamina > maxstamina[j]){
                    count++;
                }else{
                    break;
                }
            }
            PlayerPrefs.SetInt("beltlevel" + i, count);
        }
    }
    
    //---
    public void GiveMoney(){
        PlayerPrefs.SetInt("money", 99999);
        money_Update();
    }
    //---
    void Update()
    {
        // flags is indexed by fighter, and GenerateEnemy indexes it the same way, so it needs an
        // entry for every fighter index.
        flagImage.sprite = flags[SelectedNinja];
        money_Update();
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.A))
        {
            PlayerPrefs.SetInt("money", 99999);
        }
        // Z wipes the save only in the editor, as a developer's reset, never in a player's game.
        if (Application.isEditor && ControlFreak2.CF2Input.GetKeyDown(KeyCode.Z))
        {
            PlayerPrefs.DeleteAll();
        }
        // Gray bars show each fighter's cap out of 8 levels, behind the filled bars that
        // SetNinjaSelectionInterface sets to level/8.
        Bar_Boom_Gray.fillAmount = (float)maxdamage[SelectedNinja]/8;
        Bar_Hp_Gray.fillAmount = (float)maxstamina[SelectedNinja]/8;
        
        // This rebuilds every frame, so the location buttons and models follow PlayerPrefs even
        // when a value changes outside this class's handlers.
        SetLocationSelectionInterface();
    }
    //---
    public void LoadMarket()
    {
    }

    //---
    private string RandomName(int i)
    {
        string name = string.Empty;
        System.Random rand = new System.Random();

        switch (i)
        {
            case 0:
                name = "Аutomaton " + (char)rand.Next('A', 'Z')+ UnityEngine.Random.Range(10,100);
                break;

            case 1:
                name = "Tin Man " + (char)rand.Next('A', 'Z')+ UnityEngine.Random.Range(10,100);
                break;

            case 2:
                name = "Arcee " + (char)rand.Next('A', 'Z')+ UnityEngine.Random.Range(10,100);
                break;

            case 3: 
                name = "Pretty " + (char)rand.Next('A', 'Z')+ UnityEngine.Random.Range(10,100);
                break;
        }

        return name;
    }

    /// <summary>
    /// Picks from the male or female list according to the gender flag at index. Only player
    /// names are saved, under "CharName"+index. Enemy names are saved by the caller.
    /// </summary>
    private string RandomName(bool enemy, int index)
    {
        string name = string.Empty;

        if(enemy == false){
            if(Model_Ninjagender[index] == false){
                name = namesM[UnityEngine.Random.Range(0,namesM.Length)];
            }else{
                name = namesF[UnityEngine.Random.Range(0,namesF.Length)];
            }
            PlayerPrefs.SetString("CharName"+index, name);
        }
        else{
            if(Model_Ninjagenderenemy[index] == false){
                name = namesME[UnityEngine.Random.Range(0,namesME.Length)];
            }else{
                name = namesFE[UnityEngine.Random.Range(0,namesFE.Length)];
            }
        }

        return name;
    }
    //---
    public void SetNinjaSelectionInterface()
    {
       // Next is hidden on the last fighter and Previous on the first. This is what keeps
       // _ChangeNinja's unchecked step inside Model_Ninja.
       if (SelectedNinja >= Model_Ninja.Length - 1)
        {
            BTN_NextNinja.SetActive(false);
        }
        else
        {
            BTN_NextNinja.SetActive(true);
        }

        if (SelectedNinja > 0)
        {
            BTN_PreviousNinja.SetActive(true);
        }
        else
        {
            BTN_PreviousNinja.SetActive(false);
        }

        for (int a = 0; a < Model_Ninja.Length; a++)
        {
            if (a == SelectedNinja)
            {
                Model_Ninja[a].SetActive(true);
            }
            else
            {
                Model_Ninja[a].SetActive(false);
            }
        }

        // A fighter counts as owned when openninja plus its index is 1. An unowned fighter shows
        // its price instead of the Select button.
        if (PlayerPrefs.GetInt("openninja" + SelectedNinja) == 0)
        {
            BTN_BuyNinja.SetActive(true);
            Text_NinjaCost.text = NinjaCosts[SelectedNinja].ToString();
            BTN_SelectNinja.SetActive(false);
        }
        else
        {
            BTN_BuyNinja.SetActive(false);
            BTN_SelectNinja.SetActive(true);
        }

        int value = PlayerPrefs.GetInt("stats_ninja_hp_" + SelectedNinja);
        // Each level fills an eighth of the bar, so level 4 shows the bar half full.
        Bar_HP.fillAmount = value * 0.125f;

        if (value >= maxstamina[SelectedNinja])
        {
            BTN_BuyHP.SetActive(false);
            Text_BuyHPCost.text = "MAX";
        }
        else
        {
            // The price is for the step up from the current level. Upgrade buttons appear only on
            // owned fighters.
            Text_BuyHPCost.text = UpgradeCosts[value].ToString();
            if (PlayerPrefs.GetInt("openninja" + SelectedNinja) == 1)
            {
                BTN_BuyHP.SetActive(true);
            }
            else
            {
                BTN_BuyHP.SetActive(false);
            }
        }
        // The shown levels are copied into GlobalStack on every rebuild, for HP here and for
        // damage below.
        GlobalStack.currentHPlvl = value;

        value = PlayerPrefs.GetInt("stats_ninja_damagemultiplier_" + SelectedNinja);
        Bar_Boom.fillAmount = value * 0.125f;

        if (value >= maxdamage[SelectedNinja])
        {
            BTN_BuyBoom.SetActive(false);
            Text_BuyBoomCost.text = "MAX";
        }
        else
        {
            Text_BuyBoomCost.text = UpgradeCosts[value].ToString();

            if (PlayerPrefs.GetInt("openninja" + SelectedNinja) == 1)
            {
                BTN_BuyBoom.SetActive(true);
            }
            else
            {
                BTN_BuyBoom.SetActive(false);
            }
        }
        GlobalStack.currentDamagelvl = value;
        Model_Ninja[SelectedNinja].SetActive(true);
    }
    //---
    public void _ChangeNinja(int index)
    {
        // Adds the step without a bounds check. The name lookup below saves a rolled name for any
        // fighter that is seen here for the first time.
        SelectedNinja += index;
        if(!PlayerPrefs.HasKey("CharName"+SelectedNinja)){
            CharacterName1.text = RandomName(false, SelectedNinja);
            CharacterName.text = CharacterName1.text;
        }
        else{
            CharacterName.text = PlayerPrefs.GetString("CharName"+SelectedNinja);
            CharacterName1.text = PlayerPrefs.GetString("CharName"+SelectedNinja);
        }
        SetNinjaSelectionInterface();
        LoadMarket();
    }
    //---
    public void _SetWindowAfterNinjaSelect(int index)
    {
        // Only 0 and 1 are handled; any other value leaves NextPanel as it was.
        if (index == 0)
        {
            NextPanel = Panel_LocationSelect;
        }

        if (index == 1)
        {
            NextPanel = Panel_LeagueSelect;
        }
    }
    //---
    public void _SelectNinja()
    {
        // Saves the choice as ninja_player, which Start reads back. It then hides the preview
        // model and opens whichever panel NextPanel holds.
        PlayerPrefs.SetInt("ninja_player", SelectedNinja);
        GlobalStack.selectperson = SelectedNinja;
        Model_Ninja[SelectedNinja].SetActive(false);
        Panel_NinjaSelect.SetActive(false);
        NextPanel.SetActive(true);

        FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Player selected ninja " + SelectedNinja); 
    }
    //---
    public void _TryToBuyNinja()
    {
        int cash = PlayerPrefs.GetInt("money");
        // A failed purchase changes nothing stored. The screen is still rebuilt, and
        // animcountcurrent still counts the attempt.
        if (cash >= NinjaCosts[SelectedNinja])
        {
            cash -= NinjaCosts[SelectedNinja];
            PlayerPrefs.SetInt("money", cash);
            PlayerPrefs.SetInt("openninja" + SelectedNinja, 1);
            FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Player buyed ninja " + SelectedNinja);
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Boxer ", SelectedNinja.ToString());
            // Unlike upgrades, a purchase calls ShowNow without checking canShow. ShowNow still
            // needs a loaded ad, and it restarts the cooldown.
            GBNHZshow.Instance.ShowNow();
        }
        
        SetNinjaSelectionInterface();
        money_Update();
        animcountcurrent++;
    }
    //---
    public void _TryToBuyUpgrade(bool HP)
    {
        int cash = PlayerPrefs.GetInt("money");
        int value;

        if (HP)
        {
            value = PlayerPrefs.GetInt("stats_ninja_hp_" + SelectedNinja);
        }
        else
        {
            value = PlayerPrefs.GetInt("stats_ninja_damagemultiplier_" + SelectedNinja);
        }

        // Affordability is checked against the cost at the current level before the cap is
        // checked. Money is written back only inside this branch, so a capped upgrade that passes
        // this check leaves cash unchanged.
        if (cash >= UpgradeCosts[value])
        {
            if (HP)
            {
                if (value < maxstamina[SelectedNinja])
                {
                    cash -= UpgradeCosts[value];
                    PlayerPrefs.SetInt("stats_ninja_hp_" + SelectedNinja, value + 1);
                    FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Player upgraded HP on ninja " + SelectedNinja + " to level " + (value + 1));

                    if(GBNHZshow.Instance.canShow){
                        // An ad is tried only when the cooldown allows it and the level being left
                        // is odd, which means upgrades to levels 2, 4, 6 and so on. For example,
                        // value 1 becomes level 2 and triggers it.
                        if(value % 2 == 1){
                            GBNHZshow.Instance.ShowNow();
                        }
                    }
                }
            }
            else
            {
                if (value < maxdamage[SelectedNinja])
                {
                    cash -= UpgradeCosts[value];
                    PlayerPrefs.SetInt("stats_ninja_damagemultiplier_" + SelectedNinja, value + 1);
                    FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Player upgraded Damage on ninja " + SelectedNinja + " to level " + (value + 1));

                    if(GBNHZshow.Instance.canShow){
                        if(value % 2 == 1){
                            GBNHZshow.Instance.ShowNow();
                        }
                    }
                }
            }
            PlayerPrefs.SetInt("money", cash);
        }
        SetNinjaSelectionInterface();
        money_Update();
        animcountcurrent++;
    }
    //---
    private void SetLocationSelectionInterface()
    {
        if (SelectedLocation >= Model_Location.Length - 1)
        {
            BTN_NextLocation.SetActive(false);
        }
        else
        {
            BTN_NextLocation.SetActive(true);
        }

        if (SelectedLocation <= 0)
        {
            BTN_PreviousLocation.SetActive(false);
        }
        else
        {
            BTN_PreviousLocation.SetActive(true);
        }

        // Model_Location and LocationName are parallel arrays. Only the pair at SelectedLocation
        // is made visible.
        for (int a = 0; a < Model_Location.Length; a++)
        {
            if (a == SelectedLocation)
            {
                Model_Location[a].SetActive(true);
                LocationName[a].SetActive(true);
            }
            else
            {
                Model_Location[a].SetActive(false);
                LocationName[a].SetActive(false);
            }
        }

        // Location ownership uses openlocation plus the index, the same way fighters do.
        if (PlayerPrefs.GetInt("openlocation" + SelectedLocation) == 0)
        {
            BTN_BuyLocation.SetActive(true);
            Text_LocationCost.text = LocationCosts[SelectedLocation].ToString();
            BTN_SelectLocation.SetActive(false);
        }
        else
        {
            BTN_BuyLocation.SetActive(false);
            BTN_SelectLocation.SetActive(true);
        }
    }
    //---
    public void _ChangeLocation(int index)
    {
        // This is the same unchecked step as in _ChangeNinja. It relies on the Next and Previous
        // location buttons being hidden at the ends.
        SelectedLocation += index;
        SetLocationSelectionInterface();
    }
    //---
    public void SetCurrentGetEnded()
    {
        // The enemy level is one above the game level until 10. A level of 3 gives 4 and 9 gives
        // 10, while 10 or more gives the same value back.
        if (gameLevelCurrent < 10)
        {
            enemyninja_level = gameLevelCurrent + 1;
        }
        else
        {
            enemyninja_level = gameLevelCurrent;
        }
    }
    //---
    public void SetFightScreen()
    {
        if(!PlayerPrefs.HasKey("CharName"+SelectedNinja)){
            CharacterName.text = RandomName(false, SelectedNinja);
        }
        else{
            CharacterName.text = PlayerPrefs.GetString("CharName"+SelectedNinja);
        }
        // The name is written back even when it was just loaded, so CharName is set for the
        // selected fighter after every call.
        PlayerPrefs.SetString("CharName"+SelectedNinja, CharacterName.text);
        
        // Shows the number of the coming fight, one past the stored count: after 4 fights it reads
        // Fight: 5.
        Text_EnemyLevel.text = "Fight: "+(GlobalStack.fights+1);
    }
    //---
    public void GenerateEnemy()
    {
        for (int a = 0; a < FightScreen_EnemyNinjas.Length; a++)
        {
            FightScreen_EnemyNinjas[a].SetActive(false);
        }
        int random; 
        
        // Redraws until the enemy differs from the player's fighter. This needs at least two
        // entries in FightScreen_EnemyNinjas when SelectedNinja is within its range; otherwise the
        // loop never ends.
        do
        {
            random = UnityEngine.Random.Range(0, FightScreen_EnemyNinjas.Length);
        }
        while (random == SelectedNinja);

        // The enemy index goes to GlobalStack and to enemyninja_model, which _Fight later stores
        // as ninja_enemy.
        GlobalStack.selectenemy = random;

        enemyninja_model = random;
        EnemyName.text = RandomName(true, random);
        FightScreen_EnemyNinjas[random].SetActive(true);
        Model_Ninja[SelectedNinja].SetActive(true);
        // Enemy names are not kept per index the way player names are. Only the last rolled name
        // is saved, under EnemyName.
        PlayerPrefs.SetString("EnemyName", EnemyName.text);

        flagEnemy.sprite = flags[random];
        flagPlayer.sprite = flags[SelectedNinja];
    }
    //---
    public void Back()
    {
        // Undoes GenerateEnemy's display by hiding every enemy model and the player's model.
        for (int a = 0; a < FightScreen_EnemyNinjas.Length; a++)
        {
            FightScreen_EnemyNinjas[a].SetActive(false);
        }
        Model_Ninja[SelectedNinja].SetActive(false);
    }
    //---
    public void _ChangeEnemyLevel(int amount)
    {
        // Changes the level that _Fight will store. SetFightScreen is rerun, but it shows the
        // fight count, not this level.
        enemyninja_level += amount;
        SetFightScreen();
    }
    //---
    public void _SelectLocation()
    {
        PlayerPrefs.SetInt("location", SelectedLocation);
        GlobalStack.selectedlocation = SelectedLocation;
        
        SetFightScreen();
    }
    //---
    public void _Fight()
    {
        // The single enemy level sets both the enemy's HP and its damage. Scores and the reward
        // are zeroed for the new fight.
        PlayerPrefs.SetInt("hp_enemy", enemyninja_level);
        PlayerPrefs.SetInt("damagemultiplier_enemy", enemyninja_level);
        PlayerPrefs.SetInt("ninja_enemy", enemyninja_model);
        PlayerPrefs.SetInt("comp_score", 0);
        PlayerPrefs.SetInt("player_score", 0);
        PlayerPrefs.SetInt("reward", 0);
        // The counter is saved before loading, so the next Start reads it back from fightcount.
        GlobalStack.fights += 1;
        PlayerPrefs.SetInt("fightcount", GlobalStack.fights);
        // Scene build indexes are offset by one from location indexes, so location 0 loads scene
        // 1.
        Application.LoadLevel(SelectedLocation + 1);
    }
    //---
    public void _TryToBuyLocation()
    {
        int cash = PlayerPrefs.GetInt("money");

        // Same pattern as _TryToBuyNinja: on failure nothing is stored, and the screen is rebuilt
        // anyway.
        if (cash >= LocationCosts[SelectedLocation])
        {
            cash -= LocationCosts[SelectedLocation];
            PlayerPrefs.SetInt("money", cash);
            PlayerPrefs.SetInt("openlocation" + SelectedLocation, 1);
        }
        money_Update();
        SetLocationSelectionInterface();
    }
    //---
    public void money_Update()
    {
        Text_Money.text = PlayerPrefs.GetInt("money").ToString();
    }
    //---
    public void GiveHimSomeMoney(int cash)
    {
        // Adds cash to the stored total and logs a Reward event through LANRIDORFlurry before
        // refreshing the label.
        PlayerPrefs.SetInt("money", (PlayerPrefs.GetInt("money") + cash));
        LANRIDORFlurry.Instance.pSetEventStr("Reward");
        money_Update();
    }

}
