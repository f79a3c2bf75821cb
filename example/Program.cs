// Starts the game: the Splash scene, then one command a line from standard input until "quit" or
// the end of input, each followed by the screen. Sounds print as "♪ clip" and ads as "[ad]";
// Debug.Log and analytics go to standard error (the player log).
using System;
using System.Text;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Game.Boot();
        Console.WriteLine(Game.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Game.Do(line));
        }
    }
}
