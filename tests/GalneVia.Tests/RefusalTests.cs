/*
 * Checks that jobs stop with an error on a refused job code, a bad file name, a missing upload,
 * too few or no files, a failed count query, a server file name that leaves the folder, and a
 * wrong password. Errors end with exit code 99, while a date that has no files ends with 9 and 'no
 * data'.
 */
namespace GalneVia.Tests
{
	using System;
	using System.IO;
	using Xunit;

	public class RefusalTests : JobTest
	{
		[Fact]
		public void JobStarIsRefusedBeforeAnyCall()
		{
			Host host = Host.Run("*", "x", "http://127.0.0.1:1/");

			Assert.Equal(99, host.ExitCode);
			Assert.Contains("Error: Parent process must be SWOX. Cannot run GalneVia.\tExitCode: 99", host.Results);
		}

		[Fact]
		public void FileNamesOffTheConventionsAndMissingUploadsAreRefused()
		{
			// 20240131-41010 lacks the (count) part of the date(count)id form, and 777_1.xml does
			// not exist in dir.
			Host download = Host.Run("2a", dir + "\\20240131-41010", server.Url("DownloadInvoice.asmx"));
			Host upload = Host.Run("3", dir + "\\777_1.xml", server.Url("UploadInvoice.asmx"));

			Assert.Equal(99, download.ExitCode);
			Assert.Contains("Error: Filename does not match the filename conventions! Stop Programm.", download.Results);
			Assert.Equal(99, upload.ExitCode);
			Assert.Contains("Error: Cannot find file! Stop Programm.", upload.Results);
		}

		[Fact]
		public void FewerFilesThanExpectedIsAnErrorAndNoFilesIsNoData()
		{
			server.Put("41010/invoice/open/20240131/777_1.xml", "<one/>");
			server.Put("41010/invoice/open/20240131/777_1.pdf", "%PDF-1");
			server.Put("41010/invoice/open/20240201/777_2.xml", "<two/>");
			server.Put("777/protocol/open/20240131/p1.xml", "<p1/>");

			// The store holds 2 files on 20240131, 1 on 20240201 and none on 20240202, so the
			// counts 5 and 2 are not met and the third run finds no data; the biller has one
			// protocol on 20240131.
			Host fewer = Host.Run("2a", dir + "\\20240131(5)41010", server.Url("DownloadInvoice.asmx"));
			Host fewerXml = Host.Run("2a", dir + "\\20240201(2)41010", server.Url("DownloadInvoice.asmx"));
			Host none = Host.Run("2a", dir + "\\20240202(1)41010", server.Url("DownloadInvoice.asmx"));
			Host billerFewer = Host.Run("5b", dir + "\\20240131(2)777", server.Url("BillerDownloadServices.asmx"));
			Host billerNone = Host.Run("5b", dir + "\\20240202(1)777", server.Url("BillerDownloadServices.asmx"));

			Assert.Equal(99, fewer.ExitCode);
			Assert.Contains("Error: Only 2 file(s) downloaded. (expected: 5)", fewer.Results);
			Assert.Equal(99, fewerXml.ExitCode);
			Assert.Contains("Error: Only 1 file(s) downloaded. (expected: 2)", fewerXml.Results);
			Assert.Equal(9, none.ExitCode);
			Assert.Contains("File download: no data.", none.Results);
			Assert.Equal(99, billerFewer.ExitCode);
			Assert.Contains("Error: Only 1 file(s) downloaded. (expected: 2)", billerFewer.Results);
			Assert.Equal(9, billerNone.ExitCode);
		}

		[Fact]
		public void AFailedCountQueryIsAnErrorAndNothingIsDownloaded()
		{
			server.Put("41010/invoice/open/20240131/777_1.xml", "<one/>");
			// The undated folder makes DateTimeText throw in ParseExact on the server, so the open
			// list and the protocol list come back as faults, the count stays -1 and no file is
			// fetched.
			server.Put("41010/invoice/open/undated/777_2.xml", "<two/>");
			server.Put("777/protocol/open/20240131/p1.xml", "<p1/>");
			server.Put("777/protocol/open/undated/p2.xml", "<p2/>");

			Host files = Host.Run("2a", dir + "\\20240131(9999)41010", server.Url("DownloadInvoice.asmx"));
			Host billerFiles = Host.Run("5b", dir + "\\20240131(9999)777", server.Url("BillerDownloadServices.asmx"));

			Assert.Equal(99, files.ExitCode);
			Assert.Contains("Expected files (id: 20240131): -1", files.Results);
			Assert.Equal(99, billerFiles.ExitCode);
			Assert.Contains("Report download not successful.", billerFiles.Results);
			Assert.Empty(Downloaded());
		}

		[Fact]
		public void AServerFileNameThatClimbsOutOfTheFolderIsRefused()
		{
			string folder = Path.Combine(dir, "in");
			Directory.CreateDirectory(folder);
			server.Put("41010/invoice/open/20240131/..\\evil.xml", "<evil/>");

			// The job must log the Filename ..\evil.xml as invalid and write nothing into folder
			// or into dir, one level up.
			Host host = Host.Run("2a", folder + "\\20240131(1)41010", server.Url("DownloadInvoice.asmx"));

			Assert.Equal(99, host.ExitCode);
			Assert.Contains("Invalid file name '..\\evil.xml'", host.Log);
			Assert.Empty(Directory.GetFileSystemEntries(folder));
			Assert.Equal(new[] { folder }, Directory.GetFileSystemEntries(dir));
		}

		[Fact]
		public void AWrongPasswordEndsInAnErrorWrittenToTheLog()
		{
			// The fourth argument does not match the server's password, so the stub faults with
			// its authentication message, which the job puts after 'Report download not
			// successful.' in its results and also writes to its log.
			Host host = Host.Run("1a", dir + "\\41010_open.xml", server.Url("DownloadInvoice.asmx"), "wrong");

			Assert.Equal(99, host.ExitCode);
			Assert.Contains("Report download not successful.\tError: The security token could not be authenticated.", host.Results);
			Assert.Contains("GalneVia (DownLoadReport())", host.Log);
			Assert.Contains("The security token could not be authenticated.", host.Log);
		}
	}
}
