namespace Eltato.ApplicationManager
{
    /// <summary>
    /// The game's scenes; each member's name is the name the scene is loaded by.
    /// </summary>
    public enum GameScene
    {
        MainMenu,
        Gameplay,
    }
}
