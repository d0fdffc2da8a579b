// The start: plays the engine's part for the game's scripts. It builds the scenes in code, as their
// scene files would hold them (blank placeholders for sprites, materials and meshes), loads scene 0,
// and turns each step of the command line into a click, a key, a wait or a knock-out, followed by
// one frame. After each step it prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main reads the steps, Start builds a run, and Step hands each step to Click, KnockOut or a plain
/// frame. Show then prints the visible state. Every object and the active scene live in EngineHost,
/// so Start can be called again for a new run, as the tests do.
/// </summary>
public static class Program
{
    /// <summary>
    /// Game time of one ordinary step's frame: 0.02 seconds, so fifty frames a second. A wait step
    /// replaces it for its one frame.
    /// </summary>
    const float FrameSeconds = 0.02f;
    /// <summary>
    /// Bone names given, in this order, to the editor scene's Original and to each copy, so a
    /// copy's bones can be matched to the Original's by name.
    /// </summary>
    static readonly string[] Bones = { "Hips", "Head", "Hand L", "Hand R" };

    public static int Main(string[] args)
    {
        // The flag counts only as the first argument; every other argument, a later --editor
        // included, is a step.
        bool editor = args.Length > 0 && args[0] == "--editor";
        Start(editor);
        Console.Write(Show());
        foreach (string step in args.Skip(editor ? 1 : 0))
        {
            Console.WriteLine("> " + step);
            // The first step that nothing answers to ends the run with code 1 and without Quit, so
            // no script gets OnApplicationQuit.
            if (!Step(step))
            {
                Console.WriteLine("Nothing in scene " + EngineHost.ActiveScene + " answers to '" + step + "'.");
                return 1;
            }
            Console.Write(Show());
        }
        EngineHost.Quit();
        return 0;
    }

    /// <summary>A new run, in the editor or as a player's game: the build list, scene 0 loaded and its first frame.</summary>
    public static void Start(bool editor)
    {
        // Set before Boot and Load, so every script woken while scene 0 loads already reads the
        // right value.
        Application.isEditor = editor;
        // The build list by index: an editor run has only the editor scene, while a game has the
        // menu at 0 and the same Arena builder at 1 to 4, which differ only in index.
        EngineHost.Boot(editor ? new Action[] { Editor } : new Action[] { Menu, Arena, Arena, Arena, Arena });
        EngineHost.Load(0);
        // One frame, so each script's Start and first Update have run before Show prints the
        // opening state.
        EngineHost.Frame(FrameSeconds);
    }

    /// <summary>Runs one step and then a frame; false when nothing in the scene answers to it.</summary>
    public static bool Step(string step)
    {
        // Splits at the first colon only: "key:A" gives name key and arg A, "wait:1.5" gives wait
        // and 1.5, and a bare "copynow" gives arg null.
        string[] parts = step.Split(':', 2);
        string name = parts[0], arg = parts.Length > 1 ? parts[1] : null;
        KeyCode[] keys = new KeyCode[0];
        // A wait is one long frame, not many short ones: wait:1.5 gives a single frame whose
        // unscaledDeltaTime is 1.5, not 75 frames of 0.02.
        float seconds = FrameSeconds;
        // The key counts as down only in the frame run below, because Frame clears the keys after
        // it. Enum.Parse throws on a name that KeyCode lacks.
        if (name == "key")
            keys = new[] { Enum.Parse<KeyCode>(arg) };
        else if (name == "wait")
            seconds = float.Parse(arg, CultureInfo.InvariantCulture);
        else if (!(name == "ko" ? KnockOut(int.Parse(arg)) : Click(name, arg)))
            return false;
        // Runs after a click or knock-out too, so scripts woken or loaded by it get Start and
        // Update before Show. A step named key, wait or ko never reaches Click.
        EngineHost.Frame(seconds, keys);
        return true;
    }

    /// <summary>A button's public method, or an Inspector tick of a public bool field.</summary>
    static bool Click(string name, string arg)
    {
        // Scripts are tried in the order their objects were created and their components added,
        // and within one script a method before a field. The first match takes the step, so a name
        // shared by two scripts reaches only the first.
        foreach (MonoBehaviour script in Active().SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            // DeclaredOnly keeps out methods inherited from MonoBehaviour and its bases, such as
            // ToString, so only the script's own public methods count as buttons.
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // GetField with no flags finds public instance or static fields, inherited ones too. A
            // field that is not bool is passed over and the search goes on to the next script.
            FieldInfo field = script.GetType().GetField(name);
            if (method != null)
            {
                // Converts the step's one argument to each parameter's type with the invariant
                // culture, so name:2 passes the integer 2 to an int parameter. A null arg for a
                // value-type parameter makes Convert.ChangeType throw.
                object[] args = method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                // DoNotWrapExceptions lets an exception from the script surface as itself, not
                // wrapped in a TargetInvocationException.
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                return true;
            }
            if (field != null && field.FieldType == typeof(bool))
            {
                // Only sets the field; a script that reads it sees it in the frame that Step runs
                // next.
                field.SetValue(script, true);
                return true;
            }
        }
        return false;
    }

