/*
 * Reports to GameManager each time a collider tagged "Enemy" enters this trigger.
 */
using UnityEngine;

public class SavedPoint : MonoBehaviour
{

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("Enemy"))
        {
            Singleton<GameManager>.Instance.EnemyAtSavedPoint();
        }
    }

}
