using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The engine's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example as `dotnet run --project example` would, with the test's own PlayerPrefs file and server port.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test instance gets its own temporary prefs file, and Dispose deletes it.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter log = new StringWriter();
	protected GameServerHost server;
	protected string serverUri = "http://127.0.0.1:9/service.aspx"; // nothing listens there

	protected void Start(string scene, params string[] options)
	{
		EngineHost.LogWriter = log;
		// This flag is static, so it is reset before every start. Otherwise the previous test's
		// state would carry over.
		MainMenuIntroScreen.bAlreadyStarted = false;
		Program.Start(new[] { "--prefs", prefs, "--seed", "1", "--scene", scene, "--server", serverUri }.Concat(options).ToArray());
	}

	protected string Run(params string[] commands)
	{
		// Commands run in order and their outputs are joined, so an assertion searches the output
		// of all of them.
		return string.Concat(commands.Select(Program.Execute));
	}

	protected void StartServer(int port)
	{
		string competition = Path.Combine(AppContext.BaseDirectory, "competition.json");
		server = new GameServerHost("http://127.0.0.1:" + port + "/", competition);
		server.Start();
		serverUri = "http://127.0.0.1:" + port + "/service.aspx";
	}

	protected void SavePrefs(params string[] lines)
	{
		File.WriteAllLines(prefs, lines);
	}

	public void Dispose()
	{
		if (server != null) server.Dispose();
		// EngineHost is global, so its log goes back to stderr for the next test.
		EngineHost.LogWriter = Console.Error;
		File.Delete(prefs);
	}
}
