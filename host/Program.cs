using System;

namespace Host
{
    public static class Program
    {
        /// <summary>Starts the game and runs the input lines from standard input; the end of the
        /// input quits.</summary>
        public static void Main()
        {
            var host = new GameHost(GameHost.DefaultDataPath(), Console.Out);
            string line;
            while (host.Running && (line = Console.ReadLine()) != null) host.Run(line);
            host.Quit();
        }
    }
}
