// The start: does the engine's part for the game. Builds the scenes, runs the splash, then reads
// commands from standard input, one a line (see README.md). The prefs are kept in prefs.json in the
// working folder, as a phone keeps them between starts, and the stand-ins keep their state beside it.
using System;
using StandIn;

Host.Reset("prefs.json", 1);
Scenes.Register();
Host.Load("Splash");
string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line)) { }
