// Stand-in for the game engine's legacy networking, all in this one process (no other machine):
// a server initialized here is what Connect reaches, and the master server is an in-process list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine {
	public enum NetworkConnectionError { NoError, ConnectionFailed }
	public enum NetworkDisconnection { LostConnection, Disconnected }
	public enum RPCMode { Server, Others, All, OthersBuffered, AllBuffered }

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute {}

	public struct NetworkMessageInfo {}

	public struct NetworkPlayer {
		/// <summary>This machine's first IPv4 address that is not loopback, else 127.0.0.1.</summary>
		public string ipAddress {
			get {
				var address = NetworkInterface.GetAllNetworkInterfaces()
					.Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					.SelectMany(n => n.GetIPProperties().UnicastAddresses)
					.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
				return address == null ? "127.0.0.1" : address.Address.ToString();
			}
		}
	}

	public class HostData {
		public string gameName;
		public int connectedPlayers;
		public int playerLimit;
		public string ip;
		public int port;
	}

	public static class Network {
		static int serverPort = -1;
		static int serverConnections;
		public static bool isServer { get; private set; }
		public static bool isClient { get; private set; }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }

		static Network() { Engine.OnReset += () => Disconnect(); }

		public static bool HavePublicAddress() { return false; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) {
			serverPort = listenPort;
			serverConnections = connections;
			isServer = true;
			Engine.Broadcast("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		internal static int maxPlayers { get { return serverConnections; } }
		internal static int port { get { return serverPort; } }

		/// <summary>Reaches a server initialized in this process on that port, or fails.</summary>
		public static NetworkConnectionError Connect(string ip, int remotePort) {
			if (!isServer || remotePort != serverPort) {
				Engine.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				return NetworkConnectionError.ConnectionFailed;
			}
			isClient = true;
			Engine.Broadcast("OnConnectedToServer");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData host) { return Connect(host.ip, host.port); }

		public static void Disconnect() { Disconnect(0); }

		public static void Disconnect(int timeout) {
			isServer = isClient = false;
			serverPort = -1;
		}

		/// <summary>Clones the prefab into the scene with a NetworkView that is this player's.</summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			GameObject copy = Object.Instantiate((GameObject)prefab, position, rotation);
			NetworkView view = copy.GetComponent<NetworkView>() ?? copy.AddComponent<NetworkView>();
			view.isMine = true;
			return copy;
		}

		public static void Destroy(GameObject target) { Object.Destroy(target); }
		public static void RemoveRPCs(NetworkPlayer player) {}
		public static void DestroyPlayerObjects(NetworkPlayer player) {}
	}

	public class NetworkView : Behaviour {
		public bool isMine = true;

		/// <summary>Calls the [RPC] method on every component of this view's object.</summary>
		public void RPC(string name, RPCMode mode, params object[] args) {
			gameObject.SendMessage(name, args);
		}

		/// <summary>For the host: one serialization pass of this view's object into or out of the stream.</summary>
		public void Serialize(BitStream stream) {
			gameObject.SendMessage("OnSerializeNetworkView", stream, new NetworkMessageInfo());
		}
	}

	/// <summary>Writes values in order, or reads them back in the same order.</summary>
	public class BitStream {
		readonly Queue<object> values;
		public bool isReading { get; private set; }

		public BitStream() { values = new Queue<object>(); }
		BitStream(Queue<object> written) { values = new Queue<object>(written); isReading = true; }

		/// <summary>A stream that reads what this one wrote.</summary>
		public BitStream Reader() { return new BitStream(values); }

		public void Serialize(ref Vector3 value) { Serialize<Vector3>(ref value); }
		public void Serialize(ref Quaternion value) { Serialize<Quaternion>(ref value); }

		void Serialize<T>(ref T value) {
			if (isReading) value = (T)values.Dequeue();
			else values.Enqueue(value);
		}
	}

	/// <summary>The master server: an in-process list of hosts by game type.</summary>
	public static class MasterServer {
		static readonly List<KeyValuePair<string, HostData>> hosts = new List<KeyValuePair<string, HostData>>();
		static HostData[] received = new HostData[0];

		static MasterServer() { Engine.OnReset += () => { hosts.Clear(); received = new HostData[0]; }; }

		public static void RegisterHost(string gameType, string gameName) {
			UnregisterHost();
			hosts.Add(new KeyValuePair<string, HostData>(gameType, new HostData {
				gameName = gameName, connectedPlayers = 1, playerLimit = Network.maxPlayers, ip = Network.player.ipAddress, port = Network.port }));
		}

		public static void UnregisterHost() { hosts.RemoveAll(h => h.Value.port == Network.port); }

		/// <summary>The list as it stands now is what the next polls return.</summary>
		public static void RequestHostList(string gameType) {
			received = hosts.Where(h => h.Key == gameType).Select(h => h.Value).ToArray();
		}

		public static HostData[] PollHostList() { return received; }
	}
}
