/*
 * Holds the settings for one RSS feed: mode, title, URL, enabled flag, refresh interval and
 * optional login credentials. The mode can only be set through a constructor; all other values
 * have setters.
 */
using System;
using System.Security.Cryptography;

using Dorverix.IO;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data.DataTables;

namespace Dorverix.CafeMessenger.Data.RSS
{
	public class RSSSiteInfo
	{
		#region Private Members
		private RSSMode _rssMode;
		private string _title;
		private string _site;
		private bool _use;
		private TimeToLive _ttl;
		private string _userName;
		private string _password;
		#endregion

		#region Properties
		public string Title
		{
			get { return _title;  }
			set { _title = value; }
		}
		public string Site
		{
			get { return _site;  }
			set { _site = value; }
		}
		public bool Use
		{
			get { return _use;  }
			set { _use = value; }
		}
		/// <summary>
		/// True when a user name is present; the password is not checked.
		/// </summary>
		public bool UseCredit
		{
			get { return !String.IsNullOrEmpty(_userName); }
		}
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		public TimeToLive TTL
		{
			get { return _ttl; }
			set { _ttl = value; }
		}
		/// <summary>
		/// Read-only; the parameterless constructor leaves the enum at its default value.
		/// </summary>
		public RSSMode RSSMode
		{
			get { return _rssMode; }
		}
		#endregion

		#region Constructoes
		public RSSSiteInfo()
		{
		}
		public RSSSiteInfo(RSSMode rssMode, string title, string rssSite, TimeToLive ttl, bool use)
		{
			_rssMode = rssMode;
			_title = title;
			_site = rssSite;
			_ttl = ttl;
			_use = use;
		}
		/// <summary>
		/// Chains to the five-argument constructor, then adds the credentials.
		/// </summary>
		public RSSSiteInfo(RSSMode rssMode, string title, string rssSite, TimeToLive ttl, bool use, string userName, string password)
			: this(rssMode, title, rssSite, ttl, use)
		{
			_userName = userName;
			_password = password;
		}
		#endregion

		#region Override Methods
		/// <summary>
		/// Two entries are equal when Site and TTL match; title, mode, Use and credentials are not
		/// compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			RSSSiteInfo rssSite = obj as RSSSiteInfo;
			return (rssSite != null && _site == rssSite.Site && _ttl == rssSite.TTL);
		}
		#endregion
		
	}
}
