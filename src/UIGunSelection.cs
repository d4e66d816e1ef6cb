/*
 * Gun shop screen that cycles through the guns array, shows the current gun's stats, and lets the
 * player buy it with saved cash or an in-app purchase, or equip it. Ownership is saved per gun as
 * an int pref under gameGunKey plus the gun name, where 0 means not owned. The equipped gun is
 * saved as its array index under gameSelectedGun. Init sets gunIndex from that saved index, and
 * each handler refreshes the display through SwitchGun.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One Inspector entry per gun; gunName is part of the ownership pref key, so renaming a gun
/// changes which saved value it reads.
/// </summary>
[System.Serializable]
public class GunAttributes 
{
    public string gunName;
    public Sprite gunSprite;
    public string gunScope;
    public int gunClipSize;
    public int gunAccuracy;
    public int gunPrice;
    /// <summary>
    /// Runtime-only flag, rebuilt in Start from the saved selected index.
    /// </summary>
    public bool isEquiped;
    public float gunInAppPrice;
    public string gunInAppId;
}

public class UIGunSelection : MonoBehaviour
{
    [SerializeField] GunAttributes[] guns;

    [SerializeField] Button btn_PreviousGun;
    [SerializeField] Button btn_NextGun;
    [SerializeField] Button btn_Back;
    [SerializeField] Button btn_Next;

    [SerializeField] Button btn_PurchaseGun;
    [SerializeField] Button btn_EquipGun;

    [SerializeField] Image spr_CurrentGun;

    [SerializeField] Text txt_GunName;
    [SerializeField] Text txt_GunScope;
    [SerializeField] Text txt_GunClipSize;
    [SerializeField] Text txt_GunAccuracy;



    int gunIndex;

    void Awake()
    {
        btn_Back.onClick.AddListener(OnBack);
        btn_Next.onClick.AddListener(OnNext);
        btn_PreviousGun.onClick.AddListener(OnPreviousGun);
        btn_NextGun.onClick.AddListener(OnNextGun);
        btn_PurchaseGun.onClick.AddListener(OnPurchaseGun);
        btn_EquipGun.onClick.AddListener(OnEquipGun);
    }

    void Start()
    {
        // The first gun is marked owned on every start.
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameGunKey+ guns[0].gunName,1);
        // The saved selected index must lie within the guns array.
        guns[Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedGun)].isEquiped = true;
    
    }

    public void Init()
    {
        gunIndex = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedGun);
        SwitchGun(gunIndex);
    }

    void OnBack()
    {
        Singleton<UIManager>.Instance.GoBack();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    void OnNext()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        if (IsAnyGunEquiped())
        {
            Singleton<UIManager>.Instance.GoToScreen(UIScreenType.Loading);
            FindObjectOfType<UILoading>().Init("GamePlaySniperSnow");
            IntegrationManager.Instance.GameEvent(EventName.NextPressed);
        }
        else
        {
            // Shown when no gun's isEquiped flag is set.
            Singleton<UIManager>.Instance.ShowPopup(UIPopupType.OneButtonPopup, "Message", "Please Equipp Gun To Preceed Next.", new KeyValuePair<string, System.Action>("OK", OnOk));
        }
    }
    bool IsAnyGunEquiped()
    {
        bool b = false;
        for (int i = 0; i < guns.Length; i++)
        {
            if (guns[i].isEquiped)
            {
                b = true;
                break;
            }
        }
        return b;
    }

    /// <summary>
    /// Wraps to the last gun; with four guns, index 0 goes to 3.
    /// </summary>
    void OnPreviousGun()
    {
        gunIndex--;
        if (gunIndex < 0)
        {
            gunIndex = guns.Length - 1;
        }
        SwitchGun(gunIndex);
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    void OnNextGun()
    {
        gunIndex++;
        if (gunIndex > guns.Length - 1)
        {
            gunIndex = 0;
        }
        SwitchGun(gunIndex);
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    void SwitchGun(int index)
    {
        txt_GunName.text = guns[index].gunName;
        spr_CurrentGun.sprite = guns[index].gunSprite;
        txt_GunScope.text = guns[index].gunScope;
        txt_GunClipSize.text = guns[index].gunClipSize.ToString();
        txt_GunAccuracy.text = guns[index].gunAccuracy.ToString() + "%";

        // An unowned gun disables Next and shows the purchase button with its price; an owned gun
        // shows the equip button instead.
        if (Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameGunKey+guns[index].gunName).Equals(0))
        {
            btn_Next.interactable = false;
            Singleton<GameConfiguration>.Instance.SetGameObjectStatus(btn_EquipGun.gameObject, false);
            Singleton<GameConfiguration>.Instance.SetGameObjectStatus(btn_PurchaseGun.gameObject, true);
            btn_PurchaseGun.transform.GetComponentInChildren<Text>().text = guns[gunIndex].gunPrice.ToString();
        }
        else
        {
            btn_Next.interactable = true;
            Singleton<GameConfiguration>.Instance.SetGameObjectStatus(btn_EquipGun.gameObject, true);
            Singleton<GameConfiguration>.Instance.SetGameObjectStatus(btn_PurchaseGun.gameObject, false);
            if (guns[gunIndex].isEquiped)
            {
                btn_EquipGun.interactable = false;
                btn_EquipGun.transform.GetComponentInChildren<Text>().text = "Equipped";
            }
            else
            {
                btn_EquipGun.interactable = true;
				btn_EquipGun.transform.GetComponentInChildren<Text>().text = "Equipp";
            }
        }

    }

    void OnPurchaseGun()
    {
        int p = guns[gunIndex].gunPrice;
        int cash = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey);
        // A price equal to the cash is allowed; cash 1000 and price 1000 leave 0.
        if (p <= cash)
        {
            cash = cash - p;
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey, cash);
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameGunKey+guns[gunIndex].gunName, 1);
            SwitchGun(gunIndex);
            // Refreshes the top bar so it shows the reduced cash.
            FindObjectOfType<UITopBar>().InitCashInHand();
            Singleton<UIManager>.Instance.ShowPopup(UIPopupType.OneButtonPopup, "Message", "Congrats!\n\n You have successfully purchased \n\n" + guns[gunIndex].gunName + " gun.", new KeyValuePair<string, System.Action>("OK", OnOk));
        }
        else
        {
            // The second button offers the in-app purchase at gunInAppPrice.
            Singleton<UIManager>.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Message", "Sorry! \n\n You don't have enough cash to purchased \n \n" + guns[gunIndex].gunName + " gun.", new KeyValuePair<string, System.Action>("OK", OnOk), new KeyValuePair<string, System.Action>("Buy $ " + guns[gunIndex].gunInAppPrice, DoInApp));
        }
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    void OnOk()
    {
        Singleton<UIManager>.Instance.DismissPopup();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    void OnEquipGun()
    {
        // All flags are cleared before one is set, so exactly one gun ends up marked equipped.
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedGun, gunIndex);
        foreach (GunAttributes g in guns)
        {
            g.isEquiped = false;
        }
        guns[gunIndex].isEquiped = true;
        SwitchGun(gunIndex);
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    void DoInApp()
    {
        OnOk();
        // The popup is dismissed before the purchase starts; the callback reads gunIndex when it
        // runs, not when the purchase began.
        IntegrationManager.Instance.PurchaseProduct(guns[gunIndex].gunInAppId, () => OnItemPurchased(guns[gunIndex].gunInAppId));
    }
    void OnItemPurchased(string _productID)
    {
        // Marks the gun owned as a cash purchase would, but takes no cash.
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameGunKey + guns[gunIndex].gunName, 1);
        SwitchGun(gunIndex);
        Singleton<UIManager>.Instance.ShowPopup(UIPopupType.OneButtonPopup, "Message", "Congrats!\n\n You have successfully purchased \n\n" + guns[gunIndex].gunName + " gun.", new KeyValuePair<string, System.Action>("OK", OnOk));
    }
}
