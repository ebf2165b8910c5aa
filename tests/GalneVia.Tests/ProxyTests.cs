/*
 * Calls the client proxies directly against the B2BServer stub, without a job, to check requests
 * and answers in their synchronous, event-based and Begin/End forms. The constructor stores one
 * open and one archived invoice for account 41010 and for biller 777, plus a protocol and a
 * registration of biller 777. At points a proxy at a service and adds the user's token.
 */
namespace GalneVia.Tests
{
	using System;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using Microsoft.Web.Services2;
	using Microsoft.Web.Services2.Security.Tokens;
	using Xunit;

	public class ProxyTests : JobTest
	{
		public ProxyTests()
		{
			server.Put("41010/invoice/open/20240131/777_1.xml", "<one/>");
			server.Put("41010/invoice/archive/20231201/777_0.xml", "<zero/>");
			server.Put("777/invoice/open/20240131/777_1.xml", "<one/>");
			server.Put("777/invoice/archive/20231201/777_0.pdf", "%PDF-0");
			server.Put("777/protocol/open/20240131/p1.xml", "<p1/>");
			server.Put("777/registration/archive/20231201/r0.xml", "<r0/>");
		}

		// The proxy with its Url at the server and the user's token.
		T At<T>(T proxy, string service) where T : WebServicesClientProtocol
		{
			proxy.Url = server.Url(service);
			// The token must match the USERNAME and PASSWORD that B2BServer was started with, or
			// every call faults with 'The security token could not be authenticated.'
			proxy.RequestSoapContext.Security.Tokens.Add(new UsernameToken("biller", "secret", PasswordOption.SendPlainText));
			return proxy;
		}

		[Fact]
		public void AccountListWithIDsAndInvoiceByID()
		{
			B2BWebServices.DownloadInvoice proxy = At(new B2BWebServices.DownloadInvoice(), "DownloadInvoice.asmx");

			// The archive holds only 777_0.xml, whose name the server splits into BillerID 777 and
			// TransactionID 0, and whose date folder gives DeliveryDate 2023-12-01T00:00:00.
			B2BWebServices.InvoiceReportWithID entry = proxy.GetInvoiceListWithIDs("41010", true).Single();
			B2BWebServices.DownloadFile file = proxy.GetInvoiceByID("41010", entry.BillerID, entry.TransactionID, entry.FileType);

			Assert.Equal(new DateTime(2023, 12, 1), entry.DeliveryDate);
			Assert.Equal("777_0.xml", file.Filename);
			Assert.Equal("<zero/>", Encoding.ASCII.GetString(file.Data));
		}

		[Fact]
		public void BillerInvoiceOfADate()
		{
			B2BWebServicesBiller.BillerDownloadServices proxy = At(new B2BWebServicesBiller.BillerDownloadServices(), "BillerDownloadServices.asmx");

			B2BWebServicesBiller.DownloadFile[] files = proxy.GetInvoice("777", new DateTime(2023, 12, 1), true);

			Assert.Equal("%PDF-0", Encoding.ASCII.GetString(files.Single().Data));
		}

		[Fact]
		public void AsynchronousFormsHandOnTheirResults()
		{
			B2BWebServices.DownloadInvoice account = At(new B2BWebServices.DownloadInvoice(), "DownloadInvoice.asmx");
			B2BWebServicesBiller.BillerDownloadServices biller = At(new B2BWebServicesBiller.BillerDownloadServices(), "BillerDownloadServices.asmx");
			B2BWebServices.Report[] reports = null;
			B2BWebServicesBiller.ProtocolReport[] protocols = null;
			// Waits for the two event-based calls, while the Begin/End call for registrations
			// blocks in EndGetRegistrationList in the meantime.
			CountdownEvent done = new CountdownEvent(2);
			account.GetOpenListCompleted += (s, e) => { reports = e.Result; done.Signal(); };
			biller.GetProcessProtocolListCompleted += (s, e) => { protocols = e.Result; done.Signal(); };

			account.GetOpenListAsync("41010");
			biller.GetProcessProtocolListAsync("777", false);
			B2BWebServicesBiller.ProtocolReport[] registrations = biller.EndGetRegistrationList(biller.BeginGetRegistrationList("777", true, null, null));

			Assert.True(done.Wait(20000));
			Assert.Equal(1, reports.Single().Count);
			Assert.Equal(new DateTime(2024, 1, 31), protocols.Single().CreateDate);
			Assert.Equal(new DateTime(2023, 12, 1), registrations.Single().CreateDate);
		}

		[Fact]
		public void OtherVersionsProxiesReachTheSameServices()
		{
			// The lower-case service name still reaches DownloadInvoice.asmx, because the server
			// lower-cases the last URL segment before it matches the operation.
			TallaNix.business_test1.DownloadInvoice account = At(new TallaNix.business_test1.DownloadInvoice(), "downloadinvoice.asmx");
			LanriTra.BillerDownloadServices.BillerDownloadServicesWse biller = At(new LanriTra.BillerDownloadServices.BillerDownloadServicesWse(), "BillerDownloadServices.asmx");

			Assert.Equal("<one/>", Encoding.ASCII.GetString(account.GetInvoices("41010", account.GetOpenList("41010").Single().DeliveryDate).Single().Data));
			Assert.Equal("XML", biller.GetInvoiceList("777", false).Single().FileType);
		}
	}
}
