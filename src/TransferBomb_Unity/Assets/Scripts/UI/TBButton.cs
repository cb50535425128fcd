/// <summary>
/// The kind of a game button, as set on GameTBButtonType._tbButtonType.
/// </summary>
public enum TBButton
{
    None,
    StartGame,
}
