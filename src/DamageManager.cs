using UnityEngine;

/// <summary>
/// The player's health points; a hit takes its damage off, and at 0 or below the level ends.
/// </summary>
public class DamageManager : MonoBehaviour
{
    [SerializeField] int healthPoints = 100;

    public void SetHealthPoints(int value)
    {
        healthPoints = value;
    }

    public void TakeDamage(int damage)
    {
        healthPoints -= damage;
        if (healthPoints <= 0)
        {
            Singleton<GameManager>.Instance.GameOver();
        }
    }
}
