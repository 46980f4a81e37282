using System;
using UnityEngine;

// Runs the game on commands read from standard input: dotnet run --project example [--os NAME]
OperatingSystemFamily os = OperatingSystemFamily.Windows;
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--os") os = Enum.Parse<OperatingSystemFamily>(args[i + 1], true);
}
new CommandReader(Console.Out, os).Run(Console.In);
