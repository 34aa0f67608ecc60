// The start: builds the Scene as the Unity player loads it, prints the screen, then reads commands
// from standard input, one a line ("tap N", "type N TEXT", "notify BODY [key=value ...]", "quit"),
// and prints the screen after each.
using System;
using System.Collections.Generic;

public static class Program
{
    public static void Main()
    {
        var scene = new Scene();
        PushNotifManager.OnPushNotifReceivedData_Unlocked30Days = (key, days) => Console.WriteLine(key + ": " + days);
        Print(scene.Show());

        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
            Print(scene.Run(line));
    }

    private static void Print(List<string> screen)
    {
        Console.WriteLine(string.Join(Environment.NewLine, screen));
        Console.WriteLine("----");
    }
}
