// The host's part: starts the game at the menu, runs each typed command and prints the last frame's screen.
using UnityEngine;

Host.Start();
Host.Print();
string line;
while ((line = System.Console.ReadLine()) != null)
{
	if (line.Trim() == "") continue;
	bool known;
	try { known = Host.Run(line); }
	catch (System.Exception e) when (e is System.FormatException || e is System.IndexOutOfRangeException) { known = false; }
	if (known) Host.Print();
	else System.Console.WriteLine("usage: click LABEL | type TEXT | key|hold|release NAME | mouse down|up | move|aim X Y Z | wait SECONDS | server on|off | room NAME PLAYERS");
}