    /// <summary>The fight ends as the fighting engine ends it, and the end-of-fight panel shows.</summary>
    static bool KnockOut(int loser)
    {
        // Searches all objects, not only active ones, because the end panel is built inactive. The
        // menu and editor scenes have no GameController, so there a ko step is not answered.
        GameObject panel = EngineHost.Objects.FirstOrDefault(o => o.GetComponent<GameController>() != null);
        if (panel == null)
            return false;
        // ko:1 sets player 1's life to 0 and player 2's to its character's full lifePoints, and
        // ko:2 does the reverse. Any other number leaves both at full life. GetPlayer1 and
        // GetPlayer2 find the fighters by name among active objects.
        UFE.GetPlayer1().currentLifePoints = loser == 1 ? 0 : UFE.config.p1CharStorage.lifePoints;
        UFE.GetPlayer2().currentLifePoints = loser == 2 ? 0 : UFE.config.p2CharStorage.lifePoints;
        // Activating it outside a load wakes GameController at once with Awake and OnEnable. The
        // frame after this step then starts and updates it.
        panel.SetActive(true);
        return true;
    }

    public static string Show()
    {
        // Scene index first, then visible texts, named objects, images and, in an arena, fighter
        // data. Each list follows object creation order, so the output is stable between runs.
        var shown = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + "\n");
        // A disabled Text, such as the arena's loading label, stays out until something enables
        // it.
        foreach (Text text in Active().Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled))
            shown.Append(text.name + ": " + text.text + "\n");
        // Lists active objects whose names start with these prefixes, so hiding a panel, button or
        // model removes it from this line.
        shown.Append("shown:" + string.Concat(Active().Where(o => o.name.StartsWith("BTN_") || o.name.StartsWith("Panel_")
            || o.name.StartsWith("Model_") || o.name.StartsWith("LocationName") || o.name.StartsWith("FightScreen_")).Select(o => " " + o.name)) + "\n");
        // Bars print their fill, e.g. 0.5 for a half bar. Other images print their sprite's name,
        // or nothing when sprite is null.
        foreach (Image image in Active().Select(o => o.GetComponent<Image>()).Where(i => i != null && i.enabled))
            shown.Append(image.name + ": " + (image.name.StartsWith("Bar_") ? image.fillAmount.ToString(CultureInfo.InvariantCulture) : image.sprite?.name) + "\n");
        // Only arena scenes have a UFE, so menu and editor runs skip the fighter, mesh and stage
        // lines.
        if (UnityEngine.Object.FindObjectOfType<UFE>() != null)
        {
            // A fighter slot set to null, as UFE.EndGame does, is skipped. Each hit prints its
            // strength and damage, so an untouched character from Characters gives "hits Weak 0
            // Medium 0 Heavy 0 Crumple 0".
            foreach (CharacterInfo fighter in new[] { UFE.config.p1CharStorage, UFE.config.p2CharStorage }.Where(f => f != null))
                shown.Append("fighter " + fighter.characterName + ": life " + fighter.lifePoints + ", hits"
                    + string.Concat(fighter.moves[0].attackMoves.SelectMany(m => m.hits).Select(h => " " + h.hitStrength + " " + h.damageOnHit)) + "\n");
            // Prints each active PlayerMesh under its root's name (Player1, Player2), listing only
            // the parts active now, each with its material. Then come the shorts' materials,
            // "Skin0/Skin1" as built.
            foreach (PlayerMesh mesh in Active().Select(o => o.GetComponent<PlayerMesh>()).Where(m => m != null))
                shown.Append(mesh.transform.root.name + " wears" + string.Concat(mesh.hairs.Concat(mesh.arms).Concat(mesh.tShort).Concat(mesh.helmet)
                    .Where(p => p.activeSelf).Select(p => " " + p.name + (p.GetComponent<SkinnedMeshRenderer>().material == null ? "" : "/" + p.GetComponent<SkinnedMeshRenderer>().material.name)))
                    + ", shorts " + string.Join("/", mesh.matShort.materials.Select(m => m.name)) + "\n");
            // With no stage selected, both boundaries print empty. Time scale shows 0 while
            // UFE.PauseGame(true) holds.
            shown.Append("stage " + UFE.config.selectedStage?.leftBoundary + " to " + UFE.config.selectedStage?.rightBoundary
                + ", time scale " + Time.timeScale + "\n");
        }
        // Uses all objects, active or not, so the editor scene's hidden Original and Copy1 also
        // print. Each box shows bone@root, e.g. Head@Copy0, which tells whose skeleton it hangs
        // on.
        foreach (HitBoxesScript boxes in EngineHost.Objects.SelectMany(o => o.GetComponents<HitBoxesScript>()))
            shown.Append(boxes.name + " hit boxes:" + string.Concat(boxes.hitBoxes.Select(h => " " + h.position.name + "@" + h.position.root.name)) + "\n");
        return shown.ToString();
    }

    /// <summary>
    /// activeInHierarchy also hides a child whose parent, or any ancestor, is inactive.
    /// </summary>
    static IEnumerable<GameObject> Active()
    {
        return EngineHost.Objects.Where(o => o.activeInHierarchy);
    }

    // Scene 0, the menu.
    static void Menu()
    {
        // Tagged MainCamera, so Camera.main can find it.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Ads").AddComponent<GBNHZshow>();
        new GameObject("Flurry").AddComponent<LANRIDORFlurry>();
        MenuManager menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        // Each name must be a public field of MenuManager, or GetField gives null and Fill fails.
        // The field's type decides whether the object stays bare or gets that component.
        Fill(menu, "Panel_Welcome Panel_NinjaSelect Panel_LocationSelect Panel_LeagueSelect BTN_NextNinja BTN_PreviousNinja"
            + " BTN_BuyNinja BTN_SelectNinja BTN_BuyBoom BTN_BuyHP BTN_NextLocation BTN_PreviousLocation BTN_BuyLocation"
            + " BTN_SelectLocation Text_Money Text_NinjaCost Text_BuyBoomCost Text_BuyHPCost Text_LocationCost Text_EnemyLevel"
            + " CharacterName CharacterName1 EnemyName Bar_Boom Bar_Boom_Gray Bar_HP Bar_Hp_Gray flagImage flagPlayer flagEnemy");
        // Only the welcome panel stays active, so scene 0 opens on it.
        menu.Panel_NinjaSelect.SetActive(false);
        menu.Panel_LocationSelect.SetActive(false);
        menu.Panel_LeagueSelect.SetActive(false);
        // Eight models, Model_Ninja0 to Model_Ninja7, and below them eight enemy figures hidden
        // from the start; the counts match the eight-entry arrays further down.
        menu.Model_Ninja = Objects("Model_Ninja", 8);
        menu.FightScreen_EnemyNinjas = Objects("FightScreen_EnemyNinjas", 8);
        Array.ForEach(menu.FightScreen_EnemyNinjas, enemy => enemy.SetActive(false));
        menu.Model_Location = Objects("Model_Location", 4);
        menu.LocationName = Objects("LocationName", 4);
        // One array serves both fields, with odd indices true: [false, true, false, true, ...]. A
        // change through either field shows in the other.
        menu.Model_Ninjagender = menu.Model_Ninjagenderenemy = Enumerable.Range(0, 8).Select(i => i % 2 == 1).ToArray();
        menu.flags = Things<Sprite>("Flag", 8);
        // One entry per ninja index, 0 to 7.
        menu.maxdamage = new[] { 5, 4, 5, 6, 6, 7, 8, 8 };
        menu.maxstamina = new[] { 4, 3, 4, 5, 6, 6, 7, 8 };
    }

    // Scenes 1 to 4, the arenas of locations 0 to 3.
    static void Arena()
    {
        // Objects built during Load are not woken until the whole scene exists, so no script's
        // Awake sees half a scene.
        UFE ufe = new GameObject("UFE").AddComponent<UFE>();
        // Four stages, stage i running from -10-i to 10+i, e.g. stage 2 from -12 to 12.
        ufe.UFE_Config = new UFE_Config { stages = Enumerable.Range(0, 4).Select(i => new StageOptions { leftBoundary = -10 - i, rightBoundary = 10 + i }).ToArray() };
        Selector selector = new GameObject("Selector").AddComponent<Selector>();
        // Eight characters each: Fighter0 to Fighter7 and Bot0 to Bot7.
        selector.players = Characters("Fighter");
        selector.bots = Characters("Bot");
        // These names are what UFE.GetPlayer1 and GetPlayer2 look up.
        Fighter("Player1");
        Fighter("Player2");
        GameObject rig = new GameObject("InputRig");
        rig.AddComponent<InputRig>();
        Child(rig, "Canvas").AddComponent<Canvas>();
        GameObject end = new GameObject("Panel_End");
        // The panel is inactive, so KnockOut can show it later and wake its GameController then.
        end.AddComponent<GameController>().scoretext = Child(end, "Text_Score").AddComponent<Text>();
        end.SetActive(false);
        GameObject loading = new GameObject("Loading") { tag = "hide" };
        Image screen = loading.AddComponent<Image>();
        screen.sprite = Things<Sprite>("LoadingScreen", 1)[0];
        // Image and label start disabled, so Show lists neither until a script enables them.
        screen.enabled = false;
        Text label = Child(loading, "Text_Loading").AddComponent<Text>();
        label.text = "Loading...";
        label.enabled = false;
        new GameObject("Controller_Screen").AddComponent<Controller_Screen>();
        new GameObject("Ads").AddComponent<GBNHZshow>();
        new GameObject("Flurry").AddComponent<LANRIDORFlurry>();
    }

    // With --editor: the scene of the two editor tools.
    static void Editor()
    {
        GameObject original = new GameObject("Original");
        // One hit box per bone, each on the Original's own child of that name. The Original is
        // then made inactive, so none of its scripts is woken or updated, though it stays in
        // EngineHost.Objects.
        original.AddComponent<HitBoxesScript>().hitBoxes = Bones.Select(b => new HitBox { position = Child(original, b).transform }).ToArray();
        original.SetActive(false);
        // Copy0 and Copy1 get the same bone names but no HitBoxesScript.
        GameObject[] copies = Objects("Copy", 2);
        foreach (GameObject copy in copies)
            foreach (string bone in Bones)
                Child(copy, bone);
        // Copy1 starts inactive, and the tests expect it to stay so.
        copies[1].SetActive(false);
        ChangerBone changer = new GameObject("ChangerBone").AddComponent<ChangerBone>();
        changer.original = original;
        changer.Copy = copies[0];
        // Copy is Copy0, while CopyList holds both copies, the inactive one included.
        changer.CopyList = copies;
        CreateNewCharacter creator = new GameObject("CreateNewCharacter").AddComponent<CreateNewCharacter>();
        creator.originalHitBox = original;
        creator.copyHitBox = copies[0];
    }

    static void Fighter(string name)
    {
        // A player root with ControlsScript and a child Model with PlayerMesh. Each part set is
        // three inactive objects with an empty renderer, and the shorts renderer holds Skin0 and
        // Skin1.
        GameObject player = new GameObject(name);
        player.AddComponent<ControlsScript>();
        PlayerMesh mesh = Child(player, "Model").AddComponent<PlayerMesh>();
        mesh.hairs = Parts(mesh, "Hair");
        mesh.arms = Parts(mesh, "Arm");
        mesh.tShort = Parts(mesh, "Shirt");
        mesh.helmet = Parts(mesh, "Helmet");
        mesh.matShort = Child(mesh.gameObject, "Shorts").AddComponent<SkinnedMeshRenderer>();
        mesh.matShort.materials = Things<Material>("Skin", 2);
        mesh.colorShortAndArms = Things<Material>("Color", 3);
        mesh.colorSportKit = Things<Material>("Kit", 3);
    }

    static GameObject[] Parts(PlayerMesh mesh, string name)
    {
        // Names run Hair0 to Hair2 and so on, parented under Model, so their root is the player
        // object that Show prints.
        GameObject[] parts = Objects(name, 3);
        foreach (GameObject part in parts)
        {
            part.transform.parent = mesh.transform;
            part.AddComponent<SkinnedMeshRenderer>();
            part.SetActive(false);
        }
        return parts;
    }

    static CharacterInfo[] Characters(string name)
    {
        // Eight characters, name0 to name7, each with one move set holding one attack move per
        // HitStrengh value, four in all, each with one hit of that strength. lifePoints and damage
        // keep their default 0.
        return Enumerable.Range(0, 8).Select(i => new CharacterInfo
        {
            characterName = name + i,
            moves = new[] { new MoveSetData { attackMoves = Enum.GetValues<HitStrengh>().Select(s => new MoveInfo { hits = new[] { new Hit { hitStrength = s } } }).ToArray() } }
        }).ToArray();
    }

    /// <summary>Each named field of the script gets an object of that name, with the field's component.</summary>
    static void Fill(MonoBehaviour script, string fields)
    {
        foreach (string name in fields.Split(' '))
        {
            FieldInfo field = script.GetType().GetField(name);
            GameObject gameObject = new GameObject(name);
            // A field type other than GameObject must be a Component type, since AddComponent
            // casts the new instance to Component.
            field.SetValue(script, field.FieldType == typeof(GameObject) ? gameObject : gameObject.AddComponent(field.FieldType));
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The index is appended to the name: Objects("Copy", 2) gives Copy0 and Copy1.
    /// </summary>
    static GameObject[] Objects(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new GameObject(name + i)).ToArray();
    }

    /// <summary>
    /// Plain engine objects, not GameObjects, so they join no scene and Load never unloads them.
    /// </summary>
    static T[] Things<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }
}
