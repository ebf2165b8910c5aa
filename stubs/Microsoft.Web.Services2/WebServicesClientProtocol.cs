// Stand-in for the WSE 2.0 client (Microsoft.Web.Services2), which no package registry serves: a
// SOAP client that sends each request to its destination's via address, with a WS-Addressing To
// header and a WS-Security header (timestamp and username tokens).
namespace Microsoft.Web.Services2
{
	using System;
	using System.Net;
	using System.Xml;
	using System.Web.Services.Protocols;
	using Microsoft.Web.Services2.Addressing;
	using Microsoft.Web.Services2.Security;

	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		const string AddressingNamespace = "http://schemas.xmlsoap.org/ws/2004/03/addressing";

		public EndpointReference Destination { get; set; }

		public SoapContext RequestSoapContext { get; } = new SoapContext();

		// The request goes to Destination.Via, else to the destination's address, else to Url.
		protected override WebRequest GetWebRequest(Uri uri)
		{
			if (Destination != null)
				uri = Destination.Via ?? Destination.Address;
			return base.GetWebRequest(uri);
		}

		protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
		{
			XmlDocument document = new XmlDocument();
			if (Destination != null)
			{
				XmlElement to = document.CreateElement("wsa", "To", AddressingNamespace);
				to.InnerText = Destination.Address.AbsoluteUri;
				message.Headers.Add(new SoapUnknownHeader { Element = to });
			}
			message.Headers.Add(new SoapUnknownHeader { Element = RequestSoapContext.Security.ToXml(document) });
			return base.GetWriterForMessage(message, bufferSize);
		}
	}

	public class SoapContext
	{
		public SecurityHeader Security { get; } = new SecurityHeader();
	}
}

namespace Microsoft.Web.Services2.Addressing
{
	using System;

	public class EndpointReference
	{
		public EndpointReference(Uri address)
		{
			Address = address;
		}

		internal Uri Address { get; }

		public Uri Via { get; set; }
	}
}
