/// <summary>
/// Named choices for game mode, an item's visual effect, and how a game ends.
/// </summary>
public enum GameMode
{
    FreeMode,
    CareerMode
}

public enum ItemEffect
{
    Pulsing,
    Fade,
    None
}

public enum GameOverState
{
    success,
    fail,
    timeUp,
    crashed
}
