// Stand-in for the WS-Security part of the WSE 2.0 client (Microsoft.Web.Services2): the
// Security header with its Timestamp and UsernameToken elements.
namespace Microsoft.Web.Services2.Security
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using Microsoft.Web.Services2.Security.Tokens;

	public class SecurityHeader
	{
		internal const string Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
		const string UtilityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

		/// <summary>
		/// Holds only UsernameToken objects, whereas the Tokens collection in WSE holds any
		/// SecurityToken.
		/// </summary>
		public List<UsernameToken> Tokens { get; } = new List<UsernameToken>();

		public Timestamp Timestamp { get; } = new Timestamp();

		internal XmlElement ToXml(XmlDocument document)
		{
			XmlElement security = document.CreateElement("wsse", "Security", Namespace);
			XmlElement timestamp = document.CreateElement("wsu", "Timestamp", UtilityNamespace);
			DateTime created = DateTime.UtcNow;
			timestamp.AppendChild(document.CreateElement("wsu", "Created", UtilityNamespace)).InnerText = XmlConvert.ToString(created, XmlDateTimeSerializationMode.Utc);
			timestamp.AppendChild(document.CreateElement("wsu", "Expires", UtilityNamespace)).InnerText = XmlConvert.ToString(created.AddSeconds(Timestamp.TtlInSeconds), XmlDateTimeSerializationMode.Utc);
			security.AppendChild(timestamp);
			foreach (UsernameToken token in Tokens)
				security.AppendChild(token.ToXml(document));
			return security;
		}
	}

	public class Timestamp
	{
		public long TtlInSeconds { get; set; } = 300;
	}
}

namespace Microsoft.Web.Services2.Security.Tokens
{
	using System.Xml;

	public enum PasswordOption
	{
		SendPlainText
	}

	public class UsernameToken
	{
		const string PasswordText = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

		readonly string username;
		readonly string password;

		/// <summary>
		/// The option is ignored, so the password always goes out as PasswordText; WSE's
		/// PasswordOption also has SendNone and SendHashed.
		/// </summary>
		public UsernameToken(string username, string password, PasswordOption option)
		{
			this.username = username;
			this.password = password;
		}

		internal XmlElement ToXml(XmlDocument document)
		{
			string ns = SecurityHeader.Namespace;
			XmlElement token = document.CreateElement("wsse", "UsernameToken", ns);
			token.AppendChild(document.CreateElement("wsse", "Username", ns)).InnerText = username;
			XmlElement passwordElement = document.CreateElement("wsse", "Password", ns);
			passwordElement.SetAttribute("Type", PasswordText);
			passwordElement.InnerText = password;
			token.AppendChild(passwordElement);
			return token;
		}
	}
}
