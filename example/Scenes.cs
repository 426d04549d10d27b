// The scene layouts, one method a scene, as the editor would lay them out: each public field of a
// script holds an object named after the field, with the components the script uses on it.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Clearing first lets Register run again without duplicate scene numbers, which
        // Engine.Load and Application.LoadLevel look up with First.
        Engine.Scenes.Clear();
        Add(0, "Splash", Splash);
        Add(1, "MainMenu", Menu);
        // Scenes 1 and 2 share one layout, so either number builds the same menu.
        Add(2, "Menu", Menu);
        Add(3, "Penalty", Penalty);
        Add(4, "TimeMode", TimeMode);
        Add(5, "Match", Match);
    }

    static void Add(int number, string name, Action layout)
    {
        // Engine runs the layout on each switch, after dropping the last scene's objects not kept
        // by DontDestroyOnLoad, so every load builds fresh objects.
        Engine.Scenes.Add(new Scene { number = number, name = name, layout = layout });
    }

    /// <summary>Scene 0: the ad manager, the Unity Ads start and the loading screen.</summary>
    public static void Splash()
    {
        // The tag lets GameObject.FindGameObjectWithTag find this object, but only while it is
        // active.
        var ads = new GameObject("AdManager") { tag = "AdManager" };
        var manager = ads.AddComponent<FGAdManager>();
        manager.UnityID = "1234567";
        manager.RateUsLink = "com.example.keeper";
        var admob = ads.AddComponent<AdmobAdListener>();
        admob.admobBannerID = "banner-id";
        admob.admobInterstitalID = "interstitial-id";
        new GameObject("TorvonoUnityAd").AddComponent<TorvonoUnityAd>();
        var first = new GameObject("FirstScene").AddComponent<FirstScene>();
        first.Loading = new GameObject("Loading");
        first.fill = With<Image>("fill");
    }

    /// <summary>
    /// Scenes 1 and 2: team choice, mode choice, the keeper menu, the opponent picker, two pulsing
    /// buttons and the circling camera. One button sound, loading screen and popup serve the menu.
    /// </summary>
    public static void Menu()
    {
        // Objects join Engine.Objects in the order they are made here, which is the order
        // Program.Click and FindObjectOfType search.
        var country = Make("CountrySelection").AddComponent<CountrySelection>();
        // Many names each object after the field and its index, here Countries[0] to
        // Countries[15].
        country.Countries = Many("Countries", 16, Make);
        country.CSelectionPanel = Make("CSelectionPanel");
        // Made inactive, so the Engine runs no Awake or Start of ModeSelection1 until a script
        // shows the panel.
        country.ModeSelectionPanel = Make("ModeSelectionPanel", false);
        var mode = country.ModeSelectionPanel.AddComponent<ModeSelection1>();
        // This is the same object as CSelectionPanel, not a copy: showing or hiding it through
        // either field acts on one object.
        mode.TeamSelection = country.CSelectionPanel;
        mode.ModeSelection = Make("modeSelection", false);
        mode.Levelselection2 = Make("Levelselection2", false);

        var keeper = Make("LevelSelection").AddComponent<LevelSelection>();
        keeper.level = Many("level", 20, Stage);
        keeper.locks = Many("locks", 20, Make);
        keeper.level2 = Many("level2", 16, Stage);
        keeper.locks2 = Many("locks2", 16, Make);
        keeper.loadingfill = With<Image>("loadingfill");
        keeper.loadingpanel = Make("loadingpanel", false);
        keeper.levelselection = Make("levelselection", false);
        keeper.Buttonsound = With<AudioSource>("Buttonsound");
        keeper.modeSelection = mode.ModeSelection;
        keeper.popup = Make("popup", false);
        keeper.CSelection = country.CSelectionPanel;
        keeper.vsSelection = Make("vsSelection", false);
        // Fill runs after the fields above are set, because it fills only fields that are still
        // null and so leaves these alone.
        Fill(keeper);

        var opponent = mode.Levelselection2.AddComponent<LevelSelection2>();
        // The prefix keeps these names apart from the keeper's level[0] and locks[0]; Program.Show
        // takes the last object of a name, so equal names would hide the keeper's objects.
        opponent.level = Many("LevelSelection2.level", 16, Stage);
        opponent.icons = Many("icons", 16, With<Image>);
        opponent.locks = Many("LevelSelection2.locks", 16, Make);
        opponent.countriesnamesprites = Assets<Sprite>("countriesnamesprites", 16);
        opponent.flagsprites = Assets<Sprite>("flagsprites", 16);
        // These fields share the keeper's objects, so both pickers drive one loading bar, loading
        // panel, sound and popup.
        opponent.loadingfill = keeper.loadingfill;
        opponent.loadingpanel = keeper.loadingpanel;
        opponent.Buttonsound = keeper.Buttonsound;
        opponent.countryselection = country.CSelectionPanel;
        opponent.CountryName = With<Image>("CountryName");
        opponent.Flag = With<Image>("Flag");
        opponent.videobtn = Make("LevelSelection2.videobtn");
        opponent.popup = keeper.popup;
        Fill(opponent);

        Make("PlayButton").AddComponent<Buttoneffect>();
        // Tagged goal, so a lookup by that tag finds this button and not the untagged PlayButton.
        new GameObject("GoalButton") { tag = "goal" }.AddComponent<Buttoneffect>();
        var orbit = Make("MenuCamera").AddComponent<cameffect>();
        // The orbit camera starts 10 units from the origin, on the negative z axis.
        orbit.transform.localPosition = new Vector3(0, 0, -10);
        orbit.target = Make("target");
    }

    /// <summary>Scene 3: the penalty round, with its countdown and its versus intro.</summary>
    public static void Penalty()
    {
        var round = Make("GoalKeeperScene").AddComponent<GoalKeeperScene>();
        // Keeper goes first so that Fill, run last, only adds what no call above has set.
        Keeper(round);
        round.lvlcomplete = Many("lvlcomplete", 3, Make);
        // Set splits on single spaces, and each name must be a public field of the script's type;
        // otherwise GetField gives null and the call throws.
        Set(round, "BallLeftText balltosavetext", With<Text>);
        Set(round, "LevelCompletePopup WelDone firepar StartAnim1 StartAnim2 VSObj", Hidden);
        Set(round, "Ai_Flag My_Flag My_Name Ai_Name Ai_Flag2 My_Flag2 My_Name2 Ai_Name2", With<Image>);
        round.Ai_flagList = Assets<Sprite>("Ai_flagList", 16);
        round.My_flagList = Assets<Sprite>("My_flagList", 16);
        round.My_NameList = Assets<Sprite>("My_NameList", 16);
        round.Ai_NameList = Assets<Sprite>("Ai_NameList", 16);
        Fill(round);
    }

    /// <summary>Scene 4: the timed round; its ball carries the kit's shooter.</summary>
    public static void TimeMode()
    {
        var round = Make("TimeLaps").AddComponent<TimeLaps>();
        Keeper(round);
        // Banner sprites start at zero scale, here TimePlusSprite[0] to TimePlusSprite[2].
        round.TimePlusSprite = Many("TimePlusSprite", 3, Banner);
        round.ScorePlusSprite = Many("ScorePlusSprite", 5, Banner);
        round.DropSprites = Many("DropSprites", 5, Hidden);
        Set(round, "Time_text HScore_Text Score_Text BallsavedText2 HScore_Text2 Score_Text2", With<Text>);
        round.newhighest = Hidden("newhighest");
        // BallObj gets the object that carries a ShootAI, not the component.
        round.BallObj = With<ShootAI>("BallObj");
        Fill(round);
    }

    /// <summary>Scene 5: the match, its clock and the kit's match state and camera.</summary>
    public static void Match()
    {
        Make("InGameState").AddComponent<InGameState_Script>();
        var match = Make("Controller").AddComponent<Controller>();
        match.CNames = Assets<Sprite>("CNames", 16);
        match.Cflags = Assets<Sprite>("Cflags", 16);
        match.grassimages = Assets<Sprite>("grassimages", 5);
        match.grasstextures = Assets<Texture>("grasstextures", 5);
        Set(match, "CName CFlag CName2 CFlag2 CName3 CFlag3 CName4 CFlag4 Sprintfill GrassImage", With<Image>);
        Set(match, "ControlCanvas PausePopup TimeAndPause Playbtn YOUWINPOPUP YOULOSEPOPUP MATCHTIEPOPUP StartAnim2", Hidden);
        match.Cam = With<Camera_Script>("Cam");
        match.GameCam = With<Camera>("GameCam");
        // The game camera's Camera starts disabled, which Program.Show reports as disabled on
        // GameCam.
        match.GameCam.GetComponent<Camera>().enabled = false;
        match.Buttonsound = With<AudioSource>("Buttonsound");
        match.GrassObj = With<MeshRenderer>("GrassObj");
        // Unlike the other fields, TimeObj gets the ScorerTimeHUD component, added to an object
        // that already has a Text.
        match.TimeObj = With<Text>("TimeObj").AddComponent<ScorerTimeHUD>();
        Fill(match);
    }

    /// <summary>What both keeper rounds hold under the same field names.</summary>
    static void Keeper(MonoBehaviour round)
    {
        // Taking any MonoBehaviour lets GoalKeeperScene and TimeLaps share this, as Set finds
        // fields by name through reflection; each countdown sound object starts at zero scale.
        Set(round, "three two one go", name => Shrunk(With<AudioSource>(name)));
        Set(round, "save", name => Many(name, 4, Banner));
        Set(round, "fail", name => Many(name, 2, Banner));
        Set(round, "lvlfailobj", name => Many(name, 3, Make));
        Set(round, "pausepopup timeandpause GameOverPopup Controlles popup soundlogic", Hidden);
        // Only one cam1 object is made, and the lambda hands that same object to the field.
        var view = With<Camera>("cam1");
        view.GetComponent<Camera>().enabled = false;
        Set(round, "cam1", name => view);
        Set(round, "BallsavedText", With<Text>);
        Set(round, "Buttonsound", With<AudioSource>);
        Set(round, "Gtextures", name => Assets<Texture>(name, 4));
        var keeper = With<SkinnedMeshRenderer>("Gkeeper");
        // Three materials replace the single one a Renderer starts with.
        keeper.GetComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material(), new Material() };
        Set(round, "Gkeeper", name => keeper);
        Set(round, "Gkeeper2", With<SkinnedMeshRenderer>);
        // The kick clip must be added here, because Animation's indexer is a dictionary lookup and
        // throws for a clip it lacks.
        var kick = Make("kick").AddComponent<Animation>();
        kick.AddClip("kick");
        Set(round, "kick", name => kick);
    }

    /// <summary>Sets each named field of the script to what make gives for that name.</summary>
    static void Set(MonoBehaviour script, string names, Func<string, object> make)
    {
        // make runs once per name, so each field gets its own new objects.
        foreach (var name in names.Split(' ')) script.GetType().GetField(name).SetValue(script, make(name));
    }

    /// <summary>A banner or pop-in sprite: shrunk to nothing until a script scales it up.</summary>
    static GameObject Banner(string name) { return Shrunk(Make(name)); }

    static GameObject Shrunk(GameObject o)
    {
        o.transform.localScale = Vector3.zero;
        return o;
    }

    static GameObject Hidden(string name) { return Make(name, false); }

    /// <summary>A stage button: locked (its Button off) and waiting off screen to slide in.</summary>
    static GameObject Stage(string name)
    {
        var o = With<Button>(name);
        o.GetComponent<Button>().enabled = false;
        o.transform.localPosition = new Vector3(373, 0, 0);
        return o;
    }

    static GameObject Make(string name) { return new GameObject(name); }

    /// <summary>
    /// The object initializer sets activeSelf directly, so no hidden line is logged, as SetActive
    /// would log one.
    /// </summary>
    static GameObject Make(string name, bool active) { return new GameObject(name) { activeSelf = active }; }

    /// <summary>
    /// Returns the object, not the component, since the scripts' fields hold GameObjects.
    /// </summary>
    static GameObject With<T>(string name) where T : Component, new()
    {
        var o = new GameObject(name);
        o.AddComponent<T>();
        return o;
    }

    static GameObject[] Many(string name, int count, Func<string, GameObject> make)
    {
        // For example, Many("save", 4, Banner) gives save[0] to save[3], each at zero scale.
        return Enumerable.Range(0, count).Select(i => make(name + "[" + i + "]")).ToArray();
    }

    static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        // Assets are bare named Sprites or Textures, e.g. Cflags[0] to Cflags[15], and are not
        // placed in any scene.
        return Enumerable.Range(0, count).Select(i => new T { name = name + "[" + i + "]" }).ToArray();
    }

    /// <summary>Gives each public GameObject, Sprite or Texture field still empty a plain one named after it.</summary>
    static void Fill(MonoBehaviour script)
    {
        // Only public instance fields that are still null are filled; fields of other types, such
        // as Text or arrays, stay null.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
        {
            // Naming the object after the field lets Program.Show find it by that field name.
            if (field.FieldType == typeof(GameObject)) field.SetValue(script, Make(field.Name));
            if (field.FieldType == typeof(Sprite)) field.SetValue(script, new Sprite { name = field.Name });
            if (field.FieldType == typeof(Texture)) field.SetValue(script, new Texture { name = field.Name });
        }
    }
}
