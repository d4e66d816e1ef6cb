/*
 * End-of-level panel that shows the rewards, adds them to saved cash, and chooses which buttons
 * appear. On a failed level, it shows the revive button (button2) while a rewarded video is
 * available, up to three times per screen instance, and otherwise goes through ShowEndingAd.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameEndScreen : UIBaseGamePlay
{
    [SerializeField] Image screenTittle;

    [SerializeField] Button btn_Restart;
    [SerializeField] Button btn_Home;
    [SerializeField] Button btn_Next;
    [SerializeField] Button btn_Continue;

    [SerializeField] Text valueLevelReward;
    [SerializeField] Text valueTotalKills;
    [SerializeField] Text valueHeadshotsKills;
    [SerializeField] Text valueTotal;
    [SerializeField] GameObject button;
    [SerializeField] GameObject button2;

    int reviveOffers = 0;

    bool endAd = true;

    void Start()
    {
        btn_Next.onClick.AddListener(OnNext);
        btn_Restart.onClick.AddListener(OnRestart);
        btn_Home.onClick.AddListener(OnHome);
        btn_Continue.onClick.AddListener(OnContinue);
    }

    public void SetScreenAttributes(Sprite tittle, bool isCompleted, int lvlreward, int totalKills, int headshotKills)
    {
        screenTittle.sprite = tittle;
        valueLevelReward.text = lvlreward.ToString();
        valueTotalKills.text = totalKills.ToString();
        valueHeadshotsKills.text = headshotKills.ToString();
        // Headshots are worth 50 and kills 10; for example, a reward of 500 with 5 kills and 2
        // headshots gives 500 + 100 + 50 = 650.
        int total = lvlreward + (headshotKills * 50) + (totalKills * 10);
        int cash = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey);
        cash += total;
        // The total is credited to saved cash on every call.
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey, cash);
        valueTotal.text = total.ToString();
        if (!isCompleted)
        {
            if (IntegrationManager.Instance.HasRewardedVideo() && reviveOffers < 3)
            {
                button2.SetActive(true);
                reviveOffers++;
            }
            else
            {
                ShowEndingAd();
            }
            button.SetActive(false);
        }
        else
        {
            button2.SetActive(false);
            button.SetActive(true);
        }
    }

    /// <summary>
    /// endAd flips on each call, so the ad event is sent on the first call, skipped on the next,
    /// and so on.
    /// </summary>
    void ShowEndingAd()
    {
        if (endAd)
        {
            IntegrationManager.Instance.GameEvent(EventName.ShowRewardedVideo);
            endAd = false;
        }
        else
        {
            endAd = true;
        }
    }
}
