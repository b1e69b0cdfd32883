// The start: does the host's part of Unity's player. It loads "Infinite" (see Scenes), then reads commands,
// one a line, from standard input and prints what the screen would show after each (see Commands).
using System;
using UnityEngine;

Scenes.Register();
Host.Load("Infinite");
Host.Frame();
Console.WriteLine(Commands.Screen());
string line;
while ((line = Console.ReadLine()) != null && Commands.Run(line))
    Console.WriteLine(Commands.Screen());
