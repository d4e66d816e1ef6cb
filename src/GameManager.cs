using UnityEngine;

/// <summary>
/// Runs the level clock and ends the level when the player dies, an enemy reaches the saved point or
/// the clock runs out.
/// </summary>
public class GameManager : MonoBehaviour
{
    public DamageManager playerDM;
    public float levelTime = 60;
    public bool isGameOver;
    public GameObject actionCamera;

    [SerializeField] UIGameEndScreen gameEndScreen;
    [SerializeField] Sprite spr_Failed;

    void Update()
    {
        if (!isGameOver)
        {
            levelTime -= Time.deltaTime;
            if (levelTime <= 0)
            {
                GameOver();
            }
        }
    }

    public void EnemyAtSavedPoint()
    {
        GameOver();
    }

    /// <summary>
    /// Ends the level once and pauses the game under the end screen. Nothing in this code counts kills
    /// or completes a level, so it fails with no reward.
    /// </summary>
    public void GameOver()
    {
        if (isGameOver)
        {
            return;
        }
        isGameOver = true;
        Time.timeScale = 0;
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(gameEndScreen.gameObject, true);
        gameEndScreen.SetScreenAttributes(spr_Failed, false, 0, 0, 0);
    }
}
