/*
 * Runs the biller jobs 4a to 6c against BillerDownloadServices.asmx for biller 777, covering
 * invoice, process protocol and registration reports and files. Report joins the Records of a
 * written report with commas, so several records compare as one string. Names ending in _all read
 * the archive list, the x jobs write the open list to .H and the archive to .H.2, and
 * date(count)id names download the files of one date.
 */
namespace GalneVia.Tests
{
	using System;
	using System.IO;
	using System.Linq;
	using Xunit;

	public class BillerJobTests : JobTest
	{
		string Report(string name)
		{
			return string.Join(",", AccountJobTests.Records(Path.Combine(dir, name)));
		}

		[Fact]
		public void InvoiceReportReadsTheBillersInvoiceLists()
		{
			server.Put("777/invoice/open/20240131/777_1.xml", "<one/>");
			server.Put("777/invoice/open/20240131/777_2.xml", "<two/>");
			server.Put("777/invoice/archive/20231201/777_0.pdf", "%PDF-0");
			string via = server.Url("BillerDownloadServices.asmx");

			Host archive = Host.Run("4a", dir + "\\777_all.xml", via);
			Host twoPass = Host.Run("4x", dir + "\\777_x.H", via);

			Assert.Equal(0, archive.ExitCode);
			Assert.Equal("20231201 PDF 1", Report("777_all.xml"));
			Assert.Equal(0, twoPass.ExitCode);
			Assert.Equal("20240131 XML 2", Report("777_x.H"));
			Assert.Equal("20231201 PDF 1", Report("777_x.H.2"));
		}

		[Fact]
		public void InvoiceFilesAreFetchedByTheirIDs()
		{
			server.Put("777/invoice/open/20240131/777_1.xml", "<one/>");
			server.Put("777/invoice/open/20240131/777_2.pdf", "%PDF-2");
			server.Put("777/invoice/open/20240201/777_3.xml", "<three/>");
			server.Put("777/invoice/archive/20231201/777_0.xml", "<zero/>");
			string via = server.Url("BillerDownloadServices.asmx");

			// Unlike the account job 2a, this biller job writes a %sigfile% line for the PDF as
			// well.
			Host open = Host.Run("4b", dir + "\\20240131(9999)777", via);

			Assert.Equal(0, open.ExitCode);
			Assert.Contains("Expected files (id: 20240131): 2", open.Results);
			Assert.Equal(new[] { "777_1.xml", "777_2.pdf" }, Downloaded());
			Assert.Equal("%PDF-2", File.ReadAllText(Path.Combine(dir, "777_2.pdf")));
			Assert.Contains("%sigfile%: '" + dir + "\\777_1.xml'", open.Results);
			Assert.Contains("%sigfile%: '" + dir + "\\777_2.pdf'", open.Results);

			Host archive = Host.Run("4c", dir + "\\20231201(1)777", via);

			Assert.Equal(0, archive.ExitCode);
			Assert.Equal("<zero/>", File.ReadAllText(Path.Combine(dir, "777_0.xml")));
		}

		[Fact]
		public void ProcessProtocolReportsAndFiles()
		{
			server.Put("777/protocol/open/20240131/p1.xml", "<p1/>");
			server.Put("777/protocol/open/20240131/p2.xml", "<p2/>");
			server.Put("777/protocol/archive/20231201/p0.xml", "<p0/>");
			string via = server.Url("BillerDownloadServices.asmx");

			// The service sends one ProtocolReport per file, with no Count, and the expected
			// records show each one becoming a record with count 1, so the two files of 20240131
			// give two records rather than one with count 2.
			Host open = Host.Run("5a", dir + "\\777_open.xml", via);
			Host twoPass = Host.Run("5x", dir + "\\777_x.H", via);
			Host files = Host.Run("5b", dir + "\\20240131(9999)777", via);
			Host archived = Host.Run("5c", dir + "\\20231201(1)777", via);

			Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { open.ExitCode, twoPass.ExitCode, files.ExitCode, archived.ExitCode });
			Assert.Equal("20240131 XML 1,20240131 XML 1", Report("777_open.xml"));
			Assert.Equal("20240131 XML 1,20240131 XML 1", Report("777_x.H"));
			Assert.Equal("20231201 XML 1", Report("777_x.H.2"));
			Assert.Contains("Expected files (id: 20240131): 2", files.Results);
			Assert.Equal("<p2/>", File.ReadAllText(Path.Combine(dir, "p2.xml")));
			Assert.Equal("<p0/>", File.ReadAllText(Path.Combine(dir, "p0.xml")));
			Assert.DoesNotContain("%sigfile%", files.Results);
		}

		[Fact]
		public void RegistrationReportsAndFiles()
		{
			server.Put("777/registration/open/20240131/r1.xml", "<r1/>");
			server.Put("777/registration/archive/20231201/r0.xml", "<r0/>");
			server.Put("777/registration/archive/20231201/r9.xml", "<r9/>");
			string via = server.Url("BillerDownloadServices.asmx");

			Host archive = Host.Run("6a", dir + "\\777_all.xml", via);
			Host twoPass = Host.Run("6x", dir + "\\777_x.H", via);
			// 6b asks for the one open file of 20240131, and 6c uses 9999 for the archive date, so
			// its expected count, 2, comes from the service.
			Host files = Host.Run("6b", dir + "\\20240131(1)777", via);
			Host archived = Host.Run("6c", dir + "\\20231201(9999)777", via);

			Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { archive.ExitCode, twoPass.ExitCode, files.ExitCode, archived.ExitCode });
			Assert.Equal("20231201 XML 1,20231201 XML 1", Report("777_all.xml"));
			Assert.Equal("20240131 XML 1", Report("777_x.H"));
			Assert.Equal("20231201 XML 1,20231201 XML 1", Report("777_x.H.2"));
			Assert.Equal("<r1/>", File.ReadAllText(Path.Combine(dir, "r1.xml")));
			Assert.Contains("Expected files (id: 20231201): 2", archived.Results);
			// Besides the three reports, the folder holds only the three registration files;
			// nothing else is written.
			Assert.Equal(new[] { "777_all.xml", "777_x.H", "777_x.H.2", "r0.xml", "r1.xml", "r9.xml" }, Downloaded());
		}
	}
}
