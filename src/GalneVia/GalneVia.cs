/*
 * Runs as a console client that takes its job parameters from a native library, then downloads
 * reports and files from SOAP services, or uploads invoice files to them, authenticating each
 * request with a WS-Security username token. Main fills the static fields from native buffers and
 * dispatches on the first two characters of Job to a report writer or a file downloader; any other
 * job falls through to the upload code after the switch. Every routine shares the static Filename,
 * credential and endpoint fields and the Result and Logline strings, which each step passes to
 * MyDLL.WriteResult and echoes to the console. Outcomes are reported through Environment.ExitCode:
 * 0 for success, 9 for no data and 99 for errors. The report, file and upload routines catch their
 * exceptions, append the details to LogFile and set 99.
 */
namespace GalneVia
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Runtime.InteropServices;
	using B2BWebServices;
	using Microsoft.Web.Services2.Addressing;
	using Microsoft.Web.Services2.Security.Tokens;

	/// <summary>
	/// Holds only static members, so the parameters that Main reads stay in effect for every
	/// routine it calls afterwards in the same process.
	/// </summary>
	class GalneVia
	{
		//Steuer-File-Daten
		private static string Job="";
		/// <summary>
		/// Its layout depends on the job. Report jobs read its last path segment as ACC_x.ext, and
		/// file downloads read it as folder\yyyyMMdd(count)account. Uploads treat it as the single
		/// file to send or, with a leading '=', as an XML list of files. Report jobs and list
		/// uploads also write back to this path.
		/// </summary>
		private static string Filename="";
		private static string Username="";
		private static string Password="";
		/// <summary>
		/// Each proxy turns Destination and Via into one EndpointReference: Destination becomes the
		/// logical address of the message and Via the transport address it is actually sent to.
		/// </summary>
		private static string UploadServiceDestination="";
		private static string UploadServiceVia="";

		/// <summary>
		/// Main pads this sentinel to 250 characters to size the native buffers. Main's catch block
		/// writes a log file only when the text no longer begins with the sentinel, which happens
		/// once the native call has replaced it.
		/// </summary>
		private static string LogFile="<Hello from .NET>"; //opportunity to determine whether this .net component was called by another .net component
		/// <summary>
		/// Result and Logline are shared by all routines and always passed to WriteResult together.
		/// A Result left from an earlier step therefore goes along with later progress lines until
		/// a step overwrites it.
		/// </summary>
		private static string Result ="";
		private static string Logline ="";

		//metod queries from webservice the expected number of files for a specific date
		private static int GetExpectedFiles4Biller(Int32 type, bool openList, string eBillAccountID, string fileDate)
		{

			// Counts the files the biller service lists for fileDate (yyyyMMdd). Type 1 is handed
			// to GetExpectedFiles, which sends every other type back here, so only types 2 to 4
			// are counted in this method. Any other type logs the unknown-type line, calls no list
			// method and returns 0. After an exception the method returns -1 with exit code 99
			// already set.
			if(type==/*BILL*/1)
				return GetExpectedFiles(type,openList,eBillAccountID,fileDate);

			int iret=0;
			try
			{
				B2BWebServicesBiller.Report[] Reports=null;
				B2BWebServicesBiller.ProtocolReport[] ProtocolReports=null;
				// A new proxy is built for each call. The token goes into the SOAP security
				// header, and the timestamp gives each request a lifetime of 60 seconds.
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServicesBiller.BillerDownloadServices oBillerDownloadServices = new B2BWebServicesBiller.BillerDownloadServices();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oBillerDownloadServices.Destination = endpoint;
				oBillerDownloadServices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oBillerDownloadServices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;
				
				// This default text survives only when type is outside 2 to 4. In that case the
				// second switch also leaves both arrays null and the count stays 0.
				string strlogline = "Error: Unknown type.";	
				switch(type)
				{
					case /*INVOICE*/2:
						strlogline = String.Format("Begin report downlaod (GetInvoiceList({0},OpenList={1},{2}))...",eBillAccountID,openList?"true":"false",fileDate);
						break;
					case /*PROTOCOL*/3:
						strlogline = String.Format("Begin report downlaod (GetProcessProtocolList({0},OpenList={1},{2}))...",eBillAccountID,openList?"true":"false",fileDate);
						break;
					case /*REJISTRATION*/4:
						strlogline = String.Format("Begin report downlaod (GetRegistrationList({0},OpenList={1},{2}))...",eBillAccountID,openList?"true":"false",fileDate);
						break;
				}

				MyDLL.WriteResult(strlogline,Result,0);
				Console.WriteLine(strlogline);
					
				switch(type)
				{
					case /*INVOICE*/2:
						// The second argument is the inverse of openList, so an open-list query
						// passes false.
						Reports = oBillerDownloadServices.GetInvoiceList(eBillAccountID,!openList);
						break;
					case /*PROTOCOL*/3:
						ProtocolReports = oBillerDownloadServices.GetProcessProtocolList(eBillAccountID,!openList);
						break;
					case /*REJISTRATION*/4:
						ProtocolReports = oBillerDownloadServices.GetRegistrationList(eBillAccountID,!openList);
						break;
				}

				
				// The request has completed here; an exception from the call would already have
				// jumped to the catch block.
				strlogline = "Download terminated.";	
				MyDLL.WriteResult(strlogline,Result,0);
				Console.WriteLine(strlogline);
	
				//analyse
				if(Reports!=null && Reports.Length>0)
				{
					for (int i=0;i<Reports.Length;i++)
					{						
						// Dates are compared as yyyyMMdd text, so the time of day is ignored. Each
						// matching invoice entry adds its Count: entries of 3 and 4 on the same
						// day give 7.
						if(Reports[i].DeliveryDate.ToString("yyyyMMdd")==fileDate)
						{
							iret += Reports[i].Count;
							strlogline = string.Format("File data - type: {0}; count: {1}",Reports[i].FileType,Reports[i].Count.ToString());
							MyDLL.WriteResult(strlogline,Result,0);
							Console.WriteLine(strlogline);
						}
					}
				}

				// Only one of Reports and ProtocolReports is set for a given type, so at most one
				// of these loops contributes to the count.
				if(ProtocolReports!=null && ProtocolReports.Length>0)
				{
					for (int i=0;i<ProtocolReports.Length;i++)
					{						
						// Protocol and registration entries have no count field, so each entry
						// created on fileDate adds exactly 1.
						if(ProtocolReports[i].CreateDate.ToString("yyyyMMdd")==fileDate)
						{
							iret++;
							strlogline = string.Format("File data - type: {0}; count: 1",ProtocolReports[i].FileType);
							MyDLL.WriteResult(strlogline,Result,0);
							Console.WriteLine(strlogline);
						}
					}
				}

			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				// The exception details are appended to LogFile, and the file is created if it
				// does not exist.
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (GetExpectedFiles4Biller())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				// Sets exit code 99 and returns -1 so the caller can stop before downloading
				// anything. The summary line below still logs -1 as the expected count.
				Environment.ExitCode = 99;
				Logline = "Report download not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				iret = -1;
			}
	
			// This summary is logged on both the success and the failure path, with the fileDate
			// text as the id.
			Logline = string.Format("Expected files (id: {0}): {1}",fileDate,iret.ToString());	
			MyDLL.WriteResult(Logline,Result,0);
			Console.WriteLine(Logline);
			return iret;
		}

		//metod queries from webservice the expected number of files for a specific date
		private static int GetExpectedFiles(Int32 type, bool openList, string eBillAccountID, string fileDate)
		{
			// Counts invoices (type 1) from the plain download service, where the open and archive
			// lists are separate methods rather than a flag. Every other type goes to
			// GetExpectedFiles4Biller.
			if(type!=/*BILL*/1)
				return GetExpectedFiles4Biller(type,openList,eBillAccountID,fileDate);
			
			int iret=0;
			try
			{
				// Both service lists return Report entries with DeliveryDate, FileType and Count,
				// so one array serves both branches.
				B2BWebServices.Report[] Reports=null;
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServices.DownloadInvoice oDownloadInvoices = new B2BWebServices.DownloadInvoice();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oDownloadInvoices.Destination = endpoint;
				oDownloadInvoices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oDownloadInvoices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;

				string strlogline = string.Format("Begin report downlaod ({0}({1},{2}))...",openList?"GetOpenList":"GetArchiveList",eBillAccountID,fileDate);	
				MyDLL.WriteResult(strlogline,Result,0);
				Console.WriteLine(strlogline);

				// Here openList picks the method directly, with no inversion as in the biller
				// calls.
				if(openList)
				{
					Reports = oDownloadInvoices.GetOpenList(eBillAccountID);
				}
				else
				{
					Reports = oDownloadInvoices.GetArchiveList(eBillAccountID);
				}

				strlogline = "Download terminated.";	
				MyDLL.WriteResult(strlogline,Result,0);
				Console.WriteLine(strlogline);

				//analyse
				if(Reports != null && Reports.Length>0)
				{
					for (int i=0;i<Reports.Length;i++)
					{						
						// A fileDate that is not exactly eight yyyyMMdd digits matches nothing, so
						// the result is 0.
						if(Reports[i].DeliveryDate.ToString("yyyyMMdd")==fileDate)
						{
							iret += Reports[i].Count;
							strlogline = string.Format("File data - type: {0}; count: {1}",Reports[i].FileType,Reports[i].Count.ToString());
							MyDLL.WriteResult(strlogline,Result,0);
							Console.WriteLine(strlogline);
						}
					}
				}
				else
				{
					// A null or empty list gives 0. The file downloaders treat 0 as no expected
					// count and skip the shortfall check.
					iret = 0;
				}
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (GetExpectedFiles())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				Environment.ExitCode = 99;
				Logline = "Report download not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				iret = -1;

			}

			Logline = string.Format("Expected files (id: {0}): {1}",fileDate,iret.ToString());	
			MyDLL.WriteResult(Logline,Result,0);
			Console.WriteLine(Logline);
			return iret;
		}
		
		/// <summary>
		/// Writes the invoice report list as XML to Filename. The name part needs a '_' and a '.':
		/// the text before the first '_' is the account ID, and the first character after the first
		/// '.' controls the DOCTYPE. For example, ACC_open.Hxml gives account ACC, the open list
		/// for type 0, and no DTD. Type 0 reads the list kind from the character after '_' ('o' or
		/// 'O' means open), 1 always uses the open list, and any other value, such as the 2 that
		/// Main passes, uses the archive list.
		/// </summary>
		private static void DownLoadReport(int downloadType)
		{
			try
			{
				/****************************************************************
				* Report Download                                               *
				****************************************************************/
				
				string FileName = Filename.Substring(Filename.LastIndexOf(@"\")+1);
				// Both markers are first occurrences, so an account ID stops at its first '_' and
				// any later dots do not affect the header flag.
				int iMarkerPosition = FileName.IndexOf("_");
				int iMarkerPosition2 = FileName.IndexOf(".");
		
				// Missing markers stop the job with exit code 99 before any service call or file
				// write.
				if((iMarkerPosition < 0) || (iMarkerPosition2 < 0)) {
					Environment.ExitCode = 99;
					Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
					Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Console.WriteLine(Result);
					return;
				}		
		
				string eBillAccountID = FileName.Substring(0,iMarkerPosition);
				bool bOpenList = false;
				switch(downloadType)
				{
					case /*INVOICEREPORT*/0:
						// If '_' is the last character, indexing the empty remainder throws, and
						// the catch block sets exit code 99.
						if((FileName.Substring(iMarkerPosition+1)[0] == 'o') || (FileName.Substring(iMarkerPosition+1)[0] == 'O')) {
							bOpenList = true;
						}
						break;
					case /*EXPECTEDCOUNT*/1:
						bOpenList = true;
						break;
				}

				// Only an upper-case 'H' suppresses the DOCTYPE block written below; any other
				// character keeps it.
				bool bAddHeader = ((FileName.Substring(iMarkerPosition2+1)[0] == 'H')?true:false);
		
				Logline = string.Format("eBillAccountID: {0}",eBillAccountID);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					Logline = "List Type: Open List";	
				} else {
					Logline = "List Type: Archive List.";	
				}
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				// The token, proxy and endpoint setup is the same as in every other service call
				// in this class.
				B2BWebServices.Report[] Reports = null;
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServices.DownloadInvoice oDownloadInvoices = new B2BWebServices.DownloadInvoice();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oDownloadInvoices.Destination = endpoint;
				oDownloadInvoices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oDownloadInvoices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;
				
				Logline = "Begin report downlaod (GetOpenList)...";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					Reports = oDownloadInvoices.GetOpenList(eBillAccountID);
				} else {
					Reports = oDownloadInvoices.GetArchiveList(eBillAccountID);
				}
				Logline = "Download terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				string strReportXMLHeader = "<!DOCTYPE ArrayOfReportRecord [\r\n\t<!ELEMENT ArrayOfReportRecord (ReportRecord)*>\r\n\t<!ELEMENT ReportRecord (DeliveryDate, FileType, Count)>\r\n\t\t<!ELEMENT DeliveryDate (#PCDATA)>\r\n\t\t<!ELEMENT FileType (#PCDATA)>\r\n\t\t<!ELEMENT Count (#PCDATA)>\r\n]>\r\n";
				string strReportXMLStartDesc = "<ArrayOfReportRecord>";
				string strReportXMLEndDesc = "</ArrayOfReportRecord>";
		
				// The old report is removed only after the service call has succeeded, so a failed
				// call leaves the previous file in place.
				if(File.Exists(Filename)){
					File.Delete(Filename);
				}
				StreamWriter w = File.CreateText(Filename);
		
				w.WriteLine("<?xml version=\"1.0\"?>");
				// The header flag is inverted here: the DTD is written when the extension does not
				// start with 'H'.
				if(!bAddHeader) {
					w.WriteLine(strReportXMLHeader);
				}
				w.WriteLine(strReportXMLStartDesc);
				// A null or empty list still produces a document with an empty root element, and
				// both branches set exit code 0.
				if(Reports != null && Reports.Length>0) {
					for (int i=0;i<Reports.Length;i++) {
						w.WriteLine("\t<ReportRecord>");
						// DeliveryDate is written as yyyyMMdd; FileType and Count are written as
						// the service returned them.
						w.WriteLine("\t\t<DeliveryDate>" + Reports[i].DeliveryDate.ToString("yyyyMMdd") + "</DeliveryDate>");
						w.WriteLine("\t\t<FileType>"+ Reports[i].FileType +"</FileType>");
						w.WriteLine("\t\t<Count>"+ Reports[i].Count.ToString() +"</Count>");
						w.WriteLine("\t</ReportRecord>");
					}
					Environment.ExitCode = 0;
					Result = Logline = "Report downlaod successful.";		
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				} else {
					Environment.ExitCode = 0;
					Result = Logline = "Report download: no data.";
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				}
				w.WriteLine(strReportXMLEndDesc);
				w.Close();		
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (DownLoadReport())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				Environment.ExitCode = 99;
				Logline = "Report download not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
			}
		}

		/// <summary>
		/// Downloads the invoice XML files and then the PDFs for one delivery date into the folder
		/// of Filename, which must look like folder\yyyyMMdd(count)account. For example,
		/// dir\yyyyMMdd(12)ACC gives folder dir\, the date text, an expected count of 12 and
		/// account ACC. downloadNewFiles chooses the open-list methods over the archive methods.
		/// The exit code is 0, 9 when neither call returns files, or 99 for a shortfall or an
		/// error.
		/// </summary>
		private static void DownLoadFiles(bool downloadNewFiles)
		{
			try
			{
				/****************************************************************
				* File Download											        *
				****************************************************************/
		
				int iMarkerPosition = Filename.LastIndexOf(@"\");
				// All three markers use LastIndexOf: the account ID is whatever follows the last
				// ')', and the date is the text between the last backslash and the last '('.
				int iMarkerPosition2 = Filename.LastIndexOf("(");
				int iMarkerPosition3 = Filename.LastIndexOf(")");
		
				if((iMarkerPosition < 0) || (iMarkerPosition2 < 0) || (iMarkerPosition3 < 0)) {
					Environment.ExitCode = 99;
					Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
					Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Console.WriteLine(Result);
					return;
				}
		 		
				// The folder keeps its trailing backslash, so server file names can be appended to
				// it directly.
				string folder = Filename.Substring(0,iMarkerPosition+1);
				string eBillAccountID = Filename.Substring(iMarkerPosition3+1);
				
				string dateString = Filename.Substring(iMarkerPosition+1,iMarkerPosition2-iMarkerPosition-1);
				// For dir\yyyyMMdd(12)ACC this yields "12", the text between the parentheses.
				string expectedCountString = Filename.Substring(iMarkerPosition2+1,iMarkerPosition3-iMarkerPosition2-1);

				Int32 iDownloadedFileCount = 0;
				// A non-numeric count throws and ends in the catch block. A negative count is
				// clamped to 0, which turns off the shortfall check.
				Int32 iExpectedFileCount = Convert.ToInt32(expectedCountString);
				if (iExpectedFileCount<0)
					iExpectedFileCount = 0;

				bool bOpenList = downloadNewFiles;
				
				//in case the expected count is not set (9999) clean count it up
				if(iExpectedFileCount == 9999)
				{
					// 9999 means the caller did not know the count, so it is taken from the
					// service's invoice report list for that date, using the same open or archive
					// choice.
					iExpectedFileCount = GetExpectedFiles(/*BILL*/1,bOpenList,eBillAccountID,dateString);
					// A failed count query has already reported exit code 99.
					if(iExpectedFileCount < 0)
						return;
				}


				Logline = string.Format("eBillAccountID: {0}",eBillAccountID);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					Logline = "List Type: Open List";	
				} else {
					Logline = "List Type: Archive List.";	
				}
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				Logline = string.Format("DeliveryDate: {0}",dateString);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				// dateString must begin with eight digits (yyyyMMdd). The DateTime is midnight of
				// that day, and it is the value passed to the service calls.
				DateTime delieveryFileDate = new DateTime(Convert.ToInt32(dateString.Substring(0,4)),Convert.ToInt32(dateString.Substring(4,2)),Convert.ToInt32(dateString.Substring(6,2)));
				B2BWebServices.DownloadFile[] oDownFiles = null;
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServices.DownloadInvoice oDownloadInvoices = new B2BWebServices.DownloadInvoice();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oDownloadInvoices.Destination = endpoint;
				oDownloadInvoices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oDownloadInvoices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;
				
				Logline = "Begin invoice downlaod...";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				// Open and archive downloads use separate service methods that take the same
				// account and date arguments.
				if(bOpenList) {
					oDownFiles = oDownloadInvoices.GetInvoices(eBillAccountID,delieveryFileDate);
				} else {
					oDownFiles = oDownloadInvoices.GetInvoicesArchive(eBillAccountID,delieveryFileDate);
				}
				Logline = "Invoice download terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);		
		
				// iInvoices becomes 9 when the XML call returns nothing. It matters only if the
				// PDF call also returns nothing.
				int iInvoices = 0;
				if(oDownFiles != null && oDownFiles.Length>0) {
					for (int i=0;i<oDownFiles.Length;i++) {
						// Before anything is deleted or written, the name supplied by the service
						// is checked to resolve inside the folder.
						string strFileDestination = GetDestinationPath(folder, oDownFiles[i].Filename);
						if(File.Exists(strFileDestination)){
							File.Delete(strFileDestination);
						}
						// Any existing file is deleted first because File.OpenWrite does not
						// truncate, so a shorter new file would otherwise keep the old tail.
						FileStream xmlFile = File.OpenWrite(strFileDestination);
						int j;
						for (j = 0; j < oDownFiles[i].Data.GetLength(0);j++) {
							xmlFile.WriteByte(oDownFiles[i].Data[j]);
						}
						xmlFile.Close();
						// XML and PDF files add to the same counter, which is compared with the
						// expected total at the end.
						iDownloadedFileCount++;
						// Each saved XML path is logged with the literal %sigfile% prefix; saved
						// PDFs get no such line.
						string strDumpLog = string.Format("%sigfile%: '{0}'",strFileDestination);
						MyDLL.WriteResult(strDumpLog,Result,0);
						Console.WriteLine(strDumpLog);
					}	
					iInvoices = 0;
				} else {
					iInvoices = 9;
				}
		
				// Cleared so that a null PDF response cannot be mistaken for the earlier XML
				// array.
				oDownFiles=null;
		
				Logline = "Begin PDF downlaod...";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					// The PDF calls use the same account, date and open or archive choice as the
					// XML calls.
					oDownFiles = oDownloadInvoices.GetPDF(eBillAccountID,delieveryFileDate);
				} else {
					oDownFiles = oDownloadInvoices.GetPDFArchive(eBillAccountID,delieveryFileDate);
				}
				Logline = "PDF download terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);		
				if(oDownFiles!=null && oDownFiles.Length>0) {
					for (int i=0;i<oDownFiles.Length;i++) {
						string strFileDestination = GetDestinationPath(folder, oDownFiles[i].Filename);
						if(File.Exists(strFileDestination)){
							File.Delete(strFileDestination);
						}
						FileStream pdfFile = File.OpenWrite(strFileDestination);
						for (int j = 0; j < oDownFiles[i].Data.GetLength(0);j++) {
							pdfFile.WriteByte(oDownFiles[i].Data[j]);
						}
						pdfFile.Close();
						iDownloadedFileCount++;
					}
					// The XML files and the PDF files are counted together against the expected
					// total. When fewer than expected arrive in total, the exit code is 99.
					if(iExpectedFileCount > 0 && iDownloadedFileCount < iExpectedFileCount){
						Environment.ExitCode = 99;
						Result = Logline = string.Format("Error: Only {0} file(s) downloaded. (expected: {1})",iDownloadedFileCount,iExpectedFileCount);
					}else{
						Environment.ExitCode = 0;
						Result = Logline = "File downlaod successful.";
					}
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				} else {
					// With no PDFs, exit code 9 applies only if the XML call was also empty;
					// otherwise the XML files alone are checked. For example, an expected count of
					// 4 with 3 XML files and no PDFs gives 99 and "Only 3 file(s)".
					if(iInvoices == 9) {
						Environment.ExitCode = 9;
						Result = Logline = "File download: no data.";
					} else if(iExpectedFileCount > 0 && iDownloadedFileCount < iExpectedFileCount) {
						Environment.ExitCode = 99;
						Result = Logline = string.Format("Error: Only {0} file(s) downloaded. (expected: {1})",iDownloadedFileCount,iExpectedFileCount);
					} else {
						Environment.ExitCode = 0;
						Result = Logline = "File downlaod successful.";
					}
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				}
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (DownlLoadFiles())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				Environment.ExitCode = 99;
				Logline = "File downlaod not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
			}
		}

		/// <summary>
		/// Uses the same file-name conventions and report layout as DownLoadReport, but lists
		/// biller invoices from the biller service.
		/// </summary>
		private static void DownloadBillerInvoiceReport(int downloadType)
		{
			try
			{
				/****************************************************************
				* Biller Invoice Report Download                                *
				****************************************************************/
				
				string FileName = Filename.Substring(Filename.LastIndexOf(@"\")+1);
				int iMarkerPosition = FileName.IndexOf("_");
				int iMarkerPosition2 = FileName.IndexOf(".");
		
				if((iMarkerPosition < 0) || (iMarkerPosition2 < 0)) {
					Environment.ExitCode = 99;
					Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
					Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Console.WriteLine(Result);
					return;
				}		
		
				string eBillAccountID = FileName.Substring(0,iMarkerPosition);
				// Type 0 reads the list kind from the name, 1 forces the open list, and the 2 from
				// Main falls through and keeps the archive list.
				bool bOpenList = false;
				switch(downloadType)
				{
					case /*INVOICEREPORT*/0:
						if((FileName.Substring(iMarkerPosition+1)[0] == 'o') || (FileName.Substring(iMarkerPosition+1)[0] == 'O')) {
							bOpenList = true;
						}
						break;
					case /*EXPECTEDCOUNT*/1:
						bOpenList = true;
						break;
				}

				bool bAddHeader = ((FileName.Substring(iMarkerPosition2+1)[0] == 'H')?true:false);
		
				Logline = string.Format("eBillAccountID: {0}",eBillAccountID);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					Logline = "List Type: Open List";	
				} else {
					Logline = "List Type: Archive List.";	
				}
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				B2BWebServicesBiller.Report[] Reports = null;
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServicesBiller.BillerDownloadServices oBillerDownloadServices = new B2BWebServicesBiller.BillerDownloadServices();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oBillerDownloadServices.Destination = endpoint;
				oBillerDownloadServices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oBillerDownloadServices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;
				
				Logline = "Begin report downlaod (GetInvoiceList)...";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				// The second argument is the inverse of bOpenList, so an open-list query sends
				// false.
				Reports = oBillerDownloadServices.GetInvoiceList(eBillAccountID,!bOpenList);
				Logline = "Download terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				string strReportXMLHeader = "<!DOCTYPE ArrayOfReportRecord [\r\n\t<!ELEMENT ArrayOfReportRecord (ReportRecord)*>\r\n\t<!ELEMENT ReportRecord (DeliveryDate, FileType, Count)>\r\n\t\t<!ELEMENT DeliveryDate (#PCDATA)>\r\n\t\t<!ELEMENT FileType (#PCDATA)>\r\n\t\t<!ELEMENT Count (#PCDATA)>\r\n]>\r\n";
				string strReportXMLStartDesc = "<ArrayOfReportRecord>";
				string strReportXMLEndDesc = "</ArrayOfReportRecord>";
		
				if(File.Exists(Filename)){
					File.Delete(Filename);
				}
				StreamWriter w = File.CreateText(Filename);
		
				w.WriteLine("<?xml version=\"1.0\"?>");
				if(!bAddHeader) {
					w.WriteLine(strReportXMLHeader);
				}
				w.WriteLine(strReportXMLStartDesc);
				// An empty or null list still writes the root element and sets exit code 0.
				if(Reports != null && Reports.Length>0) {
					for (int i=0;i<Reports.Length;i++) {
						w.WriteLine("\t<ReportRecord>");
						w.WriteLine("\t\t<DeliveryDate>" + Reports[i].DeliveryDate.ToString("yyyyMMdd") + "</DeliveryDate>");
						w.WriteLine("\t\t<FileType>"+ Reports[i].FileType +"</FileType>");
						w.WriteLine("\t\t<Count>"+ Reports[i].Count.ToString() +"</Count>");
						w.WriteLine("\t</ReportRecord>");
					}
					Environment.ExitCode = 0;
					Result = Logline = "Report downlaod successful.";		
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				} else {
					Environment.ExitCode = 0;
					Result = Logline = "Report download: no data.";
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				}
				w.WriteLine(strReportXMLEndDesc);
				w.Close();		
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (DownloadBillerInvoiceReport())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				Environment.ExitCode = 99;
				Logline = "Report download not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
			}
		}

		/// <summary>
		/// Shared downloader for biller invoices (1), process protocols (2) and registration
		/// entries (3), using the same folder\yyyyMMdd(count)account naming as DownLoadFiles. It
		/// makes one download request per run, so exit code 9 follows whenever that request returns
		/// no files, even if a count was expected.
		/// </summary>
		private static void DownloadBillerInvoiceFiles(bool downloadNewFiles, int DownloadType)
		{
			try
			{
				/****************************************************************
				* Biller Invoice File Download    *
				****************************************************************/
		
				int iMarkerPosition = Filename.LastIndexOf(@"\");
				int iMarkerPosition2 = Filename.LastIndexOf("(");
				int iMarkerPosition3 = Filename.LastIndexOf(")");
		
				if((iMarkerPosition < 0) || (iMarkerPosition2 < 0) || (iMarkerPosition3 < 0)) {
					Environment.ExitCode = 99;
					Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
					Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Console.WriteLine(Result);
					return;
				}
		 		
				// Same parsing as DownLoadFiles: folder up to the last backslash, date up to '(',
				// count inside the parentheses, account after ')'.
				string folder = Filename.Substring(0,iMarkerPosition+1);
				string eBillAccountID = Filename.Substring(iMarkerPosition3+1);
				
				string dateString = Filename.Substring(iMarkerPosition+1,iMarkerPosition2-iMarkerPosition-1);
				string expectedCountString = Filename.Substring(iMarkerPosition2+1,iMarkerPosition3-iMarkerPosition2-1);

				Int32 iDownloadedFileCount = 0;
				Int32 iExpectedFileCount = Convert.ToInt32(expectedCountString);
				if (iExpectedFileCount<0)
					iExpectedFileCount = 0;

				bool bOpenList = downloadNewFiles;
				
				//in case the expected count is not set (9999) clean count it up
				if(iExpectedFileCount == 9999)
				{
					// DownloadType+1 maps each download type to a count type in
					// GetExpectedFiles4Biller: 1 becomes 2 (invoice list), 2 becomes 3 (protocol
					// list) and 3 becomes 4 (registration list).
					iExpectedFileCount = GetExpectedFiles((DownloadType+1),bOpenList,eBillAccountID,dateString);
					// A failed count query has already reported exit code 99.
					if(iExpectedFileCount < 0)
						return;
				}


				Logline = string.Format("eBillAccountID: {0}",eBillAccountID);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					Logline = "Download Type: Open List";	
				} else {
					Logline = "Download Type: Archive List.";	
				}
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				Logline = string.Format("DeliveryDate: {0}",dateString);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				// A midnight DateTime built from the yyyyMMdd text. GetInvoicesUsingFilelist
				// compares it for exact equality, and the other calls receive it as the date
				// argument.
				DateTime delieveryFileDate = new DateTime(Convert.ToInt32(dateString.Substring(0,4)),Convert.ToInt32(dateString.Substring(4,2)),Convert.ToInt32(dateString.Substring(6,2)));
				B2BWebServicesBiller.DownloadFile[] oDownFiles = null;
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServicesBiller.BillerDownloadServices oBillerDownloadServices = new B2BWebServicesBiller.BillerDownloadServices();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oBillerDownloadServices.Destination = endpoint;
				oBillerDownloadServices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oBillerDownloadServices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;

				switch(DownloadType)
				{
					case 1:
						Logline = "Begin invoice downlaod 4 biller...";	
						break;
					case 2:
						Logline = "Begin protocol downlaod 4 biller...";	
						break;
					case 3:
						Logline = "Begin reg.entries downlaod 4 biller...";	
						break;
					case 4:
						Logline = "unknown download type";
						break;

				}
				
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);


				// Invoices are fetched one at a time through their IDs. Protocols and
				// registrations arrive in a single call that takes the date and the inverted
				// open-list flag. For any other type oDownFiles stays null, and the no-data branch
				// sets 9.
				switch(DownloadType)
				{
					case 1:
						oDownFiles = GetInvoicesUsingFilelist(ref oBillerDownloadServices, eBillAccountID, delieveryFileDate, bOpenList);
						break;
					case 2:
						oDownFiles = oBillerDownloadServices.GetProcessProtocol(eBillAccountID, delieveryFileDate,!bOpenList);
						break;
					case 3:
						oDownFiles = oBillerDownloadServices.GetRegistration(eBillAccountID, delieveryFileDate,!bOpenList);
						break;
				}

			

				Logline = "Download terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);		

				if(oDownFiles != null && oDownFiles.Length>0) {
					for (int i=0;i<oDownFiles.Length;i++) {
						// As in DownLoadFiles, the name from the server must resolve inside the
						// folder, and an existing file is deleted because OpenWrite does not
						// truncate.
						string strFileDestination = GetDestinationPath(folder, oDownFiles[i].Filename);
						if(File.Exists(strFileDestination)){
							File.Delete(strFileDestination);
						}
						FileStream xmlFile = File.OpenWrite(strFileDestination);
						int j;
						for (j = 0; j < oDownFiles[i].Data.GetLength(0);j++) {
							xmlFile.WriteByte(oDownFiles[i].Data[j]);
						}
						xmlFile.Close();
						iDownloadedFileCount++;
						// Only invoice files get the %sigfile% log line.
						if (DownloadType==1)
						{
							string strDumpLog = string.Format("%sigfile%: '{0}'",strFileDestination);
							MyDLL.WriteResult(strDumpLog,Result,0);
							Console.WriteLine(strDumpLog);
						}
					}	
					// An expected count of 0 skips this check, so any non-empty download counts as
					// success.
					if(iExpectedFileCount > 0 && iDownloadedFileCount < iExpectedFileCount){
						Environment.ExitCode = 99;
						Result = Logline = string.Format("Error: Only {0} file(s) downloaded. (expected: {1})",iDownloadedFileCount,iExpectedFileCount);
					}else{
						Environment.ExitCode = 0;
						Result = Logline = "File downlaod successful.";
					}
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				} else {
					// Reached when the request returned nothing, whether or not files were
					// expected.
					Environment.ExitCode = 9;
					Result = Logline = "File download: no data.";
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				}
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (DownloadBillerInvoiceFiles())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				Environment.ExitCode = 99;
				Logline = "File downlaod not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
			}
		}

		/// <summary>
		/// Returns folder + fileName after checking that the fully resolved path lies strictly
		/// under folder. With folder dir\, the name ..\x resolves to the parent and throws. An
		/// empty name resolves to the folder itself and fails the length test. Because folder ends
		/// in a backslash, a sibling such as dirX\ fails the case-insensitive prefix test.
		/// </summary>
		private static string GetDestinationPath(string folder, string fileName)
		{
			string baseFull = Path.GetFullPath(folder);
			string destinationFull = Path.GetFullPath(folder + fileName);
			if(!destinationFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) || destinationFull.Length <= baseFull.Length)
				throw new Exception(string.Format("Invalid file name '{0}'", fileName));
			return folder + fileName;
		}

		/// <summary>
		/// Makes two passes over the ID list. The first counts entries whose DeliveryDate equals
		/// SearchedDate exactly, time of day included, to size the array. The second fetches each
		/// match with GetInvoiceByID in list order. No match returns an empty array, which the
		/// caller treats as no data. The proxy is passed by ref but never reassigned.
		/// </summary>
		private static B2BWebServicesBiller.DownloadFile[] GetInvoicesUsingFilelist(ref B2BWebServicesBiller.BillerDownloadServices downloadProxy, string eBillAccountID, DateTime SearchedDate, bool bOpenList)
		{
			// The second argument is the inverse of bOpenList, matching the other biller list
			// calls.
			B2BWebServicesBiller.InvoiceReportWithID[] oInvoicesWithIDs = downloadProxy.GetInvoiceListWithIDs(eBillAccountID, !bOpenList);
			int iMatches = 0;
			foreach(B2BWebServicesBiller.InvoiceReportWithID oInvoicesWithID in oInvoicesWithIDs)
			{
				if(oInvoicesWithID.DeliveryDate==SearchedDate)
					iMatches++;
			}
			if(iMatches==0)
				return new B2BWebServicesBiller.DownloadFile[0];
			B2BWebServicesBiller.DownloadFile[] oAllInvoices = new B2BWebServicesBiller.DownloadFile[iMatches];
			int iInvCol = 0;
			foreach(B2BWebServicesBiller.InvoiceReportWithID oInvoicesWithID in oInvoicesWithIDs)
			{
				if(oInvoicesWithID.DeliveryDate==SearchedDate)
				{
					// Entries are fetched in the same order and by the same test as the count, so
					// iInvCol ends equal to iMatches.
					oAllInvoices[iInvCol] = downloadProxy.GetInvoiceByID(eBillAccountID,oInvoicesWithID.TransactionID);
					iInvCol++;
				}
			}
			return oAllInvoices;
		}

		/// <summary>
		/// Works like DownloadBillerInvoiceReport, but over process protocol entries: CreateDate
		/// fills DeliveryDate, and Count is always written as 1.
		/// </summary>
		private static void DownloadBillerProcessProtocolReport(int downloadType)
		{
			try
			{
				/****************************************************************
				* Biller Process Protocol Report Download                       *
				****************************************************************/
				
				string FileName = Filename.Substring(Filename.LastIndexOf(@"\")+1);
				int iMarkerPosition = FileName.IndexOf("_");
				int iMarkerPosition2 = FileName.IndexOf(".");
		
				if((iMarkerPosition < 0) || (iMarkerPosition2 < 0)) {
					Environment.ExitCode = 99;
					Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
					Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Console.WriteLine(Result);
					return;
				}		
		
				string eBillAccountID = FileName.Substring(0,iMarkerPosition);
				bool bOpenList = false;
				switch(downloadType)
				{
					case /*INVOICEREPORT*/0:
						if((FileName.Substring(iMarkerPosition+1)[0] == 'o') || (FileName.Substring(iMarkerPosition+1)[0] == 'O')) {
							bOpenList = true;
						}
						break;
					case /*EXPECTEDCOUNT*/1:
						bOpenList = true;
						break;
				}

				bool bAddHeader = ((FileName.Substring(iMarkerPosition2+1)[0] == 'H')?true:false);
		
				Logline = string.Format("eBillAccountID: {0}",eBillAccountID);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					Logline = "List Type: Open List";	
				} else {
					Logline = "List Type: Archive List.";	
				}
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				B2BWebServicesBiller.ProtocolReport[] Reports = null;
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServicesBiller.BillerDownloadServices oBillerDownloadServices = new B2BWebServicesBiller.BillerDownloadServices();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oBillerDownloadServices.Destination = endpoint;
				oBillerDownloadServices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oBillerDownloadServices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;
				
				Logline = "Begin report downlaod (GetProcessProtocolList)...";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				// The second argument is the inverse of bOpenList, so an open-list query sends
				// false.
				Reports = oBillerDownloadServices.GetProcessProtocolList(eBillAccountID,!bOpenList);
				Logline = "Download terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				string strReportXMLHeader = "<!DOCTYPE ArrayOfReportRecord [\r\n\t<!ELEMENT ArrayOfReportRecord (ReportRecord)*>\r\n\t<!ELEMENT ReportRecord (DeliveryDate, FileType, Count)>\r\n\t\t<!ELEMENT DeliveryDate (#PCDATA)>\r\n\t\t<!ELEMENT FileType (#PCDATA)>\r\n\t\t<!ELEMENT Count (#PCDATA)>\r\n]>\r\n";
				string strReportXMLStartDesc = "<ArrayOfReportRecord>";
				string strReportXMLEndDesc = "</ArrayOfReportRecord>";
		
				if(File.Exists(Filename)){
					File.Delete(Filename);
				}
				StreamWriter w = File.CreateText(Filename);
		
				w.WriteLine("<?xml version=\"1.0\"?>");
				if(!bAddHeader) {
					w.WriteLine(strReportXMLHeader);
				}
				w.WriteLine(strReportXMLStartDesc);
				if(Reports != null && Reports.Length>0) {
					for (int i=0;i<Reports.Length;i++) {
						w.WriteLine("\t<ReportRecord>");
						// Protocol entries have no delivery date, so their creation date goes into
						// the DeliveryDate element to keep the shared record layout.
						w.WriteLine("\t\t<DeliveryDate>" + Reports[i].CreateDate.ToString("yyyyMMdd") + "</DeliveryDate>");
						w.WriteLine("\t\t<FileType>" + Reports[i].FileType +"</FileType>");
						w.WriteLine("\t\t<Count>1</Count>");
						w.WriteLine("\t</ReportRecord>");
					}
					Environment.ExitCode = 0;
					Result = Logline = "Report downlaod successful.";		
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				} else {
					Environment.ExitCode = 0;
					Result = Logline = "Report download: no data.";
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				}
				w.WriteLine(strReportXMLEndDesc);
				w.Close();		
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (DownloadBillerProcessProtocolReport())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				Environment.ExitCode = 99;
				Logline = "Report download not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
			}
		}

		/// <summary>
		/// Delegates to the shared downloader with type 2, so the protocol count lookup and the
		/// exit-code rules are those of DownloadBillerInvoiceFiles.
		/// </summary>
		private static void DownloadBillerProcessProtocolFiles(bool downloadNewFiles)
		{
			GalneVia.DownloadBillerInvoiceFiles(downloadNewFiles,2);
		}

		/// <summary>
		/// Same as the protocol report, except that it reads GetRegistrationList; each entry's
		/// CreateDate and a count of 1 fill the record.
		/// </summary>
		private static void DownloadBillerRegistrationReport(int downloadType)
		{
			try
			{
				/****************************************************************
				* Biller Rgistration Report Download                             *
				****************************************************************/
				
				string FileName = Filename.Substring(Filename.LastIndexOf(@"\")+1);
				int iMarkerPosition = FileName.IndexOf("_");
				int iMarkerPosition2 = FileName.IndexOf(".");
		
				if((iMarkerPosition < 0) || (iMarkerPosition2 < 0)) {
					Environment.ExitCode = 99;
					Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
					Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Console.WriteLine(Result);
					return;
				}		
		
				string eBillAccountID = FileName.Substring(0,iMarkerPosition);
				bool bOpenList = false;
				switch(downloadType)
				{
					case /*INVOICEREPORT*/0:
						if((FileName.Substring(iMarkerPosition+1)[0] == 'o') || (FileName.Substring(iMarkerPosition+1)[0] == 'O')) {
							bOpenList = true;
						}
						break;
					case /*EXPECTEDCOUNT*/1:
						bOpenList = true;
						break;
				}

				bool bAddHeader = ((FileName.Substring(iMarkerPosition2+1)[0] == 'H')?true:false);
		
				Logline = string.Format("eBillAccountID: {0}",eBillAccountID);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				if(bOpenList) {
					Logline = "List Type: Open List";	
				} else {
					Logline = "List Type: Archive List.";	
				}
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				B2BWebServicesBiller.ProtocolReport[] Reports = null;
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServicesBiller.BillerDownloadServices oBillerDownloadServices = new B2BWebServicesBiller.BillerDownloadServices();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oBillerDownloadServices.Destination = endpoint;
				oBillerDownloadServices.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oBillerDownloadServices.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;
				
				Logline = "Begin report downlaod (GetRegistrationList)...";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				// Same inverted open-list argument as the other biller list calls.
				Reports = oBillerDownloadServices.GetRegistrationList(eBillAccountID,!bOpenList);
				Logline = "Download terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				string strReportXMLHeader = "<!DOCTYPE ArrayOfReportRecord [\r\n\t<!ELEMENT ArrayOfReportRecord (ReportRecord)*>\r\n\t<!ELEMENT ReportRecord (DeliveryDate, FileType, Count)>\r\n\t\t<!ELEMENT DeliveryDate (#PCDATA)>\r\n\t\t<!ELEMENT FileType (#PCDATA)>\r\n\t\t<!ELEMENT Count (#PCDATA)>\r\n]>\r\n";
				string strReportXMLStartDesc = "<ArrayOfReportRecord>";
				string strReportXMLEndDesc = "</ArrayOfReportRecord>";
		
				if(File.Exists(Filename)){
					File.Delete(Filename);
				}
				StreamWriter w = File.CreateText(Filename);
		
				w.WriteLine("<?xml version=\"1.0\"?>");
				if(!bAddHeader) {
					w.WriteLine(strReportXMLHeader);
				}
				w.WriteLine(strReportXMLStartDesc);
				if(Reports != null && Reports.Length>0) {
					for (int i=0;i<Reports.Length;i++) {
						w.WriteLine("\t<ReportRecord>");
						w.WriteLine("\t\t<DeliveryDate>" + Reports[i].CreateDate.ToString("yyyyMMdd") + "</DeliveryDate>");
						w.WriteLine("\t\t<FileType>" + Reports[i].FileType +"</FileType>");
						w.WriteLine("\t\t<Count>1</Count>");
						w.WriteLine("\t</ReportRecord>");
					}
					Environment.ExitCode = 0;
					Result = Logline = "Report downlaod successful.";		
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				} else {
					Environment.ExitCode = 0;
					Result = Logline = "Report download: no data.";
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				}
				w.WriteLine(strReportXMLEndDesc);
				w.Close();		
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				if (File.Exists(GalneVia.LogFile))
				{
					w = File.AppendText(GalneVia.LogFile);
				}
				else
				{
					w = File.CreateText(GalneVia.LogFile);
				}
				w.WriteLine("");
				w.WriteLine("GalneVia (DownloadBillerRegistrationReport())");
				w.WriteLine("------------");
				w.WriteLine("Exception.Message: '{0}'", e.Message);
				w.WriteLine("Exception.GetType: '{0}'", e.GetType());
				w.WriteLine("Exception.Source: '{0}'", e.Source);
				w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				w.WriteLine("---");
				w.WriteLine("Exception: '{0}'", e.ToString());
				w.WriteLine("------------");
				w.WriteLine("");
				w.Close();

				Environment.ExitCode = 99;
				Logline = "Report download not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
			}
		}

		/// <summary>
		/// Delegates to the shared downloader with type 3, which counts against the registration
		/// list when the expected count is 9999.
		/// </summary>
		private static void DownloadBillerRegistrationFiles(bool downloadNewFiles)
		{
			GalneVia.DownloadBillerInvoiceFiles(downloadNewFiles,3);
		}


		/// <summary>
		/// Entry point. Loads parameters from the native library, rejects job '*', handles download
		/// jobs by Job[0] and Job[1], and for any other first character falls through to the
		/// upload. The upload sends either the single file in Filename or, after a leading '=',
		/// every file not yet transferred in an XML list, and then writes the results back to that
		/// list. args is never read.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Console.WriteLine("DalveTia Web Services Client (C) MELBETRA AG");
			Console.WriteLine("---");
			
			//Variables to organize the file stuff
			GalneVia.LogFile = GalneVia.LogFile.PadRight(250,' ');
			// Every field starts as the sentinel padded with spaces to 250 characters, so each
			// ANSI buffer allocated below holds 250 characters plus a terminator.
			GalneVia.UploadServiceVia = GalneVia.LogFile;
			GalneVia.UploadServiceDestination = GalneVia.LogFile;
			GalneVia.Password = GalneVia.LogFile;
			GalneVia.Username = GalneVia.LogFile;
			GalneVia.Filename = GalneVia.LogFile;
			GalneVia.Job = GalneVia.LogFile;
			
			try
			{
				//************************************************
				//*** beam some externs in from external.dll   ***
				//************************************************

				IntPtr pJob = System.IntPtr.Zero;
				// Unmanaged ANSI copies of the fields go to the native call, and the values are
				// read back from the same buffers after it returns.
				IntPtr pFilename = System.IntPtr.Zero;
				IntPtr pUsername = System.IntPtr.Zero;
				IntPtr pPassword = System.IntPtr.Zero;
				IntPtr pUploadServiceDestination = System.IntPtr.Zero;
				IntPtr pUploadServiceVia = System.IntPtr.Zero;
				IntPtr pLogFile = System.IntPtr.Zero;

				pJob = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GalneVia.Job);
				pFilename = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GalneVia.Filename);
				pUsername = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GalneVia.Username);
				pPassword = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GalneVia.Password);
				pUploadServiceDestination = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GalneVia.UploadServiceDestination);
				pUploadServiceVia = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GalneVia.UploadServiceVia);
				pLogFile = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GalneVia.LogFile);
				
				Console.WriteLine("Reading communication parameters...");
				//Beam plugin globals into 
				MyDLL.GetLegacyDllGlobalsYBill(pJob,pFilename,pUsername,pPassword,pUploadServiceDestination,pUploadServiceVia,pLogFile);	

				// PtrToStringAnsi reads up to the first null character, so a shorter value written
				// into the buffer replaces the padded sentinel, while an untouched buffer comes
				// back as the padded text.
				GalneVia.Job = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pJob);
				GalneVia.Filename = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pFilename);
				GalneVia.Username = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pUsername);
				GalneVia.Password = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pPassword);
				GalneVia.UploadServiceDestination = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pUploadServiceDestination);
				GalneVia.UploadServiceVia = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pUploadServiceVia);
				GalneVia.LogFile = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pLogFile);
				
				GalneVia.Logline = "Beam Jobparameters";
				MyDLL.WriteResult(GalneVia.Logline,GalneVia.Result,0);	
				
				// A job of "*" stops with exit code 99 before any service is contacted.
				if (GalneVia.Job == "*") {
					Environment.ExitCode = 99;
					Logline = "Error: Parent process must be SWOX. Cannot run GalneVia.";
					Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Console.WriteLine(Result);
					return;
				}
				
				Logline = string.Format("Job: {0}",GalneVia.Job);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				Logline = string.Format("File: {0}",GalneVia.Filename);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				// Only the user name and endpoints are echoed; the password is not logged.
				Logline = string.Format("Username: {0}",Username);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				Logline = string.Format("Destination: {0}",UploadServiceDestination);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				Logline = string.Format("Via: {0}",UploadServiceVia);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				Logline = string.Format("Log: {0}",LogFile);	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
				
				/****************************************************************
				* Job switch		                                            *
				****************************************************************/

				bool bManualXMLStorePositionSet = false;
				
				// Cases '1', '2' and '4' to '6' read Job[1], so those jobs need at least two
				// characters. Download jobs return from Main inside the switch; '3' and any
				// unlisted character continue to the upload code.
				switch(Job[0]) 
				{
					case /*DOWNLOADREPORT*/'1':
						// "1a" writes one report whose list kind comes from the file name. Any
						// other second character writes two reports: the open list to Filename,
						// then the archive list (type 2 matches no case) to Filename with ".2"
						// appended.
						if(Job[1] == /*DOWNLOADREPORTARCHIVE*/'a')
						{
							// Report Archive Download
							DownLoadReport(/*INVOICEREPORT*/0);
						}
						else
						{
							DownLoadReport(/*EXPECTEDCOUNT*/1);
							// Appending ".2" leaves the first '.' where it was, so the header flag
							// for the second report still comes from the original extension.
							Filename += ".2";
							DownLoadReport(/*DATAFILECOUNT*/2);
						}
						return;
					case /*DOWNLOADFILES*/'2':
						// "2a" downloads from the open list; any other second character downloads
						// from the archive.
						if(Job[1] == /*DOWNLOADFORMDEFINED*/'a')
						{
							DownLoadFiles(true);
						}
						else
						{
							DownLoadFiles(false);
						}
						return;
					case /*UPLOADFILES*/'3':
						// A leading '=' selects list mode, in which the rest of Filename names an
						// XML document of files to send. A bare '=' stays in single-file mode.
						if(Filename.Length>1 && Filename[0] == '=') 
						{
							Filename = Filename.Substring(1);
							bManualXMLStorePositionSet=true;
						}
						break;
					case /*DOWNLOADBILLERINVOICEREPORT*/'4':
						// 'a' writes one report, 'b' and 'c' download open or archive invoice
						// files, and any other character writes the open and archive reports as in
						// job '1'.
						switch(Job[1])
						{
							case /*DOWNLOADREPORTARCHIVE*/'a':
								DownloadBillerInvoiceReport(/*INVOICEREPORT*/0);	
								break;						
								//here we dont need any expected count, cause no other part of swox or formdefiner
								//will call this reportdownload... always with the sam command
							case /*DOWNLOADNEWFILES*/'b':
								DownloadBillerInvoiceFiles(true,/*BILL*/1);
								break;
							case /*DOWNLOADARCHIVEFILES*/'c':
								DownloadBillerInvoiceFiles(false,/*BILL*/1);
								break;
							default:
								// The default case writes the open list to Filename and the
								// archive list to Filename.2.
								DownloadBillerInvoiceReport(/*EXPECTEDCOUNT*/1);									
								Filename += ".2";
								DownloadBillerInvoiceReport(/*DATAFILECOUNT*/2);									
								break;
						}
						return;
					case /*DOWNLOADBILLERPROTOCOLREPORT*/'5':
						switch(Job[1])
						{
							case /*DOWNLOADREPORTARCHIVE*/'a':
								DownloadBillerProcessProtocolReport(/*INVOICEREPORT*/0);	
								break;						
								//here we dont need any expected count, cause no other part of swox or formdefiner
								//will call this reportdownload... always with the sam command
							case /*DOWNLOADNEWFILES*/'b':
								DownloadBillerProcessProtocolFiles(true);
								break;
							case /*DOWNLOADARCHIVEFILES*/'c':
								DownloadBillerProcessProtocolFiles(false);
								break;
							default:
								DownloadBillerProcessProtocolReport(/*EXPECTEDCOUNT*/1);									
								Filename += ".2";
								DownloadBillerProcessProtocolReport(/*DATAFILECOUNT*/2);									
								break;
						}
						return;
					case /*DOWNLOADBILLERREGISTRATIONREPORT*/'6':
						switch(Job[1])
						{
							case /*DOWNLOADREPORTARCHIVE*/'a':
								DownloadBillerRegistrationReport(/*INVOICEREPORT*/0);	
								break;						
								//here we dont need any expected count, cause no other part of swox or formdefiner
								//will call this reportdownload... always with the sam command
							case /*DOWNLOADNEWFILES*/'b':
								DownloadBillerRegistrationFiles(true);
								break;
							case /*DOWNLOADARCHIVEFILES*/'c':
								DownloadBillerRegistrationFiles(false);
								break;
							default:
								DownloadBillerRegistrationReport(/*EXPECTEDCOUNT*/1);									
								Filename += ".2";
								DownloadBillerRegistrationReport(/*DATAFILECOUNT*/2);									
								break;
						}
						return;
				}

				try
				{
					// The upload source must exist. FileInfo errors, for example on a malformed
					// path, are rethrown with the name attached and reach the outer catch.
					FileInfo oFileInfo = new FileInfo(Filename);
					if(!oFileInfo.Exists)
					{
						Environment.ExitCode = 99;
						Logline = "Error: Cannot find file! Stop Programm.";
						Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
						MyDLL.WriteResult(Logline,Result,0);
						Console.WriteLine(Logline);
						Console.WriteLine(Result);
						return;
					}
				}
				catch(Exception e)
				{
					throw new Exception(string.Format("Cannot get FileInfo of '{0}'",Filename),e);
				}

				XmlDocument oDocument = null;
				B2BWebServices.Invoice[] Invoices = null;
				// Single-file mode sets this from the file name; in list mode it ends up with the
				// biller ID of the last file processed.
				string eBillerID = string.Empty;
				if(bManualXMLStorePositionSet)
				{
					/****************************************************************
					* get data from a <billingDocumentList>xml file	            *
					****************************************************************/
					//read xml file
					XmlNodeList RecordList = null;
					try
					{
						oDocument = new XmlDocument();
						// With XmlResolver set to null, the loader does not fetch external
						// entities or DTDs that the list document refers to.
						oDocument.XmlResolver = null;
						oDocument.Load(Filename);
					}
					catch(Exception xmlerr)
					{
						Environment.ExitCode = 99;
						Logline = "Error: Cannot load file to xml! Stop Programm.";
						Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
						MyDLL.WriteResult(Logline,Result,0);
						Console.WriteLine(Logline + "\r\n" + xmlerr.ToString());
						Console.WriteLine(Result);
						return;
					}
					
					//capture file nodes
					RecordList = oDocument.SelectNodes("billingDocumentList/files/file");
			
					//count not transferred file nodes
					int iNotTransferred=0;
			
					// The first pass counts nodes not yet marked transferred to size the Invoices
					// array. CreateNodeIfNotExist returns null for a node it has just created, so
					// a missing transferred element is added as "false" and counted. Any value
					// other than exactly "true" is counted.
					foreach (XmlNode eachFileNode in RecordList) 
					{
						//assert transferred attribute
						string strTransferred = CreateNodeIfNotExist(oDocument,eachFileNode,"transferred","false");
						
						//get transferred attribute value and decide
						if(string.IsNullOrEmpty(strTransferred) || strTransferred != "true")
							iNotTransferred++;
					}
			
			
					//create Invoice array
					Invoices = new B2BWebServices.Invoice[iNotTransferred];
			
					//prepare for normal loop
					int RecordCounter = 0;
			
					// The second pass adds empty errorcode and errortext elements where missing,
					// skips transferred nodes and fills Invoices in document order. RecordCounter
					// advances only for nodes that have a path child.
					foreach (XmlNode eachFileNode in RecordList) 
					{
						//add error nodes if not exist
						CreateNodeIfNotExist(oDocument,eachFileNode,"errorcode","");
						CreateNodeIfNotExist(oDocument,eachFileNode,"errortext","");

						//assert transferred attribute
						string strTransferred = CreateNodeIfNotExist(oDocument,eachFileNode,"transferred","false");
						
						//get transferred attribute value and decide
						if(!(string.IsNullOrEmpty(strTransferred)) && strTransferred == "true")
						{
							// Already transferred files are neither read nor sent again.
							continue;
						}
	
						//file trasnfer loop
						XmlNode FileNode = eachFileNode.SelectSingleNode("path");
						if(FileNode != null) 
						{
							// A single missing listed file stops the whole run with exit code 99
							// before anything is uploaded or saved.
							if( ! File.Exists(FileNode.InnerText))
							{
								Environment.ExitCode = 99;
								Logline = string.Format("Error: Cannot find file '{0}'! Stop Programm.",FileNode.InnerText);
								Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
								MyDLL.WriteResult(Logline,Result,0);
								Console.WriteLine(Logline);
								Console.WriteLine(Result);
								return;
							}
							
							Console.WriteLine(">File to send: {0}",FileNode.InnerText);	
							Invoices[RecordCounter] = new B2BWebServices.Invoice();
							FileInfo oFileInfo = null;
							try
							{
								oFileInfo = new FileInfo(FileNode.InnerText);
							}
							catch(Exception e)
							{
								throw new Exception(string.Format("Cannot get FileInfo of '{0}'",FileNode.InnerText),e);
							}

							string shortFileName = oFileInfo.Name;
					
					
							// Extract filetype from extension
							int iMarkerPosition3 = shortFileName.LastIndexOf(".");
							// The type comes from the first character after the last '.': 'p' or
							// 'P' means PDF, and anything else means XML.
							if (iMarkerPosition3 >= 0) {
								if ((shortFileName[iMarkerPosition3+1] == 'P') || (shortFileName[iMarkerPosition3+1] == 'p')) {
									Invoices[RecordCounter].FileType = "PDF";
								} else {
									Invoices[RecordCounter].FileType = "XML";
								}
							} else {
								Invoices[RecordCounter].FileType = "XML";
							}
					
							// Get Transaction_ID from Filename
							int iMarkerPosition2 = shortFileName.IndexOf("_");
							// The name must have the form BILLER_TXID.ext. For example, B1_T77.pdf
							// gives biller B1, transaction T77 and type PDF.
							if((iMarkerPosition2 < 0) || (iMarkerPosition3 < 0)) {
								Environment.ExitCode = 99;
								Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
								Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
								MyDLL.WriteResult(Logline,Result,0);
								Console.WriteLine(Logline);
								Console.WriteLine(Result);
								return;
							}		
							eBillerID = shortFileName.Substring(0,iMarkerPosition2);
							Invoices[RecordCounter].TransactionID = shortFileName.Substring(iMarkerPosition2+1,iMarkerPosition3-iMarkerPosition2-1);
					
							Logline = string.Format("BillerID: {0}",eBillerID);	
							MyDLL.WriteResult(Logline,Result,0);
							Console.WriteLine(Logline);
							Logline = string.Format("TransactionID/DeliveryID: {0}",Invoices[RecordCounter].TransactionID);	
							MyDLL.WriteResult(Logline,Result,0);
							Console.WriteLine(Logline);
							// The file's length sizes Data, and a single Read then fills it.
							FileStream xmlFile = new FileStream(oFileInfo.FullName,FileMode.Open);
							Invoices[RecordCounter].Data = new byte[(int)xmlFile.Length];
							xmlFile.Read(Invoices[RecordCounter].Data,0,(int)xmlFile.Length);
							xmlFile.Close();

							// TransactionID and FileType are stored on the node so the pass after
							// the upload can match it against the entries the service did not
							// process.
							XmlNode transactionIdNode = eachFileNode.SelectSingleNode("TransactionID");
							if (transactionIdNode == null)
							{
								XmlNode tmpNode = oDocument.CreateElement("TransactionID");
								tmpNode.InnerText = Invoices[RecordCounter].TransactionID;
								eachFileNode.AppendChild(tmpNode);
							}
							else
							{
								transactionIdNode.InnerText = Invoices[RecordCounter].TransactionID;
							}

							XmlNode fileTypeNode = eachFileNode.SelectSingleNode("FileType");
							if (fileTypeNode == null)
							{
								XmlNode tmpNode = oDocument.CreateElement("FileType");
								tmpNode.InnerText = Invoices[RecordCounter].FileType;
								eachFileNode.AppendChild(tmpNode);
							}
							else
							{
								fileTypeNode.InnerText = Invoices[RecordCounter].FileType;
							}

							RecordCounter++;
						}
					}
				}
				else
				{
					/****************************************************************
					* get data from a file										    *
					****************************************************************/
					Invoices = new B2BWebServices.Invoice[1];
					// Single-file mode always sends exactly one invoice, built from Filename.
					Invoices[0] = new B2BWebServices.Invoice();
					
					string shortFileName = Filename.Substring(Filename.LastIndexOf(@"\")+1);
					
					// Extract filetype from extension
					int iMarkerPosition3 = shortFileName.LastIndexOf(".");
					if (iMarkerPosition3 >= 0) {
						if ((shortFileName[iMarkerPosition3+1] == 'P') || (shortFileName[iMarkerPosition3+1] == 'p')) {
							Invoices[0].FileType = "PDF";
						} else {
							Invoices[0].FileType = "XML";
						}
					} else {
						Invoices[0].FileType = "XML";
					}
					
					// Get Transaction_ID from Filename
					int iMarkerPosition2 = shortFileName.IndexOf("_");
					if((iMarkerPosition2 < 0) || (iMarkerPosition3 < 0)) {
						Environment.ExitCode = 99;
						Logline = "Error: Filename does not match the filename conventions! Stop Programm.";
						Result = string.Format("ExitCode: {0}",Environment.ExitCode);	
						MyDLL.WriteResult(Logline,Result,0);
						Console.WriteLine(Logline);
						Console.WriteLine(Result);
						return;
					}		
					eBillerID = shortFileName.Substring(0,iMarkerPosition2);
					// The transaction ID is the text between the first '_' and the last '.'.
					Invoices[0].TransactionID = shortFileName.Substring(iMarkerPosition2+1,iMarkerPosition3-iMarkerPosition2-1);
					
					Logline = string.Format("BillerID: {0}",eBillerID);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					Logline = string.Format("TransactionID/DeliveryID: {0}",Invoices[0].TransactionID);	
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
					
					
					FileStream xmlFile = new FileStream(Filename,FileMode.Open);
					Invoices[0].Data = new byte[(int)xmlFile.Length];
					xmlFile.Read(Invoices[0].Data,0,(int)xmlFile.Length);
					xmlFile.Close();
				}
				
				// Same token and endpoint setup as the downloads, but on the upload proxy.
				UsernameToken oUserToken = new UsernameToken(Username, Password, PasswordOption.SendPlainText);
				B2BWebServices.UploadInvoice oUploadInvoice = new B2BWebServices.UploadInvoice();
				EndpointReference endpoint = new EndpointReference(new Uri(UploadServiceDestination));
				endpoint.Via = new Uri(UploadServiceVia);
				oUploadInvoice.Destination = endpoint;
				oUploadInvoice.RequestSoapContext.Security.Tokens.Add(oUserToken);
				oUploadInvoice.RequestSoapContext.Security.Timestamp.TtlInSeconds = 60;
		
				// All prepared invoices go in one UploadFiles call with the biller ID. The reply
				// lists the entries the service did not process, and a null or empty reply means
				// all were accepted.
				Logline = "Begin file upload (UploadFiles)...";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);

				//Lets do it...
				B2BWebServices.NotProcessedInvoice[] oInvoices = oUploadInvoice.UploadFiles(Invoices, eBillerID);
				
				Logline = "Upload terminated.";	
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);

				StringBuilder sbUploadfailedDocLog = new StringBuilder();

				if(bManualXMLStorePositionSet)
				{
					/****************************************************************
					* update data in xml document				                    *
					****************************************************************/

					XmlNodeList RecordList;
					// Every file node is rewritten here, including those that were skipped as
					// already transferred. A node without a TransactionID or FileType, which was
					// not sent in this run, is not looked up and counts as transferred.
					RecordList = oDocument.SelectNodes("billingDocumentList/files/file");			
					// A node is marked transferred, with error code 0, unless TransferSuccess
					// finds its TransactionID and FileType among the entries not processed. In
					// that case it gets "false", error code 1 and a rejection text.
					foreach (XmlNode eachFileNode in RecordList) 
					{
						XmlNode TrIdNode = eachFileNode.SelectSingleNode("TransactionID");
						XmlNode FileTypeNode = eachFileNode.SelectSingleNode("FileType");
				
						// A null or empty reply, or a node without TransactionID or FileType,
						// leaves bErr false.
						bool bErr = !((oInvoices == null)||(oInvoices.Length==0)||(TrIdNode == null)||(FileTypeNode == null)||(TransferSuccess(TrIdNode.InnerText,FileTypeNode.InnerText,oInvoices)));

						XmlNode TransfAttrNode = eachFileNode.SelectSingleNode("transferred");
						XmlNode ErrorCodeNode = eachFileNode.SelectSingleNode("errorcode");
						XmlNode ErrorTextNode = eachFileNode.SelectSingleNode("errortext");
						
						if (!bErr)
						{
							// These three nodes always exist here, because the second pass created
							// any that were missing on every file node.
							TransfAttrNode.InnerText = "true";
							ErrorCodeNode.InnerText = "0";
							ErrorTextNode.InnerText = string.Empty;
						}
						else
						{
							TransfAttrNode.InnerText = "false";
							ErrorCodeNode.InnerText = "1";
							ErrorTextNode.InnerText = "File not accepted by PostFinance";
						}
					}
					// The list is saved back to the same path, so the next run skips the files now
					// marked "true".
					oDocument.Save(GalneVia.Filename);
				}
				
				/****************************************************************
				* Evaluation		                                            *
				****************************************************************/
				if(oInvoices != null && oInvoices.Length>0) {
					sbUploadfailedDocLog.Append("Not uploaded files!\r\n");
					sbUploadfailedDocLog.Append("*******************\r\n\r\n");
					for (int i=0;i<oInvoices.Length;i++) {
						sbUploadfailedDocLog.Append(oInvoices[i].TransactionID + "\t" + oInvoices[i].FileType + "\r\n");
					}
					Console.WriteLine(sbUploadfailedDocLog.ToString());
					Environment.ExitCode = 99;
					Result = Logline = "File upload not successful.";
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				} else {
					Environment.ExitCode = 0;
					Result = Logline = "File upload successful.";
					MyDLL.WriteResult(Logline,Result,0);
					Console.WriteLine(Logline);
				}

		
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Exception.Message: '{0}'", e.Message);
				System.Console.WriteLine("Exception.GetType: '{0}'", e.GetType());
				System.Console.WriteLine("Exception.Source: '{0}'", e.Source);
				System.Console.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
				
				StreamWriter w;
				// The exception is written to a file only when the log path came from the native
				// call, that is, when the text does not start with the sentinel. Otherwise only
				// the console and WriteResult report it.
				if (LogFile.IndexOf("<Hello from .NET>") != 0)
				{
					if (File.Exists(GalneVia.LogFile))
					{
						w = File.AppendText(GalneVia.LogFile);
					}
					else
					{
						w = File.CreateText(GalneVia.LogFile);
					}
					w.WriteLine("");
					w.WriteLine("GalneVia (Main())");
					w.WriteLine("------------");
					w.WriteLine("Exception.Message: '{0}'", e.Message);
					w.WriteLine("Exception.GetType: '{0}'", e.GetType());
					w.WriteLine("Exception.Source: '{0}'", e.Source);
					w.WriteLine("Exception.StackTrace: '{0}'", e.StackTrace);
					w.WriteLine("---");
					w.WriteLine("Exception: '{0}'", e.ToString());
					w.WriteLine("------------");
					w.WriteLine("");
					w.Close();
				}

				// This also covers errors from the download routines that escaped their own
				// handlers, so the upload wording can appear for any job.
				Environment.ExitCode = 99;
				Logline = "File upload not successful.";
				Result = "Error: " + e.Message;					
				MyDLL.WriteResult(Logline,Result,0);
				Console.WriteLine(Logline);
			}
		}

		/// <summary>
		/// Returns the element's inner text, or null after creating the element with
		/// defaultInnterText. Callers rely on null to tell a newly created element from an existing
		/// empty one, which returns an empty string.
		/// </summary>
		private static string CreateNodeIfNotExist(XmlDocument targetDoc,XmlNode parentNode,string nodeName,string defaultInnterText)
		{
			XmlNode tmpNode = parentNode.SelectSingleNode(nodeName);
			if (tmpNode == null)
			{
				XmlNode oNewNode = targetDoc.CreateElement(nodeName);
				oNewNode.InnerText = defaultInnterText;
				parentNode.AppendChild(oNewNode);
				return null; //impliziert zur zeit dass der node noch nicht existierte und anschliessend erstellt wurde!!!!!
			}
			return tmpNode.InnerText;
		}

		//This does not work if there has been another NotProcessedInvoice which has the same pair of valuesx
		//as the one we are searching for but the filename instead of the transactionId. It would say that
		//the file has been transmitted although the success only refers to one of the file types!
		//But this should never occur anyway.
		private static bool TransferSuccess(string transactionId, string filetype, B2BWebServices.NotProcessedInvoice[] npInvoices )
		{
			// Returns false only when some entry not processed matches both the file type and the
			// transaction ID exactly, with case-sensitive string equality. A null or empty list
			// means every file succeeded.
			if(npInvoices == null)
				return true;
			if(npInvoices.Length == 0)
				return true;
			foreach(B2BWebServices.NotProcessedInvoice npInvoice in npInvoices)
			{
				// The first match decides the result, so duplicate entries in the list have no
				// further effect.
				if(npInvoice.FileType==filetype && npInvoice.TransactionID==transactionId)
					return false;
			}
			return true;
		}
	}
}
