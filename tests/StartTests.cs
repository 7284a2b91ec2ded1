/*
 * Runs the example program end to end with scripted console commands and captures what it prints.
 * It then checks the scene order and the first-run currency balances over two runs that share one
 * preferences file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	static string Run(string prefs, string input)
	{
		TextReader stdin = Console.In;
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		// The finally block puts the real console streams back even if Main throws, so later tests
		// don't read or write the swapped ones.
		try
		{
			Console.SetIn(new StringReader(input));
			Console.SetOut(output);
			Example.Program.Main(new[] { "--prefs", prefs });
		}
		finally
		{
			Console.SetIn(stdin);
			Console.SetOut(stdout);
		}
		return output.ToString();
	}

	[Fact]
	public void StartGoesToTheMenuAndGrantsTheFirstRunCurrencyOnce()
	{
		string prefs = PlayerPrefs.file;
		string first = Run(prefs, "wait 3\nprefs\n");
		Assert.Contains("== scene Splash ==\n", first);
		Assert.True(first.IndexOf("== scene Loading ==") < first.IndexOf("== scene MainMenu =="));
		Assert.Contains("Unibill.balance.F.S. Points = 500", first);
		Assert.Contains("Unibill.balance.Gas = 10", first);

		// a second run of the program over the same saved preferences grants nothing more
		Restart();
		string second = Run(prefs, "wait 3\nprefs\n");
		Assert.Contains("== scene MainMenu ==", second);
		Assert.Contains("Unibill.balance.F.S. Points = 500", second);
		Assert.Contains("Unibill.balance.Gas = 10", second);
	}
}
