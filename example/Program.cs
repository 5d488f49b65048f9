// The start: the title menu, then one line of input at a time, each followed by what changed on
// screen. See README.md for the input lines.
using System;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
Console.Write(Scenes.Changes());
for (string line; (line = Console.ReadLine()) != null;)
{
	// As in Unity, an exception in a script is logged and the game goes on.
	try { Scenes.Command(line); }
	catch (Exception e) { Console.WriteLine(e); }
	Console.Write(Scenes.Changes());
}
