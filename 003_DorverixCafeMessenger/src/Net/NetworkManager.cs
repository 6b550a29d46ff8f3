/*
 * Keeps a dictionary of network command clients keyed by a server-type prefix plus a name, such as
 * "Cafe:" or "File:" followed by the caller's name. The add methods build a NetworkClient, attach
 * the shared log writer and event handlers, and register it; a duplicate key is refused.
 * Disconnect and connect-failure events remove most clients from the dictionary, and Dispose
 * closes and disposes whatever is left.
 */
using System;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.Log;

namespace Dorverix.CafeMessenger.Net
{
	public class NetworkManager : IDisposable
	{
		private IServerInfo _config;
		private ILog _logWriter;
		private Dictionary<string, ICommandClient> _clientList;

		private ILog LogWriter
		{
			get { return _logWriter; }
		}

		/// <summary>
		/// Static, so one flag is shared by all instances; only Dispose sets it, and only to true.
		/// </summary>
		public static bool Cleared
		{
			get;
			private set;
		}

		public NetworkManager(IServerInfo config, ILog logWriter)
		{
			this._config = config;
			this._logWriter = logWriter;

			_clientList = new Dictionary<string, ICommandClient>();

			Initialize();
		}

		private void Initialize()
		{
		}

		/// <summary>
		/// 이름 중복 체크
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private bool ContainsCheck(string name)
		{
			return _clientList.ContainsKey(name);
		}

		/// <summary>
		/// 카페 멀티클라이언트 생성
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool AddCafeClient(string name, bool useSsl)
		{
			string key = GetClientName(NetServerType.Cafe, name);
			// A second add with the same name returns false and leaves the existing client
			// untouched.
			if (ContainsCheck(key) == true)
			{
				return false;
			}

			ICommandClient client = new NetworkClient(key, this._config.CafeServer);
			// UseSsl is assigned only when true; otherwise the client keeps whatever default
			// NetworkClient gives it.
			if (useSsl == true)
			{
				client.UseSsl = useSsl;
			}

			CommandClientInit(client);
			InternalAddClient(key, client);

			return true;
		}

		public bool AddFileClient(string name, FileServerInfo svrInfo, bool useSsl)
		{
			string key = GetClientName(NetServerType.File, name);
			if (ContainsCheck(key) == true)
			{
				return false;
			}

			ICommandClient client = null;

			client = new NetworkClient(key, svrInfo.IpInfo, 0, 0);
			// Unlike the cafe client, UseSsl is always assigned here, including false.
			client.UseSsl = useSsl;

			CommandClientInit(client);
			InternalAddClient(key, client);

			return true;
		}

		private void InternalAddClient(string name, ICommandClient client)
		{
			lock (_clientList)
			{
				_clientList.Add(name, client);
			}
		}

		private void CommandClientInit(ICommandClient client)
		{
			// Null clients are ignored; every handler attached here has a matching detach in
			// RemoveClientEvent.
			if (client == null) return;

			client.LogWriter = LogWriter;

			client.Connected += Connected;
			client.ConnectFailure += ConnectFailure;
			client.Disconnected += Disconnected;

			client.CommandSended += CommandSended;
			client.CommandSendFailure += CommandSendFailure;
			client.CommandReceived += CommandReceived;
		}

		private void RemoveClientEvent(ICommandClient client)
		{
			if (client != null)
			{
				client.Connected -= Connected;
				client.ConnectFailure -= ConnectFailure;
				client.Disconnected -= Disconnected;

				client.CommandSended -= CommandSended;
				client.CommandSendFailure -= CommandSendFailure;
				client.CommandReceived -= CommandReceived;
			}
		}

		private void Connected(object sender, EventArgs e)
		{
		}

		private void ConnectFailure(object sender, Core.ErrorEventArgs e)
		{
			// A failed connect is handled as a disconnect and goes through the same removal rules.
			Disconnected(sender, EventArgs.Empty);
		}

		private void Disconnected(object sender, EventArgs e)
		{
			ICommandClient client = sender as ICommandClient;

			// The client named exactly "Cafe:" and any client whose name starts with "Chatting:"
			// stay registered; every other client is unhooked and removed. For example,
			// AddCafeClient("") survives, while "Cafe:x" or "File:a" is dropped.
			if (String.Compare(client.Name, GetClientName(NetServerType.Cafe, string.Empty)) == 0)
			{
				return;
			}

			if (client.Name.StartsWith(GetClientName(NetServerType.Chatting, string.Empty)) == true)
			{
				return;
			}

			lock (_clientList)
			{
				// Skips clients that were already removed, so a repeated disconnect event does
				// nothing.
				if (_clientList.ContainsKey(client.Name) == false)
					return;

				RemoveClientEvent(client);

				_clientList.Remove(client.Name);
			}
		}

		private void CommandSended(object sender, CommandCoreEventArgs e)
		{
		}

		private void CommandSendFailure(object sender, CommandErrorEventArgs e)
		{
		}

		private void CommandReceived(object sender, CommandCoreEventArgs e)
		{
		}

		private string GetClientName(NetServerType svrType, string name)
		{
			string key = string.Empty;
			// An unlisted server type leaves the key as an empty string.
			switch (svrType)
			{
				case NetServerType.Cafe: key = "Cafe:" + name; break;
				case NetServerType.File: key = "File:" + name; break;
				case NetServerType.Chatting: key = "Chatting:" + name; break;
			}
			return key;
		}

		public ICommandClient GetClient(NetServerType svrType, string name)
		{
			string key = GetClientName(svrType, name);

			// Returns null when no client is registered under the composed key.
			if (_clientList.ContainsKey(key) == false)
			{
				return null;
			}

			ICommandClient client = null;

			lock (_clientList)
			{
				_clientList.TryGetValue(key, out client);
			}

			return client;
		}

		public void Dispose()
		{
			// Values are copied to an array before the loop. Handlers are detached before Close,
			// so Disconnected does not run for these clients while the dictionary is being
			// emptied.
			ICommandClient[] all = new ICommandClient[_clientList.Values.Count];
			_clientList.Values.CopyTo(all, 0);

			foreach (var item in all)
			{
				if (item != null)
				{
					RemoveClientEvent(item);
					item.Close();
					item.Dispose();
				}
			}
			_clientList.Clear();

			Cleared = true;
		}
	}
}
