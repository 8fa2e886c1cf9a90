// The player: plays the Unity engine's part (scenes, frames, input) for the game's scripts.
public static class Program
{
    public static void Main()
    {
    }
}
