/// <summary>
/// The ship's state: Active can be killed, Invincible is alive but safe, Crashing runs the crash.
/// </summary>
public enum PlayerState
{
    Active,
    Invincible,
    Crashing
}
