/*
 * Creates the game, runs it, and disposes of it when Run returns.
 */
namespace GameJamA
{
    public static class Program
    {
        public static void Main()
        {
            using (MainGame game = new MainGame())
            {
                game.Run();
            }
        }
    }
}
