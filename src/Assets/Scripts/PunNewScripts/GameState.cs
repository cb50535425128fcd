//游戏状态
public enum GameState
{
    /// <summary>
    /// Before the game starts.
    /// </summary>
    Ready,
    /// <summary>
    /// While a round runs; Example.Main keeps stepping frames while this holds.
    /// </summary>
    Gaming,
}
