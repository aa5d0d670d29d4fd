using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a new run would, and plays it through the host's commands.</summary>
static class Play
{
	public static string prefs;

	/// <summary>A new run: the game's static state as at launch, settings from the file, the score server at that port (or none), levels started that far ahead.</summary>
	public static void Start(bool splash = false, string prefsFile = null, int serverPort = 0, float futureTime = 0)
	{
		GlobalScript.game = new GameInfo();
		GlobalScript.pendingUpload = null;
		GlobalScript.FXvolume = GlobalScript.soundMusicVolume = GlobalScript.graphicsGamma = 1;
		(GlobalScript.userId, GlobalScript.userAlias, GlobalScript.maxAllowedLvl, GlobalScript.hsRecordScore) = (0, "Torletia Player", 1, 0);
		LORVIVIOScreenScript.firstTime = splash;
		Time.timeScale = 1;
		AudioListener.pause = false;
		GUI.mousePosition = new Vector2(-1, -1);
		Engine.quit = false;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + (serverPort > 0 ? serverPort : FreePort()));
		prefs = prefsFile ?? Path.GetTempFileName();
		Program.Start(prefs, futureTime);
	}

	/// <summary>Level 1, chosen from the menu.</summary>
	public static void StartLevel(int serverPort = 0)
	{
		Start(serverPort: serverPort);
		Do("DownArrow", "Return", "Return");
	}

	/// <summary>Runs the commands; returns all that was shown after them.</summary>
	public static string Do(params string[] commands) { return string.Concat(commands.Select(Program.Run)); }

	/// <summary>Runs frames until the condition holds; network replies take real time, so this waits up to 10 real seconds.</summary>
	public static void Until(Func<bool> condition)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(watch.Elapsed.TotalSeconds < 10, "timed out");
			Engine.Frame();
			if (watch.ElapsedMilliseconds > 200) Thread.Sleep(5);
		}
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static GameObject Ball => Find("Player");
	public static PlayerStateScript State => Ball.GetComponent<PlayerStateScript>();
	public static PlayerMoveScript Move => Ball.GetComponent<PlayerMoveScript>();
	public static string Shown => string.Join("|", GUI.controls.Select(c => c.text).Concat(Engine.Texts()));

	/// <summary>Puts the ball there for the next frame, and runs that frame.</summary>
	public static void Put(float x, float y)
	{
		Ball.transform.position = new Vector3(x, y, 0);
		Engine.Frame();
	}

	/// <summary>A point of that colour that stands alone, to put the ball on.</summary>
	public static GameObject PointOf(ColorState color)
	{
		return GameObject.FindGameObjectsWithTag("Collectable").First(p => p.transform.parent == null && p.GetComponent<ColorStateScript>().colorState == color);
	}

	public static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>Runs the test with the score server stand-in listening on a free loopback port.</summary>
	public static void WithServer(Action<int> test)
	{
		int port = FreePort();
		ScoreServer server = new ScoreServer(port);
		try { test(port); }
		finally { server.Stop(); }
	}

	/// <summary>Asks the score server, through the same proxy setting as the game.</summary>
	public static string Ask(string query)
	{
		using (HttpClient client = new HttpClient()) return client.GetStringAsync("http://www.torletia.example/" + query).Result;
	}
}
