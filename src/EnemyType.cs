/// <summary>
/// Picks an enemy's kind; the gameplay scene builds one enemy of each.
/// </summary>
public enum EnemyType
{
    Static,
    Patrolling,
    Sniper
}
