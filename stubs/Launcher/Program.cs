// The device's launcher: starts the app with the data folder given (default: ./data), prints the
// screen, then reads one command a line from standard input and prints the screen after each.
using System;
using Android.App;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var phone = new Phone(args.Length > 0 ? args[0] : "data");
            Console.Write(phone.Screen());
            Console.Write(phone.Do("screen"));
            Console.WriteLine(Phone.Help);
            string line;
            while (!phone.Stopped && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.Write(phone.Do(line));
            }
            return phone.Stopped ? 1 : 0;
        }
    }
}
