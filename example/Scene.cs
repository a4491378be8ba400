// The start: a console program that does the engine's part and no more. It builds the scene that the
// game's screens live in, then reads commands from standard input, running a frame after each:
//   OBJECT METHOD [ARG]   a button press: METHOD on a component of OBJECT, or on OBJECT itself
//   type OBJECT TEXT      types TEXT into OBJECT's InputField
//   wait SECONDS          lets that much game time pass
//   show OBJECT           prints OBJECT and its children
//   network on|off        makes the network reachable or not
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Builds the scene once, then treats each line of standard input as one command; the loop ends
    /// when ReadLine returns null at end of input.
    /// </summary>
    public static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            // Runs after every line, blank or failed ones included, so each line adds 0.02 seconds
            // of game time on top of any wait.
            Engine.Tick(0.02f);
        }
    }

    public static void Command(string line)
    {
        // At most three words: the third keeps its inner spaces, so "type NameInput Big Hero"
        // gives { "type", "NameInput", "Big Hero" }, and runs of spaces between the first words
        // are dropped.
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // A blank or all-space line splits into no words; mapping that to the empty case returns
        // before w[0] is read.
        switch (w.Length == 0 ? string.Empty : w[0])
        {
            case "":
                return;
            case "wait":
                // Parsed with invariant culture, so "wait 1.5" means one and a half seconds
                // whatever the machine's locale.
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "network":
                // Only the word "off" cuts the network; "on" or any other word makes it reachable
                // over the local network.
                Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                return;
            case "type":
                // With no text after the object name, the field is set to empty, which clears it.
                Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : string.Empty;
                return;
            case "show":
                Show(Find(w[1]).transform, string.Empty);
                return;
        }
        // Any other first word names an object whose method is pressed, as in "Dialog
        // showDialogThankyouRate"; Find throws when no object has that name.
        GameObject g = Find(w[0]);
        // Components are tried in the order GetComponents gives them, with the GameObject itself
        // last, and the first target with a fitting method takes the press.
        foreach (object target in g.GetComponents<Component>().Append<object>(g))
        {
            // Only public methods count, matched by name and by parameter count; because the split
            // keeps at most three words, a method with two or more parameters can never match.
            MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == w[1] && x.GetParameters().Length == w.Length - 2);
            if (m != null)
            {
                // Each parameter gets the same single argument word, converted to its type with
                // invariant culture, so "3" becomes the int 3 and "true" the bool true.
                object[] args = m.GetParameters().Select(p => Convert.ChangeType(w[2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                // DoNotWrapExceptions lets the invoked method's own exception reach Main's catch,
                // so its own message is printed rather than a TargetInvocationException's.
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }
        Console.WriteLine("no method " + w[1] + " on " + w[0]);
    }

    public static GameObject Find(string name)
    {
        // When several objects share a name, the first in Engine.objects wins; the thrown message
        // reaches the console as "error: no object NAME".
        return Engine.objects.Find(g => g.name == name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// Prints t and then, depth first, each child two spaces further in; on/off is the object's own
    /// flag, so a child of an inactive parent can still print "on".
    /// </summary>
    private static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        string line = indent + g.name + (g.activeSelf ? " on " : " off ") + t.localPosition;
        if (g.GetComponent<Text>())
        {
            line += " text \"" + g.GetComponent<Text>().text + "\"";
        }
        if (g.GetComponent<InputField>())
        {
            line += " input \"" + g.GetComponent<InputField>().text + "\"";
        }
        if (g.GetComponent<Image>())
        {
            // An Image with no sprite prints "sprite" followed by nothing.
            line += " sprite " + g.GetComponent<Image>().sprite?.name;
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            Show(child, indent + "  ");
        }
    }

    // A top-level object waits inactive until the scene is built; a child starts as active says.
    private static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        // With active true a top-level object still starts inactive; Build switches on only the
        // eight objects named at its end, so Loading, HUD, Game, Ready, Map and the others begin
        // hidden.
        g.SetActive(parent != null && active);
        return g;
    }

    /// <summary>
    /// Makes a new object by Obj's rules, adds one T to it and returns that component; callers
    /// reach the object through its gameObject.
    /// </summary>
    private static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    private static Sprite Sp(string name)
    {
        return new Sprite { name = name };
    }

    private static SelectLevelUI Level(string name, Transform parent, int id)
    {
        // Each map entry starts hidden, carries its 1-based level number and shows its state in a
        // Text on its own object.
        SelectLevelUI entry = Add<SelectLevelUI>(name, parent.gameObject, false);
        entry.id = id;
        entry.txtLevel = entry.gameObject.AddComponent<Text>();
        return entry;
    }

    public static void Build()
    {
        // All fields are wired while the top-level objects are still inactive; a screen shared by
        // several controllers, such as Loading, is one instance.
        Add<Camera>("Camera");
        Add<YFireBaseAnalytic>("Analytics");
        AudioSource music = Add<AudioSource>("BGM");
        music.clip = new AudioClip { name = "menu music" };
        BGMController bgm = music.gameObject.AddComponent<BGMController>();
        bgm._audio = music;
        bgm.clipReady = new AudioClip { name = "ready music" };
        SoundController sound = Add<SoundController>("Sound");
        sound._souce = sound.gameObject.AddComponent<AudioSource>();
        sound.clip_button = new AudioClip { name = "button click" };

        DialogController dialog = Add<DialogController>("Dialog");
        dialog.objFreeCoin = Obj("FreeCoinDialog", dialog.gameObject, false);
        dialog.objThankyouRate = Obj("ThankyouDialog", dialog.gameObject, false);
        dialog.objSetNameSuccess = Obj("SetNameSuccessDialog", dialog.gameObject, false);

        UIController ui = Add<UIController>("UI");
        ui.spBackgroundNormal = Sp("background normal");
        ui.spBackgroundAdvance = Sp("background advance");
        ui.spProjectNormal = Sp("project normal");
        ui.spProjectAdvance = Sp("project advance");
        ui.objLoading = Obj("Loading");
        // HUD stays inactive until openMainPlay turns it on together with Game, which serves as
        // objMainPlay.
        ui.objGUIInGame = Add<GUIINGAME>("HUD").gameObject;
        GameController game = Add<GameController>("Game");
        game.pintInstanceEnemy = Obj("SpawnPoint", game.gameObject);
        // The enemy spawn point is a child of Game placed at local (10, 0), as show prints it.
        game.pintInstanceEnemy.transform.localPosition = new Vector2(10f, 0f);
        ui.objMainPlay = game.gameObject;

        ReadyController ready = Add<ReadyController>("Ready");
        GameObject r = ready.gameObject;
        ready.bgmConroller = bgm;
        ready.objLoading = ui.objLoading;
        ready.imgBackground = Add<Image>("ReadyBackground", r);
        ready.imgBackgroundLoading = Add<Image>("LoadingBackground", ui.objLoading);
        ready.imgProject = Add<Image>("ReadyProject", r);
        ready.animatorPlay = Add<Animator>("PlayButton", r);
        ready.objTutTrans = Obj("TutTrans", r, false);
        ready.objStep3 = Obj("TutStep3", r, false);
        // Layout n gets n icons, so Layout4 holds Icon4_1 to Icon4_4, ten icons in all; listGO[n -
        // 1] is the layout just added only if listGO started empty.
        List<Image>[] icons = { ready.list1, ready.list2, ready.list3, ready.list4 };
        for (int n = 1; n <= 4; n++)
        {
            ready.listGO.Add(Obj("Layout" + n, r, false));
            for (int i = 1; i <= n; i++)
            {
                icons[n - 1].Add(Add<Image>("Icon" + n + "_" + i, ready.listGO[n - 1]));
            }
        }

        PlayController map = Add<PlayController>("Map");
        GameObject m = map.gameObject;
        map.panel = m.AddComponent<UIPanel>();
        map.objBack = Obj("Back", m);
        map.objLoading = ui.objLoading;
        map.objReady = ready;
        map.imgHero = Add<Image>("MapHero", m);
        map.imgHeroReady = Add<Image>("ReadyHero", r);
        map.imgBackgroundMode = Add<Image>("MapBackground", m);
        map.imgProject = Add<Image>("MapProject", m);
        map.scrollNormal = Add<ScrollRect>("ScrollNormal", m);
        map.scrollAdvance = Add<ScrollRect>("ScrollAdvance", m);
        map.rectNormal = (RectTransform)Obj("ContentNormal", map.scrollNormal.gameObject).transform;
        map.rectAdvance = (RectTransform)Obj("ContentAdvance", map.scrollAdvance.gameObject).transform;
        // With LEVELMAX 5 this makes Level1 to Level5 and AdvanceLevel1 to AdvanceLevel5, all
        // hidden; list index i - 1 holds the entry whose id is i.
        for (int i = 1; i <= DEFINE.LEVELMAX; i++)
        {
            map.listSelectNormal.Add(Level("Level" + i, map.rectNormal, i));
            map.listSelectAdvance.Add(Level("AdvanceLevel" + i, map.rectAdvance, i));
        }

        ProfileController profile = Add<ProfileController>("Profile");
        GameObject p = profile.gameObject;
        profile.imgHero = Add<Image>("ProfileHero", p);
        profile.txtSSJ = Add<Text>("SSJ", p);
        profile.txtHP = Add<Text>("HP", p);
        profile.txtKi = Add<Text>("KI", p);
        profile.txtGold = Add<Text>("Gold", p);
        profile.txtWin = Add<Text>("Win", p);
        profile.txtLose = Add<Text>("Lose", p);
        profile.txtArchie = Add<Text>("Archie", p);
        profile.txtKill = Add<Text>("Kill", p);
        profile.txtExp = Add<Text>("Exp", p);
        profile.txtDamage = Add<Text>("Damage", p);
        profile.txtLevelPlay = Add<Text>("LevelPlay", p);

        SettingController setting = Add<SettingController>("Setting");
        setting.animatorSetting = setting.gameObject.AddComponent<Animator>();
        setting.bgmCOntroller = bgm;
        setting.imgMusic = Add<Image>("MusicIcon", setting.gameObject);
        setting.imgSound = Add<Image>("SoundIcon", setting.gameObject);
        setting.imgVibrate = Add<Image>("VibrateIcon", setting.gameObject);
        setting.spMusicON = Sp("music on");
        setting.spMusicOFF = Sp("music off");
        setting.spSoundON = Sp("sound on");
        setting.spSoundOFF = Sp("sound off");
        setting.spVibrateON = Sp("vibrate on");
        setting.spVibrateOFF = Sp("vibrate off");

        // SetNamePanel is top level and not in the closing list, so the SetName object is active
        // yet hidden by its inactive parent.
        SetNameController setName = Add<SetNameController>("SetName", Obj("SetNamePanel"));
        setName.ipfName = Add<InputField>("NameInput", setName.gameObject);
        setName.objError = Obj("NameError", setName.gameObject, false);

        Add<RateController>("Rate");
        FreeCoinController freeCoin = Add<FreeCoinController>("FreeCoin");
        freeCoin.objLikFirst = Obj("LikeFirst", freeCoin.gameObject);
        freeCoin.objLikeBehind = Obj("LikeBehind", freeCoin.gameObject);
        freeCoin.objRateFirst = Obj("RateFirst", freeCoin.gameObject);
        freeCoin.objRateBehind = Obj("RateBehind", freeCoin.gameObject);

        MissionController mission = Add<MissionController>("Mission");
        GameObject mi = mission.gameObject;
        mission.imgBtnDaily = Add<Image>("BtnDaily", mi);
        mission.imgBtnGame = Add<Image>("BtnTrophy", mi);
        mission.onClick = Sp("tab on");
        mission.offClick = Sp("tab off");
        mission.txtDeadLine = Add<Text>("DeadLine", mi);
        mission.btnRefresh = Obj("Refresh", mi);
        mission.objError = Obj("MissionError", mi);
        mission.dailyMission = Add<DailyMission>("Daily", mi);
        mission.trophyMission = Add<TrophyMissionController>("Trophy", mi);
        mission.objDaily = mission.dailyMission.gameObject;
        mission.objGame = mission.trophyMission.gameObject;
        for (int i = 1; i <= 3; i++)
        {
            mission.dailyMission.listTxt.Add(Add<Text>("Daily" + i, mission.objDaily));
            mission.trophyMission.listTxt.Add(Add<Text>("Trophy" + i, mission.objGame));
        }

        FBScripts fb = Add<FBScripts>("FB");
        fb.nameClick = string.Empty;
        fb.UIFBisLoggedIn = Obj("LoggedIn", fb.gameObject);
        fb.UIFBisLoggedIn_2 = Obj("MenuLoggedIn", fb.gameObject);
        fb.UIFBisLoggedOut = Obj("LoggedOut", fb.gameObject);
        fb.UIFBisLoggedOut_2 = Obj("MenuLoggedOut", fb.gameObject);
        fb.UIFBUsername = Add<Text>("Username", fb.UIFBisLoggedIn).gameObject;
        fb.UIFBUsername_2 = Add<Text>("MenuUsername", fb.UIFBisLoggedIn_2).gameObject;
        fb.UIFBAvatar = Add<Image>("Avatar", fb.UIFBisLoggedIn).gameObject;
        fb.UIFBAvatar_2 = Add<Image>("MenuAvatar", fb.UIFBisLoggedIn_2).gameObject;
        Obj("FriendList", fb.UIFBisLoggedIn);
        foreach (string d in new[] { "loginSuccessDialog", "loginFailedDialog", "objLoginDialog", "objLoginDialog2", "tryAgainDialog" })
        {
            // These private fields are set by reflection under their exact names, each to an
            // inactive child named like the field; a name with no such field makes GetField give
            // null and SetValue throw, which ends the program since Build runs outside Main's try.
            typeof(FBScripts).GetField(d, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fb, Obj(d, fb.gameObject, false));
        }

        foreach (string n in new[] { "Camera", "Analytics", "BGM", "Sound", "Dialog", "UI", "Setting", "FB" })
        {
            Find(n).SetActive(true);
        }
    }
}
