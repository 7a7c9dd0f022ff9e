/// <summary>
/// Lists six monster kinds, Monster0 through Monster5, with default values 0 through 5.
/// </summary>
public enum MonsterType {
    Monster0,
    Monster1,
    Monster2,
    Monster3,
    Monster4,
    Monster5,
}
