/// <summary>
/// Names three navigation modes, with explicit values zero to two.
/// </summary>
public enum NavMode
{
    Third = 0,
    Cockpit = 1,
    None = 2,
}
