/// <summary>
/// State of the last game (GameSupport.GameData.gameState): playing, won, lost, an endless run
/// in progress or finished.
/// </summary>
public enum GameState
{
    PLAY,
    WIN,
    FAIL,
    ENDLESS,
    FINISH_ENDLESS
}
