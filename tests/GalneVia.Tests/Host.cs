namespace GalneVia.Tests
{
	using System;
	using System.Diagnostics;
	using System.IO;

	/// <summary>
	/// Runs GalneVia through the SWOX stand-in, as the host starts it, and collects what came out.
	/// </summary>
	class Host
	{
		public static readonly string Root = FindRoot();

		public int ExitCode;
		public string Output;
		public string Results = "";

		static string FindRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "GalneVia.slnx")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			return dir;
		}

		public static Host Run(string job, string filename, string via, string password = "secret", string logFile = "")
		{
			string resultFile = Path.GetTempFileName();
			ProcessStartInfo start = new ProcessStartInfo("bash", string.Join(" ", Quote(Path.Combine(Root, "stubs/swox/swox")), Quote(job), Quote(filename), "biller", Quote(password), "http://localhost/B2BWebServices/", Quote(via), Quote(logFile)));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["SWOX_RESULT"] = resultFile;
			using (Process process = Process.Start(start))
			{
				Host host = new Host();
				process.ErrorDataReceived += (s, e) => { };
				process.BeginErrorReadLine();
				host.Output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				host.ExitCode = process.ExitCode;
				host.Results = File.ReadAllText(resultFile);
				File.Delete(resultFile);
				return host;
			}
		}

		static string Quote(string value)
		{
			return "'" + value.Replace("'", "'\\''") + "'";
		}
	}
}
