/*
 * Builds the menu and gameplay scenes object by object when SceneManager asks for them by name.
 * Make creates objects, and Add attaches a component and passes name and value pairs to Set, which
 * writes each one through the reflection lookup in Field, so private serialized fields are filled
 * too. All wiring happens before any Awake runs, since the engine sends Awake only at the next
 * frame. Menu screens are hidden by disabling their Canvas, while gameplay overlays are built,
 * wired and then deactivated as whole objects.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, in place of Unity's scene files: each component's fields are
/// set by reflection, as Unity's inspector would. Art is blank placeholders named for what they stand for.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("MainMenu", BuildMainMenu);
        SceneManager.Register("GamePlaySniperSnow", BuildGamePlay);
    }

    /// <summary>
    /// Searches the type, then each base type, for an instance field of any visibility. A name
    /// found nowhere ends in a NullReferenceException once BaseType runs out past object.
    /// </summary>
    public static FieldInfo Field(System.Type type, string name) => type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    /// <summary>Sets fields from name, value pairs.</summary>
    public static T Set<T>(T target, params object[] fields)
    {
        // Steps through the pairs two at a time: Set(x, "radius", 1f) writes 1f to x.radius. An
        // odd count fails on the missing value.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Field(target.GetType(), (string)fields[i]).SetValue(target, fields[i + 1]);
        }
        return target;
    }

    static GameObject Make(string name, Component parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent ? parent.transform : null;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The fields are set at once, before the next frame sends Awake, so Awake and Start already
    /// see them.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new() => Set(go.AddComponent<T>(), fields);

    static T Art<T>(string name) where T : Object, new() => new T { name = name };

    static Text Label(string name, Component parent) => Add<Text>(Make(name, parent));

    static Button ButtonWithLabel(string name, Component parent)
    {
        Button button = Add<Button>(Make(name, parent));
        // The label is a child of the button, so UIManager.ShowPopup reaches it with
        // GetComponentInChildren<Text> to write each caption.
        Label(name + " label", button);
        return button;
    }

    /// <summary>
    /// A hidden screen keeps its object active and only its Canvas is off, which Host.Visible
    /// treats as hiding everything beneath it.
    /// </summary>
    static Canvas Screen(string name, bool shown = false) => Add<Canvas>(Make(name), "enabled", shown);

    static GameConfiguration Configuration()
    {
        GameObject go = Make("GameConfiguration");
        // The AudioSource is added first because GameConfiguration.Awake fetches it with
        // GetComponent for PlayButtonSound.
        go.AddComponent<AudioSource>();
        return Add<GameConfiguration>(go, "clickSound", Art<AudioClip>("click sound"));
    }

    static UIPopup Popup(string name, params string[] buttons)
    {
        Canvas canvas = Screen(name);
        List<Button> made = new List<Button>();
        foreach (string b in buttons)
        {
            made.Add(ButtonWithLabel(b, canvas));
        }
        // UIManager.ShowPopup fills these buttons by index, so a one-button popup takes at most
        // one name and action pair.
        return new UIPopup { canvas = canvas, txt_Title = Label("Title", canvas), txt_Message = Label("Message", canvas), buttons = made.ToArray() };
    }

    static GunAttributes Gun(string name, string scope, int clipSize, int accuracy, int price, float inAppPrice) => new GunAttributes { gunName = name, gunSprite = Art<Sprite>(name + " sprite"), gunScope = scope, gunClipSize = clipSize, gunAccuracy = accuracy, gunPrice = price, gunInAppPrice = inAppPrice, gunInAppId = "gun." + name.ToLower() };

    static void BuildMainMenu()
    {
        Configuration();
        Canvas topBar = Screen("TopBar", true);
        Add<UITopBar>(topBar.gameObject, "txt_Cash", Label("Cash", topBar));

        Canvas levels = Screen("LevelSelection");
        UILevelItem[] items = new UILevelItem[3];
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = Make("Level" + (i + 1), levels);
            item.AddComponent<Button>();
            item.AddComponent<Image>();
            items[i] = Add<UILevelItem>(item, "levelIndex", i + 1);
        }
        Add<UILevelSelection>(levels.gameObject, "btn_Back", ButtonWithLabel("Back", levels), "btn_Next", ButtonWithLabel("Next", levels), "levels", items,
            "spr_UnSelected", Art<Sprite>("unselected"), "spr_Selected", Art<Sprite>("selected"));

        Canvas guns = Screen("GunSelection");
        // The 1000 cash saved by Program.Main covers Ranger's price of 500 but not Viper's price
        // of 5000.
        Add<UIGunSelection>(guns.gameObject,
            "guns", new[] { Gun("Hunter", "4x", 5, 60, 0, 0), Gun("Ranger", "8x", 7, 75, 500, 0.99f), Gun("Viper", "12x", 10, 90, 5000, 2.99f) },
            "btn_PreviousGun", ButtonWithLabel("PreviousGun", guns), "btn_NextGun", ButtonWithLabel("NextGun", guns),
            "btn_Back", ButtonWithLabel("Back", guns), "btn_Next", ButtonWithLabel("Next", guns),
            "btn_PurchaseGun", ButtonWithLabel("Buy", guns), "btn_EquipGun", ButtonWithLabel("Equip", guns),
            "spr_CurrentGun", Add<Image>(Make("Gun", guns)), "txt_GunName", Label("GunName", guns), "txt_GunScope", Label("Scope", guns),
            "txt_GunClipSize", Label("ClipSize", guns), "txt_GunAccuracy", Label("Accuracy", guns));

        Canvas loading = Screen("Loading");
        Add<UILoading>(loading.gameObject, "slider_Loading", Add<Slider>(Make("Progress", loading)));

        // The order must follow the enums, because UIManager indexes with (int) of the enum value:
        // screens 0 to 2 are LevelSelection, GunSelection and Loading, and popups 0 and 1 are
        // OneButtonPopup and TwoButtonPopup.
        Add<UIManager>(Make("UIManager"), "screens", new[] { levels, guns, loading },
            "popups", new[] { Popup("OneButtonPopup", "PopupButton1"), Popup("TwoButtonPopup", "PopupButton1", "PopupButton2") });
        // Built last, but every object exists before the next frame runs any Start, so
        // MainMenuPlay finds UILevelSelection and UIManager.
        Make("MainMenu").AddComponent<MainMenuPlay>();
    }

    static GameObject Prefab(string name)
    {
        GameObject go = Make(name);
        // Inactive, so Engine.Frame sends it no Update. It only serves as the projectile and
        // shootFX that each enemy is given.
        go.SetActive(false);
        return go;
    }

    static void Enemy(string name, EnemyType type, float x, float z, int damage, GameObject bullet, GameObject flash, params object[] fields)
    {
        GameObject go = Make(name, null, x, 0, z);
        go.tag = "Enemy";
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AudioSource>();
        go.AddComponent<SphereCollider>();
        // The extra pairs are applied after the shared defaults, so they can add fields such as
        // coverPoint or wayPoints, or override a default.
        Set(Add<NewEnemy>(go, "enemyType", type, "minOffset", 2, "maxOffset", 4, "clipSize", 5, "weaponDamage", damage,
            "projectile", bullet, "shootFX", flash, "soundShoot", Art<AudioClip>("shot sound")), fields);
    }

    /// <summary>
    /// The player at the origin; a sniper 30 units off, a static enemy 20 units off with cover beyond
    /// the alert range, and a patroller whose route crosses the saved point 40 units away.
    /// </summary>
    static void BuildGamePlay()
    {
        Configuration();
        GameObject player = Make("Player");
        player.tag = "Player";
        DamageManager damage = player.AddComponent<DamageManager>();
        // A solid sphere with radius 1. Engine reports a pair only when one side is a trigger, so
        // a bullet (radius 0.1) hits within 1.1 of the player's centre. The saved point (radius 2)
        // is 40 away and is never touched from the origin.
        Add<SphereCollider>(player, "radius", 1f);
        GameObject actionCamera = Make("ActionCamera", player.transform);
        actionCamera.AddComponent<MouseLooking>();

        GameObject bullet = Prefab("Bullet");
        bullet.AddComponent<EnemyBullet>();
        bullet.AddComponent<Rigidbody>();
        Add<SphereCollider>(bullet, "isTrigger", true, "radius", 0.1f);
        GameObject flash = Prefab("MuzzleFlash");
        Enemy("Sniper", EnemyType.Sniper, 0, -30, 5, bullet, flash);
        Enemy("Static", EnemyType.Static, 20, 0, 3, bullet, flash, "coverPoint", Make("Cover", null, 40, 0, 10).transform);
        WayPointsContainer route = Add<WayPointsContainer>(Make("Route"), "waypoints",
            new List<Transform> { Make("WayPoint1", null, 30, 0, 40).transform, Make("WayPoint2", null, 30, 0, 60).transform, Make("WayPoint3", null, -30, 0, 40).transform });
        Enemy("Patroller", EnemyType.Patrolling, 30, 60, 3, bullet, flash, "wayPoints", route);
        GameObject savedPoint = Make("SavedPoint", null, 0, 0, 40);
        savedPoint.AddComponent<SavedPoint>();
        Add<SphereCollider>(savedPoint, "isTrigger", true, "radius", 2f);

        Canvas hud = Screen("HUD", true);
        Make("Aim", hud).AddComponent<UIAim>();
        Canvas loadingScreen = Screen("Loading", true);
        UILoading loading = Add<UILoading>(loadingScreen.gameObject, "slider_Loading", Add<Slider>(Make("Progress", loadingScreen)));
        Canvas end = Screen("GameEnd", true);
        Button next = ButtonWithLabel("Next", end), proceed = ButtonWithLabel("Continue", end);
        Add<UIGameEndScreen>(end.gameObject, "loading", loading, "screenTittle", Add<Image>(Make("Title", end)),
            "btn_Restart", ButtonWithLabel("Restart", end), "btn_Home", ButtonWithLabel("Home", end), "btn_Next", next, "btn_Continue", proceed,
            "valueLevelReward", Label("LevelReward", end), "valueTotalKills", Label("Kills", end), "valueHeadshotsKills", Label("Headshots", end),
            "valueTotal", Label("Total", end), "button", next.gameObject, "button2", proceed.gameObject);
        Canvas pause = Screen("PauseScreen", true);
        UIPauseScreen pauseScreen = Add<UIPauseScreen>(pause.gameObject, "loading", loading);
        ButtonWithLabel("Home", pause).onClick.AddListener(pauseScreen.OnHome);
        ButtonWithLabel("Restart", pause).onClick.AddListener(pauseScreen.OnRestart);
        ButtonWithLabel("Resume", pause).onClick.AddListener(pauseScreen.OnResume);
        // Pausing shows the pause screen and deactivates ActionCamera, which stops the Update of
        // MouseLooking until the camera is active again.
        ButtonWithLabel("Pause", hud).onClick.AddListener(() =>
        {
            pause.gameObject.SetActive(true);
            actionCamera.SetActive(false);
        });
        // GameManager takes the end screen component while it still exists, before the loop below
        // deactivates it. GameOver reactivates that object through GameConfiguration.
        Add<GameManager>(Make("GameManager"), "playerDM", damage, "levelTime", 60f, "actionCamera", actionCamera,
            "gameEndScreen", end.GetComponent<UIGameEndScreen>(), "spr_Failed", Art<Sprite>("failed title"));
        // These overlays are built enabled and wired, then hidden by deactivating their objects
        // rather than their Canvas, so Host.Visible reports them hidden until they are shown.
        foreach (Component screen in new Component[] { loading, end, pause })
        {
            screen.gameObject.SetActive(false);
        }
    }
}
