// The phone's start: it launches rutv, takes one user action a line on standard input and prints the screen after each.
using System;
using System.IO;
using Device;

var screen = Console.Out;
// What the app writes to the console goes to the log, as on Android, not to the screen.
Console.SetOut(Console.Error);
using var phone = new Phone(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "schedule.tsv"));
screen.WriteLine(phone.Launch());
string action;
while ((action = Console.ReadLine()) != null)
{
    screen.WriteLine("> " + action);
    screen.WriteLine(phone.Do(action));
}
