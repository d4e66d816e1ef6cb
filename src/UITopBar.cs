/*
 * Writes the saved cash from the prefs into its label at Start; InitCashInHand can be called again
 * to refresh the shown amount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved cash.
/// </summary>
public class UITopBar : MonoBehaviour
{
    [SerializeField] Text txt_Cash;

    void Start()
    {
        InitCashInHand();
    }

    public void InitCashInHand()
    {
        txt_Cash.text = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey).ToString();
    }
}
