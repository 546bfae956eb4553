/// <summary>
/// Three kinds of enemy; Level.Enemy sets one on each enemy's EnemyAI.
/// </summary>
public enum EnemyType
{
    Normal,
    Heavy,
    Ranged
}
