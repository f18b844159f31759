using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the engine's part: builds the scene, starts it, and runs the commands typed on stdin.
var host = new Host(Level.Build());
bool quit = false;
Application.quitting += () => quit = true;
SceneManager.Begin();
host.Frame();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    if (!host.Run(line.Trim()))
        Console.WriteLine("unknown command: " + line + " (w a s d q e f esc, hold up|down N, drag DX DY, release, hover NAME, leave NAME, click NAME, wait SECONDS, look)");
}
Console.WriteLine(quit ? "Application.Quit called: the example ends." : "End of input: the example ends.");
