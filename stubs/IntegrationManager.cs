// Stand-in for the game's ad network, app store and analytics, which can't be had here: no video is
// shown, nothing is sold and events are only written as lines.
using UnityEngine;

public enum EventName
{
    HomePressed,
    RestartPressed,
    NextPressed,
    ShowRewardedVideo
}

public class IntegrationManager
{
    public static readonly IntegrationManager Instance = new IntegrationManager();

    public void GameEvent(EventName eventName) => Debug.Log("Event: " + eventName);

    public bool HasRewardedVideo() => true;

    /// <summary>Calls back at once, as a video watched to its end.</summary>
    public void ShowRewardedVideo(System.Action onWatched) => onWatched();

    /// <summary>The store answers unpaid: onPurchased is never called.</summary>
    public void PurchaseProduct(string productId, System.Action onPurchased) => Debug.Log("Purchase of " + productId + " was not paid.");
}
