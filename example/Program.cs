// Candy Clicker in a console: Scene plays Unity's part, and each typed line is a press, a wait or a key.
using System;
using UnityEngine;

Scene scene = new Scene();
scene.Awake();
scene.Start();
Console.WriteLine("Candy Clicker. Type help for the commands.");
Console.WriteLine(scene.Changes());
string line;
while (!scene.ended && (line = Console.ReadLine()) != null)
{
    string said = scene.Command(line);
    if (said != "") Console.WriteLine(said);
}
// The input closed: the window closes, and Unity quits as it does then.
if (!scene.ended)
{
    Application.Quit();
    scene.Frame();
}
