// Scene 1 of the example: the game.
public static partial class Scenes
{
    public static void Game()
    {
    }

    public static void Platforms()
    {
    }
}
