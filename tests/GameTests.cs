using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as example/ does, with empty prefs, and drives it through clicks and frames.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.Start();
    }

    protected static GameConfiguration Config => Singleton<GameConfiguration>.Instance;
    protected static GameManager Manager => Singleton<GameManager>.Instance;
    protected static int Health => Get<int>(Manager.playerDM, "healthPoints");
    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;

    protected static string Shown(string name) => Object.FindObjectsOfType<Text>().Single(t => t.name == name && Host.Visible(t)).text;

    protected static bool Visible(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name && Host.Visible(t));

    protected static string Sprite(string name) => Named(name).GetComponent<Image>().sprite.name;

    protected static T Get<T>(object target, string field) => (T)Scenes.Field(target.GetType(), field).GetValue(target);

    protected static void MovePlayer(float x, float z) => Named("Player").transform.position = new Vector3(x, 0, z);
}

public class MenuTests : GameTest
{
    [Fact]
    public void LevelSelectionShowsUnlockedLevelsAndSavesTheChoice()
    {
        Assert.False(Visible("Level2"));
        Assert.Equal("selected", Sprite("Level1"));
        Config.SetGameIntPrefsValue(Config.gameLevelKey + 2, 1);
        Object.FindObjectOfType<UILevelSelection>().Init();
        Host.Click("Level2");
        Assert.Equal("selected", Sprite("Level2"));
        Assert.Equal("unselected", Sprite("Level1"));
        Host.Click("Next");
        Assert.Equal(2, Config.GetGameIntPrefsValue(Config.gameSelectedLevelKey));
        Assert.True(Visible("GunSelection"));
        Host.Click("Back");
        Assert.True(Visible("LevelSelection"));
        Assert.False(Visible("GunSelection"));
    }

    [Fact]
    public void GunsWrapAndALockedGunShowsItsPrice()
    {
        Host.Click("Next");
        Host.Click("PreviousGun");
        Assert.Equal("Viper", Shown("GunName"));
        Assert.Equal("5000", Shown("Buy label"));
        Assert.False(Host.Click("Next"));
        Host.Click("NextGun");
        Assert.Equal("Hunter", Shown("GunName"));
    }

    [Fact]
    public void BuyingSpendsCashOrOffersTheStoreWhichDoesNotPay()
    {
        Config.SetGameIntPrefsValue(Config.gameCashKey, 1000);
        Host.Click("Next");
        Host.Click("NextGun");
        Host.Click("Buy");
        Assert.Equal("500", Shown("Cash"));
        Assert.Equal("Equipp", Shown("Equip label"));
        Host.Click("PopupButton1");
        Assert.False(Visible("OneButtonPopup"));
        Host.Click("NextGun");
        Host.Click("Buy");
        Host.Click("PopupButton2");
        Assert.Equal(0, Config.GetGameIntPrefsValue(Config.gameGunKey + "Viper"));
        Assert.True(Visible("Buy"));
    }

    [Fact]
    public void EquippingKeepsOneGunEquipped()
    {
        Config.SetGameIntPrefsValue(Config.gameGunKey + "Ranger", 1);
        Host.Click("Next");
        Host.Click("NextGun");
        Host.Click("Equip");
        Assert.Equal(1, Config.GetGameIntPrefsValue(Config.gameSelectedGun));
        Host.Click("PreviousGun");
        Assert.Equal("Equipp", Shown("Equip label"));
        Assert.Single(Get<GunAttributes[]>(Object.FindObjectOfType<UIGunSelection>(), "guns"), g => g.isEquiped);
    }

    [Fact]
    public void NextAsksForAGunThenLoadsTheGameAfterTheLoadingScreen()
    {
        Host.Click("Next");
        GunAttributes[] guns = Get<GunAttributes[]>(Object.FindObjectOfType<UIGunSelection>(), "guns");
        guns[0].isEquiped = false;
        Host.Click("Next");
        Assert.True(Visible("OneButtonPopup"));
        guns[0].isEquiped = true;
        Host.Click("Next");
        Assert.True(Visible("Loading"));
        Host.Wait(0.9f);
        Assert.Equal("MainMenu", Scene);
        Host.Wait(0.2f);
        Assert.Equal("GamePlaySniperSnow", Scene);
    }

    [Fact]
    public void InstructionScreenFillsTitleAndDescription()
    {
        Text title = new GameObject("Title").AddComponent<Text>(), description = new GameObject("Description").AddComponent<Text>();
        UIInstructionScreen screen = Scenes.Set(new GameObject("Help").AddComponent<UIInstructionScreen>(), "screenTittle", title, "screenDescription", description);
        screen.SetScreenAttributes("Aim", "Hold and look");
        Assert.Equal("Aim Hold and look", title.text + " " + description.text);
    }
}

public class GamePlayTests : GameTest
{
    public GamePlayTests()
    {
        Host.Click("Level1");
        Host.Click("Next");
        Host.Click("Next");
        Host.Wait(1.2f);
    }

    /// <summary>Leaves only the named enemy in play.</summary>
    static Transform Only(string enemy)
    {
        foreach (string other in new[] { "Sniper", "Static", "Patroller" }.Where(e => e != enemy))
        {
            Named(other).SetActive(false);
        }
        return Named(enemy).transform;
    }

    [Fact]
    public void SniperFiresInRangeStopsOutOfRangeAndFiresAgainOnceBack()
    {
        Transform sniper = Only("Sniper");
        MovePlayer(10, 0);
        Host.Wait(4.5f);
        Assert.True(Vector3.Dot(sniper.forward, (Named("Player").transform.position - sniper.position).normalized) > 0.99f);
        MovePlayer(0, 10);
        int health = Health;
        Assert.True(health < 100);
        Host.Wait(5);
        Assert.Equal(health, Health);
        MovePlayer(0, 0);
        Host.Wait(4.5f);
        Assert.True(Health < health);
    }

