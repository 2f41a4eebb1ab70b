using System;

namespace GameHost
{
    /// <summary>Loads the menu, then runs one typed command a line until quit or end of input.</summary>
    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            Console.WriteLine(Host.Run("show"));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output = Host.Run(line);
                if (output.Length > 0) Console.WriteLine(output);
                if (Host.quit) return;
            }
            Host.Run("quit");
        }
    }
}
