// Stand-in for the game's score server: register.php, addscore.php and display.php as HSController asks them,
// with the scores kept in memory. Usage: dotnet run --project stubs/ScoreServer -- PORT
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class ScoreServer
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<int, (string name, long score)> best = new Dictionary<int, (string, long)>();
	int lastId;

	/// <summary>Listens at the port; the game reaches it through HTTP_PROXY, so any host name is answered.</summary>
	public ScoreServer(int port)
	{
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop() { listener.Close(); }

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
			string answer;
			lock (best) answer = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString);
			context.Response.StatusCode = answer == null ? 404 : 200;
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	string Answer(string path, System.Collections.Specialized.NameValueCollection query)
	{
		switch (path)
		{
			case "/register.php":
				return "[" + ++lastId + "]";
			case "/addscore.php":
				int id = int.Parse(query["id"]);
				long score = long.Parse(query["score"]);
				if (!best.TryGetValue(id, out var kept) || score > kept.score) kept.score = score;
				best[id] = (query["name"], kept.score);
				return "ok";
			case "/display.php":
				long asked = long.Parse(query["score"]);
				int rank = 1 + best.Values.Count(s => s.score > asked);
				return "[" + rank + "]" + string.Concat(best.Values.OrderByDescending(s => s.score).Take(10).Select(s => ";" + s.name + "," + s.score));
		}
		return null;
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8095;
		new ScoreServer(port);
		Console.WriteLine("Score server stand-in listening on port " + port);
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}
}