    [Fact]
    public void PatrollerWalksItsWaypointsStopsAndFiresInRange()
    {
        Transform patroller = Only("Patroller");
        foreach (string point in new[] { "WayPoint1", "WayPoint2" })
        {
            int frames = 0;
            while (Vector3.Distance(patroller.position, Named(point).transform.position) > 0.5f && frames++ < 200)
            {
                Host.Wait(Host.FrameTime);
            }
            Assert.True(frames < 200);
        }
        MovePlayer(30, 40);
        Vector3 stoppedAt = patroller.position;
        Host.Wait(1.5f);
        Assert.Equal(97, Health);
        MovePlayer(0, 0);
        Host.Wait(1);
        MovePlayer(30, 40);
        Host.Wait(3);
        Assert.Equal(stoppedAt, patroller.position);
        MovePlayer(0, 0);
        Host.Wait(2.5f);
        Assert.Equal(stoppedAt, patroller.position);
        Host.Wait(1);
        Assert.NotEqual(stoppedAt, patroller.position);
    }

    [Fact]
    public void StaticEnemyFiresInRangeThenRunsToCoverAndIdles()
    {
        Transform enemy = Only("Static");
        Host.Wait(1.5f);
        Assert.Equal(97, Health);
        MovePlayer(-10, 0);
        Host.Wait(10);
        Assert.True(Vector3.Distance(enemy.position, Named("Cover").transform.position) <= 1);
        Assert.Equal(0, enemy.GetComponent<Animator>().GetFloat("MoveVelocity"));
    }

    [Fact]
    public void BulletsTakeTheirDamageAndNoHealthEndsTheLevel()
    {
        Only("Sniper");
        Host.Wait(4.5f);
        Assert.True(Health < 100 && Health % 5 == 0);
        Manager.playerDM.SetHealthPoints(5);
        Host.Wait(4.5f);
        Assert.True(Manager.isGameOver);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Visible("GameEnd"));
    }

    [Fact]
    public void AnEnemyAtTheSavedPointOrTheClockRunningOutEndsTheLevel()
    {
        Only("Patroller").position = new Vector3(-5, 0, 40);
        Host.Wait(1.5f);
        Assert.True(Manager.isGameOver);
        Host.Click("Continue");
        Named("Patroller").SetActive(false);
        Manager.levelTime = 1;
        Host.Wait(0.9f);
        Assert.False(Manager.isGameOver);
        Host.Wait(0.2f);
        Assert.True(Manager.isGameOver);
    }

    [Fact]
    public void ContinueRevives()
    {
        Manager.GameOver();
        Host.Wait(0.1f);
        float levelTime = Manager.levelTime;
        Manager.playerDM.SetHealthPoints(0);
        Host.Click("Continue");
        Assert.Equal(100, Health);
        Assert.Equal(levelTime + 20, Manager.levelTime, 0.1f);
        Assert.False(Manager.isGameOver);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Visible("GameEnd"));
    }

    [Fact]
    public void EndScreenPaysTheRewardAndUsesTheAdAfterThreeContinues()
    {
        UIGameEndScreen screen = Get<UIGameEndScreen>(Manager, "gameEndScreen");
        screen.gameObject.SetActive(true);
        screen.SetScreenAttributes(null, true, 100, 4, 2);
        Assert.Equal("240", Shown("Total"));
        Assert.Equal(240, Config.GetGameIntPrefsValue(Config.gameCashKey));
        Assert.True(Visible("Next") && !Visible("Continue"));
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        for (int i = 0; i < 3; i++)
        {
            Manager.GameOver();
            Host.Wait(0.1f);
            Assert.True(Host.Click("Continue"));
        }
        Assert.DoesNotContain("ShowRewardedVideo", log.ToString());
        Manager.GameOver();
        Assert.Contains("ShowRewardedVideo", log.ToString());
    }

    [Fact]
    public void HomeAndNextLoadTheMenuAndRestartTheSameScene()
    {
        GameObject player = Named("Player");
        Host.Click("Pause");
        Host.Click("Restart");
        Host.Wait(1.1f);
        Assert.Equal("GamePlaySniperSnow", Scene);
        Assert.False(player);
        Host.Click("Pause");
        Host.Click("Home");
        Host.Wait(1.1f);
        Assert.Equal("MainMenu", Scene);
        Host.Click("Next");
        Host.Click("Next");
        Host.Wait(1.2f);
        UIGameEndScreen screen = Get<UIGameEndScreen>(Manager, "gameEndScreen");
        screen.gameObject.SetActive(true);
        screen.SetScreenAttributes(null, true, 0, 0, 0);
        Host.Wait(0.1f);
        Host.Click("Next");
        Host.Wait(1.1f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ResumeHidesThePauseScreenAndShowsTheCamera()
    {
        Host.Click("Pause");
        Assert.False(Visible("ActionCamera"));
        Host.Click("Resume");
        Assert.False(Visible("PauseScreen"));
        Assert.True(Visible("ActionCamera"));
    }

    [Fact]
    public void PressedAimLetsTheMouseTurnTheCamera()
    {
        Transform camera = Named("ActionCamera").transform;
        Host.Pointer("Aim", true);
        Host.Look(10, 0);
        Vector3 turned = camera.forward;
        Assert.True(turned.x > 0.3f);
        Host.Pointer("Aim", false);
        Host.Look(10, 0);
        Assert.Equal(turned, camera.forward);
    }
}
