using UnityEngine;

/// <summary>
/// An enemy's shot: entering the player takes its damage off the player's health and destroys it.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    int damage;

    public void SetDamageBullet(int value)
    {
        damage = value;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            other.GetComponent<DamageManager>().TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
