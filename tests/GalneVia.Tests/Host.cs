namespace GalneVia.Tests
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Net.Sockets;

	/// <summary>
	/// Runs GalneVia through the SWOX stand-in, as the host starts it, and collects what came out:
	/// the exit code, the console, the lines handed to WriteResult and the log file.
	/// </summary>
	class Host
	{
		public static readonly string Root = FindRoot();

		public int ExitCode;
		public string Output;
		public string Results;
		public string Log;

		static string FindRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "GalneVia.slnx")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			return dir;
		}

		// Mono 6.8 now and then aborts (exit code 134, an assertion in mono-threads.c) while it shuts
		// down after the job has ended: such a run is started once more.
		public static Host Run(string job, string filename, string via, string password = "secret")
		{
			Host host = RunOnce(job, filename, via, password);
			return host.ExitCode == 134 ? RunOnce(job, filename, via, password) : host;
		}

		static Host RunOnce(string job, string filename, string via, string password)
		{
			string resultFile = Path.GetTempFileName(), logFile = Path.GetTempFileName();
			ProcessStartInfo start = Start("bash", Path.Combine(Root, "stubs/swox/swox"), job, filename, "biller", password, "https://localhost/B2BWebServices/", via, logFile);
			start.EnvironmentVariables["SWOX_RESULT"] = resultFile;
			using (Process process = Process.Start(start))
			{
				Host host = new Host { Output = process.StandardOutput.ReadToEnd() };
				process.WaitForExit();
				host.ExitCode = process.ExitCode;
				host.Results = File.ReadAllText(resultFile);
				host.Log = File.ReadAllText(logFile);
				File.Delete(resultFile);
				File.Delete(logFile);
				return host;
			}
		}

		public static ProcessStartInfo Start(string program, params string[] args)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, string.Join(" ", Array.ConvertAll(args, a => "'" + a.Replace("'", "'\\''") + "'")));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			return start;
		}
	}

	/// <summary>
	/// The B2B web services stand-in on a free loopback port, with a store of its own.
	/// </summary>
	class Server : IDisposable
	{
		public readonly string Store = Temp();
		readonly Process process;
		readonly int port;

		public Server()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			process = Process.Start(Host.Start("mono", Path.Combine(Host.Root, "stubs/B2BServer/bin/Debug/net48/B2BServer.exe"), port.ToString(), Store, "biller", "secret"));
			process.StandardOutput.ReadLine();
		}

		public static string Temp()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return dir;
		}

		public string Url(string service)
		{
			return string.Format("http://127.0.0.1:{0}/B2BWebServices/{1}", port, service);
		}

		// Puts a file into the store, at id/kind/open|archive/date/name.
		public void Put(string path, string content)
		{
			string file = Path.Combine(Store, path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, content);
		}

		public void Dispose()
		{
			process.Kill();
			process.Dispose();
			Directory.Delete(Store, true);
		}
	}

	/// <summary>
	/// A job's test: a server of its own and a folder for the job's files.
	/// </summary>
	public abstract class JobTest : IDisposable
	{
		internal readonly Server server = new Server();
		internal readonly string dir = Server.Temp();

		public void Dispose()
		{
			server.Dispose();
			Directory.Delete(dir, true);
		}

		// The names of the files in the job's folder.
		internal string[] Downloaded()
		{
			return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
		}
	}
}
