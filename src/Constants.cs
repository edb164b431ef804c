/// <summary>
/// Named values for scenes and menu states.
/// </summary>
public class Constants
{
    public enum Scenes
    {
        Menu = 0,
        Game = 1,
    };

    public enum MenuState
    {
        None = 0,
        Levels = 1,
    };
}
