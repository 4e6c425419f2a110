// The start: dotnet run --project example -- SCENE [LEVEL MODE], then commands on stdin (see README).
using System;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: SCENE [LEVEL MODE]   scenes: " + string.Join(", ", Host.Scenes));
			return 2;
		}
		Console.OutputEncoding = Encoding.UTF8;
		Engine.Output = Console.WriteLine;
		Host.Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0, args.Length > 2 ? int.Parse(args[2]) : 0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			if (!Host.Execute(line)) break;
		return 0;
	}
}
