/// <summary>
/// 游戏状态机的状态，用于 GameState.OnSwitch
/// </summary>
public enum GameStatus
{
    /// <summary>
    /// Numbered in declaration order: Logo is 0 and ToturialSix is 11.
    /// </summary>
    Logo,
    Menu,
    Running,
    Pause,
    Revive,
    Over,
    ToturialOne,
    ToturialTwo,
    ToturialThree,
    ToturialFour,
    ToturialFive,
    ToturialSix,
}
