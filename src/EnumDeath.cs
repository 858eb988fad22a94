/// <summary>
/// How an enemy died: a head shot, a body hit that took its last blood, or an explosion.
/// </summary>
public enum EnumDeath
{
    KillHeadDeath,
    CastBlood,
    BombDeath
}
