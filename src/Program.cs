namespace TankGame
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// 游戏的主要入口点。
        /// </summary>
        static void Main(string[] args)
        {
            using (MainGame game = new MainGame())
            {
                game.Run();
            }
        }
    }
#endif
}
