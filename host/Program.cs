// The start: plays the part of Unity's player. It makes the objects that live across scenes, loads
// the first scene and reads the commands of DESIGN.md from standard input.
using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Game.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Commands.Run(line);
            }
        }
    }
}
