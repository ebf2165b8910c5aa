/*
 * Runs the account jobs 1a, 1b, 2a, 2b and 3 through Host against the B2BServer stub and checks
 * their exit codes, result texts and the files they leave. The report tests fill the store of
 * account 41010 with PutInvoices and read the written reports back with Records, which
 * BillerJobTests also uses. The upload tests write invoices into dir and then look for them in the
 * server's store under today's date, where UploadFiles puts the files it accepts.
 */
namespace GalneVia.Tests
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Xml;
	using Xunit;

	public class AccountJobTests : JobTest
	{
		// The records of a report file as "date type count".
		public static string[] Records(string file)
		{
			return Regex.Matches(File.ReadAllText(file), @"<DeliveryDate>(\d+)</DeliveryDate>\s*<FileType>(\w+)</FileType>\s*<Count>(\d+)</Count>")
				.Cast<Match>().Select(m => m.Groups[1].Value + " " + m.Groups[2].Value + " " + m.Groups[3].Value).ToArray();
		}

		/// <summary>
		/// The store lists the date folders, and the files in each, in ordinal name order, so the
		/// open list groups into 20240131 PDF 1, 20240131 XML 2 and 20240201 XML 1, and the archive
		/// into 20231201 PDF 1 and 20231201 XML 1.
		/// </summary>
		void PutInvoices()
		{
			server.Put("41010/invoice/open/20240131/777_1.xml", "<one/>");
			server.Put("41010/invoice/open/20240131/777_2.xml", "<two/>");
			server.Put("41010/invoice/open/20240131/777_1.pdf", "%PDF-1");
			server.Put("41010/invoice/open/20240201/777_3.xml", "<three/>");
			server.Put("41010/invoice/archive/20231201/777_0.xml", "<zero/>");
			server.Put("41010/invoice/archive/20231201/777_0.pdf", "%PDF-0");
		}

		[Fact]
		public void InvoiceReportReadsTheListThatTheMarkerNames()
		{
			PutInvoices();
			string via = server.Url("DownloadInvoice.asmx");

			// The file name picks the list: _open reads the open list and _all the archive, and
			// only the .xml report gets a DOCTYPE line.
			Host open = Host.Run("1a", dir + "\\41010_open.xml", via);
			Host archive = Host.Run("1a", dir + "\\41010_all.H", via);

			Assert.Equal(0, open.ExitCode);
			Assert.Equal(new[] { "20240131 PDF 1", "20240131 XML 2", "20240201 XML 1" }, Records(Path.Combine(dir, "41010_open.xml")));
			Assert.Contains("<!DOCTYPE ArrayOfReportRecord", File.ReadAllText(Path.Combine(dir, "41010_open.xml")));
			Assert.Equal(0, archive.ExitCode);
			Assert.Equal(new[] { "20231201 PDF 1", "20231201 XML 1" }, Records(Path.Combine(dir, "41010_all.H")));
			Assert.DoesNotContain("DOCTYPE", File.ReadAllText(Path.Combine(dir, "41010_all.H")));
		}

		[Fact]
		public void TwoPassReportWritesOpenListThenArchiveList()
		{
			PutInvoices();

			// One run writes two reports: the open list to the named file and the archive list to
			// the same name with .2 added.
			Host host = Host.Run("1b", dir + "\\41010_x.H", server.Url("DownloadInvoice.asmx"));

			Assert.Equal(0, host.ExitCode);
			Assert.Equal(new[] { "20240131 PDF 1", "20240131 XML 2", "20240201 XML 1" }, Records(Path.Combine(dir, "41010_x.H")));
			Assert.Equal(new[] { "20231201 PDF 1", "20231201 XML 1" }, Records(Path.Combine(dir, "41010_x.H.2")));
		}

		[Fact]
		public void OpenFilesOfOneDateAreDownloadedWithTheCountAskedOfTheService()
		{
			PutInvoices();

			// With 9999 in the parentheses, the expected count is the 3 files the service reports
			// for 20240131 (one PDF, two XML), and only the XML files get a %sigfile% line.
			Host host = Host.Run("2a", dir + "\\20240131(9999)41010", server.Url("DownloadInvoice.asmx"));

			Assert.Equal(0, host.ExitCode);
			Assert.Contains("Expected files (id: 20240131): 3", host.Results);
			Assert.Equal(new[] { "777_1.pdf", "777_1.xml", "777_2.xml" }, Downloaded());
			Assert.Equal("<two/>", File.ReadAllText(Path.Combine(dir, "777_2.xml")));
			Assert.Equal("%PDF-1", File.ReadAllText(Path.Combine(dir, "777_1.pdf")));
			Assert.Contains("%sigfile%: '" + dir + "\\777_1.xml'", host.Results);
			Assert.Contains("%sigfile%: '" + dir + "\\777_2.xml'", host.Results);
			Assert.DoesNotContain("777_1.pdf'", host.Results);
		}

		[Fact]
		public void ArchivedFilesOfOneDateAreDownloaded()
		{
			PutInvoices();

			Host host = Host.Run("2b", dir + "\\20231201(2)41010", server.Url("DownloadInvoice.asmx"));

			Assert.Equal(0, host.ExitCode);
			Assert.Equal("<zero/>", File.ReadAllText(Path.Combine(dir, "777_0.xml")));
			Assert.Equal("%PDF-0", File.ReadAllText(Path.Combine(dir, "777_0.pdf")));
			Assert.Contains("%sigfile%: '" + dir + "\\777_0.xml'", host.Results);
		}

		[Fact]
		public void UploadOfOneFileIsStoredOrRejected()
		{
			File.WriteAllText(Path.Combine(dir, "777_500.xml"), "<invoice/>");
			File.WriteAllText(Path.Combine(dir, "777_501.pdf"), "");

			// 777_500.xml is stored as 777/invoice/open/<today>/777_500.xml, so biller 777 and
			// transaction 500 come from its name; 777_501.pdf is empty, so the server returns it
			// as NotProcessedInvoice and the job exits with 99.
			Host accepted = Host.Run("3", dir + "\\777_500.xml", server.Url("UploadInvoice.asmx"));
			Host rejected = Host.Run("3", dir + "\\777_501.pdf", server.Url("UploadInvoice.asmx"));

			Assert.Equal(0, accepted.ExitCode);
			Assert.Equal("<invoice/>", File.ReadAllText(Path.Combine(server.Store, "777/invoice/open", DateTime.Today.ToString("yyyyMMdd"), "777_500.xml")));
			Assert.Equal(99, rejected.ExitCode);
			Assert.Contains("Not uploaded files!", rejected.Output);
			Assert.Contains("501\tPDF", rejected.Output);
			Assert.Contains("File upload not successful.", rejected.Results);
		}

		[Fact]
		public void UploadOfAListSendsThePendingFilesAndRewritesTheList()
		{
			string list = Path.Combine(dir, "list.xml");
			File.WriteAllText(Path.Combine(dir, "777_502.pdf"), "%PDF-502");
			File.WriteAllText(Path.Combine(dir, "777_503.xml"), "");
			File.WriteAllText(Path.Combine(dir, "777_504.xml"), "<sent before/>");
			File.WriteAllText(list, "<billingDocumentList><files>"
				+ "<file><path>" + dir + "/777_502.pdf</path></file>"
				+ "<file><path>" + dir + "/777_503.xml</path></file>"
				+ "<file><path>" + dir + "/777_504.xml</path><transferred>true</transferred><TransactionID>504</TransactionID><FileType>XML</FileType></file>"
				+ "<file><path>" + dir + "/777_505.xml</path><transferred>true</transferred></file>"
				+ "</files></billingDocumentList>");

			// Only the pending entries 502 and 503 are sent; 503 is refused for having no data,
			// and 504 and 505, already marked transferred, are not sent again, so the store holds
			// only 777_502.pdf.
			Host host = Host.Run("3", "=" + list, server.Url("UploadInvoice.asmx"));

			Assert.Equal(99, host.ExitCode);
			string stored = Path.Combine(server.Store, "777/invoice/open", DateTime.Today.ToString("yyyyMMdd"));
			Assert.Equal(new[] { "777_502.pdf" }, Directory.GetFiles(stored).Select(Path.GetFileName));
			XmlDocument document = new XmlDocument();
			document.Load(list);
			string[] nodes = document.SelectNodes("billingDocumentList/files/file").Cast<XmlNode>()
				.Select(n => string.Join("|", n["transferred"].InnerText, n["errorcode"].InnerText, n["errortext"].InnerText.Trim(), n["TransactionID"]?.InnerText, n["FileType"]?.InnerText)).ToArray();
			Assert.Equal("true|0||502|PDF", nodes[0]);
			Assert.StartsWith("false|1|File not accepted", nodes[1]);
			Assert.EndsWith("|503|XML", nodes[1]);
			Assert.Equal("true|0||504|XML", nodes[2]);
			Assert.Equal("true|0|||", nodes[3]);
		}
	}
}
