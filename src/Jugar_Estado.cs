/// <summary>
/// States of a play session: start, playing and game over.
/// </summary>
public enum Jugar_Estado
{
    INICIO,
    JUGANDO,
    GAME_OVER
}
