// Stand-in for the B2B e-bill web services DownloadInvoice.asmx, BillerDownloadServices.asmx and
// UploadInvoice.asmx (SOAP 1.1, document/literal wrapped): it serves and stores the files of a
// folder, STORE/<id>/<invoice|protocol|registration>/<open|archive>/<yyyyMMdd>/<file>.
// Usage: B2BServer.exe PORT STORE USERNAME PASSWORD
namespace B2BServer
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Text;
	using System.Threading;
	using System.Xml;

	class B2BServer
	{
		const string Namespace = "http://www.yellowworld.ch";
		const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		const string SecurityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

		static string store, username, password;

		/// <summary>A file of the store.</summary>
		class Entry
		{
			public string Path, Date, FileType, Name;

			// Invoice files are named <BillerID>_<TransactionID>.<ext>.
			public string BillerID { get { return Name.Split('_')[0]; } }
			public string TransactionID { get { int start = Name.IndexOf('_') + 1; return Name.Substring(start, Name.LastIndexOf('.') - start); } }
		}

		static void Main(string[] args)
		{
			store = args[1];
			username = args[2];
			password = args[3];
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
			listener.Start();
			Console.WriteLine("B2BServer listening on http://127.0.0.1:{0}/", args[0]);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		static void Serve(HttpListenerContext context)
		{
			MemoryStream body = new MemoryStream();
			try
			{
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
				names.AddNamespace("soap", SoapNamespace);
				names.AddNamespace("wsse", SecurityNamespace);
				XmlNode user = request.SelectSingleNode("/soap:Envelope/soap:Header/wsse:Security/wsse:UsernameToken/wsse:Username", names);
				XmlNode pass = request.SelectSingleNode("/soap:Envelope/soap:Header/wsse:Security/wsse:UsernameToken/wsse:Password", names);
				if (user == null || pass == null || user.InnerText != username || pass.InnerText != password)
					throw new Exception("The security token could not be authenticated.");
				XmlElement operation = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
				if (operation == null || operation.NamespaceURI != Namespace)
					throw new Exception("No operation in the request.");
				// The stub picks the operation only from the body's first element and the last
				// segment of the URL, and ignores the SOAPAction header, which an ASP.NET .asmx
				// service uses by default to choose the operation.
				string service = context.Request.Url.Segments.Last().ToLowerInvariant();
				using (XmlWriter writer = Envelope(body))
				{
					writer.WriteStartElement(operation.LocalName + "Response", Namespace);
					writer.WriteStartElement(operation.LocalName + "Result", Namespace);
					Answer(service, operation, writer);
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
			}
			catch (Exception e)
			{
				context.Response.StatusCode = 500;
				body.SetLength(0);
				using (XmlWriter writer = Envelope(body))
				{
					writer.WriteStartElement("soap", "Fault", SoapNamespace);
					writer.WriteElementString("faultcode", "soap:Server");
					writer.WriteElementString("faultstring", e.Message);
					writer.WriteElementString("detail", "");
					writer.WriteEndElement();
				}
			}
			context.Response.KeepAlive = false;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(body.GetBuffer(), 0, (int)body.Length);
			context.Response.Close();
		}

		// Starts the envelope and its body; closing the writer closes both.
		static XmlWriter Envelope(Stream stream)
		{
			XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
			writer.WriteStartElement("soap", "Envelope", SoapNamespace);
			writer.WriteStartElement("soap", "Body", SoapNamespace);
			return writer;
		}

		static void Answer(string service, XmlElement operation, XmlWriter writer)
		{
			switch (service + "/" + operation.LocalName)
			{
				case "downloadinvoice.asmx/GetOpenList":
					WriteReports(writer, List(Argument(operation, "eBillAccountID"), "invoice", false));
					break;
				case "downloadinvoice.asmx/GetArchiveList":
					WriteReports(writer, List(Argument(operation, "eBillAccountID"), "invoice", true));
					break;
				case "downloadinvoice.asmx/GetInvoices":
				case "downloadinvoice.asmx/GetInvoicesArchive":
				case "downloadinvoice.asmx/GetPDF":
				case "downloadinvoice.asmx/GetPDFArchive":
					string fileType = operation.LocalName.StartsWith("GetPDF") ? "PDF" : "XML";
					string date = Date(operation, "DeliveryDate");
					WriteFiles(writer, List(Argument(operation, "eBillAccountID"), "invoice", operation.LocalName.EndsWith("Archive")).Where(e => e.Date == date && e.FileType == fileType));
					break;
				case "downloadinvoice.asmx/GetInvoiceListWithIDs":
					WriteReportsWithIDs(writer, List(Argument(operation, "eBillAccountID"), "invoice", Flag(operation)));
					break;
				case "downloadinvoice.asmx/GetInvoiceByID":
					string billerID = Argument(operation, "BillerID"), transactionID = Argument(operation, "TransactionID"), type = Argument(operation, "FileType").ToUpperInvariant();
					WriteFile(writer, OpenAndArchive(Argument(operation, "eBillAccountID")).FirstOrDefault(e => e.BillerID == billerID && e.TransactionID == transactionID && e.FileType == type));
					break;
				case "billerdownloadservices.asmx/GetInvoiceList":
					WriteReports(writer, List(Argument(operation, "BillerID"), "invoice", Flag(operation)));
					break;
				case "billerdownloadservices.asmx/GetInvoiceListWithIDs":
					WriteReportsWithIDs(writer, List(Argument(operation, "BillerID"), "invoice", Flag(operation)));
					break;
				case "billerdownloadservices.asmx/GetInvoice":
					WriteFiles(writer, OfDate(operation, "invoice", "DeliveryDate"));
					break;
				case "billerdownloadservices.asmx/GetInvoiceByID":
					string id = Argument(operation, "TransactionID");
					WriteFile(writer, OpenAndArchive(Argument(operation, "BillerID")).FirstOrDefault(e => e.TransactionID == id));
					break;
				case "billerdownloadservices.asmx/GetProcessProtocolList":
					WriteProtocolReports(writer, List(Argument(operation, "BillerID"), "protocol", Flag(operation)));
					break;
				case "billerdownloadservices.asmx/GetProcessProtocol":
					WriteFiles(writer, OfDate(operation, "protocol", "CreateDate"));
					break;
				case "billerdownloadservices.asmx/GetRegistrationList":
					WriteProtocolReports(writer, List(Argument(operation, "BillerID"), "registration", Flag(operation)));
					break;
				case "billerdownloadservices.asmx/GetRegistration":
					WriteFiles(writer, OfDate(operation, "registration", "CreateDate"));
					break;
				case "uploadinvoice.asmx/UploadFiles":
					Upload(writer, operation);
					break;
				default:
					throw new Exception(string.Format("Unknown operation '{0}' of '{1}'.", operation.LocalName, service));
			}
		}

		static string Argument(XmlElement operation, string name)
		{
			XmlElement argument = operation[name, Namespace];
			if (argument == null)
				throw new Exception(string.Format("Missing argument '{0}'.", name));
			return argument.InnerText;
		}

		static bool Flag(XmlElement operation)
		{
			return XmlConvert.ToBoolean(Argument(operation, "ArchiveData"));
		}

		static string Date(XmlElement operation, string name)
		{
			return XmlConvert.ToDateTime(Argument(operation, name), XmlDateTimeSerializationMode.Unspecified).ToString("yyyyMMdd");
		}

		// The files of one kind of the id, from archive/ or open/, by date and name.
		static IEnumerable<Entry> List(string id, string kind, bool archive)
		{
			DirectoryInfo folder = new DirectoryInfo(Path.Combine(store, id, kind, archive ? "archive" : "open"));
			if (!folder.Exists)
				return new Entry[0];
			return folder.GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal)
				.SelectMany(d => d.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal)
				.Select(f => new Entry { Path = f.FullName, Date = d.Name, Name = f.Name, FileType = f.Extension.TrimStart('.').ToUpperInvariant() }))
				.ToList();
		}

		static IEnumerable<Entry> OpenAndArchive(string id)
		{
			return List(id, "invoice", false).Concat(List(id, "invoice", true));
		}

		static IEnumerable<Entry> OfDate(XmlElement operation, string kind, string dateName)
		{
			string date = Date(operation, dateName);
			return List(Argument(operation, "BillerID"), kind, Flag(operation)).Where(e => e.Date == date);
		}

		static string DateTimeText(string date)
		{
			return XmlConvert.ToString(DateTime.ParseExact(date, "yyyyMMdd", null), "yyyy-MM-ddTHH:mm:ss");
		}

		// One Report per date and file type, with the number of files.
		static void WriteReports(XmlWriter writer, IEnumerable<Entry> entries)
		{
			foreach (IGrouping<string, Entry> group in entries.GroupBy(e => e.Date + "|" + e.FileType))
			{
				writer.WriteStartElement("Report", Namespace);
				writer.WriteElementString("DeliveryDate", Namespace, DateTimeText(group.First().Date));
				writer.WriteElementString("FileType", Namespace, group.First().FileType);
				writer.WriteElementString("Count", Namespace, XmlConvert.ToString(group.Count()));
				writer.WriteEndElement();
			}
		}

		static void WriteReportsWithIDs(XmlWriter writer, IEnumerable<Entry> entries)
		{
			foreach (Entry entry in entries)
			{
				writer.WriteStartElement("InvoiceReportWithID", Namespace);
				writer.WriteElementString("BillerID", Namespace, entry.BillerID);
				writer.WriteElementString("TransactionID", Namespace, entry.TransactionID);
				writer.WriteElementString("DeliveryDate", Namespace, DateTimeText(entry.Date));
				writer.WriteElementString("FileType", Namespace, entry.FileType);
				writer.WriteEndElement();
			}
		}

		static void WriteProtocolReports(XmlWriter writer, IEnumerable<Entry> entries)
		{
			foreach (Entry entry in entries)
			{
				writer.WriteStartElement("ProtocolReport", Namespace);
				writer.WriteElementString("CreateDate", Namespace, DateTimeText(entry.Date));
				writer.WriteElementString("FileType", Namespace, entry.FileType);
				writer.WriteEndElement();
			}
		}

		static void WriteFiles(XmlWriter writer, IEnumerable<Entry> entries)
		{
			foreach (Entry entry in entries)
			{
				writer.WriteStartElement("DownloadFile", Namespace);
				WriteFile(writer, entry);
				writer.WriteEndElement();
			}
		}

		// The fields of a DownloadFile: its data in base64 and its name.
		static void WriteFile(XmlWriter writer, Entry entry)
		{
			if (entry == null)
				throw new Exception("No such invoice.");
			writer.WriteElementString("Data", Namespace, Convert.ToBase64String(File.ReadAllBytes(entry.Path)));
			writer.WriteElementString("Filename", Namespace, entry.Name);
		}

		// Stores each XML or PDF invoice that has a TransactionID and data under today's date in
		// open/; every other invoice comes back as not processed.
		static void Upload(XmlWriter writer, XmlElement operation)
		{
			string billerID = Argument(operation, "BillerID");
			string folder = Path.Combine(store, billerID, "invoice", "open", DateTime.Today.ToString("yyyyMMdd"));
			foreach (XmlElement invoice in operation["invoices", Namespace].ChildNodes.OfType<XmlElement>())
			{
				string fileType = invoice["FileType", Namespace] == null ? "" : invoice["FileType", Namespace].InnerText;
				string transactionID = invoice["TransactionID", Namespace] == null ? "" : invoice["TransactionID", Namespace].InnerText;
				byte[] data = invoice["Data", Namespace] == null ? new byte[0] : Convert.FromBase64String(invoice["Data", Namespace].InnerText);
				if ((fileType == "XML" || fileType == "PDF") && transactionID.Length > 0 && data.Length > 0)
				{
					Directory.CreateDirectory(folder);
					File.WriteAllBytes(Path.Combine(folder, billerID + "_" + transactionID + "." + fileType.ToLowerInvariant()), data);
					continue;
				}
				writer.WriteStartElement("NotProcessedInvoice", Namespace);
				writer.WriteElementString("FileType", Namespace, fileType);
				writer.WriteElementString("TransactionID", Namespace, transactionID);
				writer.WriteEndElement();
			}
		}
	}
}
