// Stands in for the game's CDN and log collector on 127.0.0.1: serves the patch folder that ships with the main code (the patch list, the server list, bundles) and takes the log uploads.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace StandIn.Server
{
	public class Patch : IDisposable
	{
		// ReleaseInfo.cs's CDN address names no port; ExceptionHandler.cs's log address names 11424.
		public const int CDN_PORT = 80;
		public const int LOG_PORT = 11424;
		private const string LOG_PATH = "/Log/cdnlog";

		private readonly HttpListener m_listener = new HttpListener();
		private readonly string m_root;

		public static Patch Start()
		{
			return Start(Path.Combine(AppContext.BaseDirectory, "Resources", "Patch"), CDN_PORT, LOG_PORT);
		}

		public static Patch Start(string root, int cdnPort, int logPort)
		{
			var patch = new Patch(root);
			patch.m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", cdnPort));
			patch.m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", logPort));
			patch.m_listener.Start();
			Task.Run(() => WebApi.Serve(patch.m_listener, "patch", patch.Answer));
			Console.WriteLine("patch cdn: http://127.0.0.1:{0}/ ({1}), log: http://127.0.0.1:{2}{3}", cdnPort, root, logPort, LOG_PATH);
			return patch;
		}

		private Patch(string root)
		{
			m_root = Path.GetFullPath(root);
		}

		public void Dispose()
		{
			m_listener.Close();
		}

		private void Answer(HttpListenerContext context)
		{
			if (context.Request.Url.AbsolutePath == LOG_PATH)
				TakeLog(context.Request);
			else
				SendFile(context);
		}

		// The CDN's paths are the folder's paths; nothing outside the folder is served.
		private void SendFile(HttpListenerContext context)
		{
			string path = Path.GetFullPath(Path.Combine(m_root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
			if (!path.StartsWith(m_root + Path.DirectorySeparatorChar) || !File.Exists(path))
			{
				Console.WriteLine("patch: 404 {0}", context.Request.Url.AbsolutePath);
				context.Response.StatusCode = 404;
				return;
			}

			byte[] data = File.ReadAllBytes(path);
			context.Response.ContentLength64 = data.Length;
			context.Response.OutputStream.Write(data, 0, data.Length);
		}

		// The client sends its fields as Base64 of UTF-8, by query (GET) or form (POST).
		private static void TakeLog(HttpListenerRequest request)
		{
			NameValueCollection fields = request.QueryString;
			if (request.HasEntityBody)
				fields = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
			Console.WriteLine("log upload: device {0}, version {1}, {2}", fields["deviceId"], Text(fields["param2"]), Text(fields["info"]));
		}

		private static string Text(string base64)
		{
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? string.Empty));
			}
			catch (FormatException)
			{
				return base64;
			}
		}
	}
}
