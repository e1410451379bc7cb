/// <summary>
/// Lists five animation shadow kinds, none through coach, with max equal to 5.
/// </summary>
public enum AnimationShadowType
{
    none,
    attacker,
    defender,
    judge,
    coach,

    max,
}
