namespace GalneVia
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The host's external.dll: it hands over the job parameters and takes the result lines.
	/// </summary>
	class MyDLL
	{
		// Fills the seven 250-character buffers with job, file name, user name, password,
		// destination, via and log file, in that order.
		[DllImport("external.dll")]
		public static extern void GetLegacyDllGlobalsYBill(IntPtr job, IntPtr filename, IntPtr username, IntPtr password, IntPtr destination, IntPtr via, IntPtr logFile);

		[DllImport("external.dll")]
		public static extern void WriteResult(string logline, string result, int flags);
	}
}
