// The start: the level number is the argument (1 when none is given), then one command a line.
Constants.LevelSelected = args.Length > 0 ? int.Parse (args[0]) : 1;
var scene = new Scene ();
scene.Frame ();
System.Console.WriteLine ("commands: " + Scene.Commands);
System.Console.WriteLine (scene.State ());
string line;
while ((line = System.Console.ReadLine ()) != null)
	System.Console.WriteLine (scene.Run (line));
