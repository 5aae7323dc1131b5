// Stand-in for the online leaderboard server that GameGUI.GetBestScore asks for the top score: a small HTTP
// server on 127.0.0.1 that keeps scores in a plain text file ("name score" a line) and answers the
// getBestScores request, best first, in the XML that the game reads.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;

public static class Leaderboard {

	public static int Main (string[] args) {
		if (args.Length != 2) {
			Console.Error.WriteLine("usage: Leaderboard PORT SCORES-FILE");
			return 2;
		}
		Start(int.Parse(args[0]), args[1]);
		Console.WriteLine("leaderboard on http://127.0.0.1:" + args[0] + "/");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	public static HttpListener Start (int port, string scoresFile) {
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() => {
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (HttpListenerException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				}
				Answer(context, scoresFile);
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer (HttpListenerContext context, string scoresFile) {
		int status = 200;
		string body;
		if (context.Request.Url.AbsolutePath != "/v1/getBestScores") {
			status = 404;
			body = "<error>unknown request</error>";
		} else {
			var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			var scores = File.ReadAllLines(scoresFile).Select(l => l.Trim()).Where(l => l.Contains(' '))
				.Select(l => new { name = l.Substring(0, l.LastIndexOf(' ')), score = int.Parse(l.Substring(l.LastIndexOf(' ') + 1)) });
			if (form["order_by"] == "score")
				scores = scores.OrderByDescending(s => s.score);
			int limit;
			if (int.TryParse(form["limit"], out limit))
				scores = scores.Take(limit);
			body = "<scores>" + string.Concat(scores.Select(s => "<player username=\"" + SecurityElement.Escape(s.name) + "\"><score score=\"" + s.score + "\" /></player>")) + "</scores>";
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/xml";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
