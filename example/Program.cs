using System;
using UnityEngine;

// Starts the game on the engine stand-in and plays it by typed commands, one a line, until Quit or
// the end of input; after each command it prints the screen.
GameHost.Launch();
Console.WriteLine(GameHost.Commands);
Console.Write(GameHost.Screen());
string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
    GameHost.Execute(line);
    if (!Host.QuitRequested) Console.Write(GameHost.Screen());
}
