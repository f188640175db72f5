// Stands in for the AppWarp multiplayer SDK's client and, in the same process, the server it talks
// to, shared by every client: the users online, the lobby and the rooms (id, name, owner, max
// users, properties, joined users, subscribers). GetInstance() is the game's own client, connected
// as one user; ConnectAnother (stand-in only) gives a host or test the client of another user, with
// listeners of its own. Each request changes the server at once and queues its answer; Update()
// delivers a client's queued answers to every listener of that kind, iterating over a copy as
// listeners remove themselves. Notifications go to the notification listeners of the client of
// each user subscribed to the room or lobby they happen in; a private chat to its addressee's.
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;

namespace com.shephertz.app42.gaming.multiplayer.client {
	public class WarpClient {
		class Room {
			public RoomData data;
			public int maxUsers;
			public Dictionary<string, object> properties;
			public readonly HashSet<string> joined = new HashSet<string>(), subscribers = new HashSet<string>();
		}

		static WarpClient instance;
		static readonly List<WarpClient> online = new List<WarpClient>();
		static readonly HashSet<string> lobby = new HashSet<string>(), lobbySubscribers = new HashSet<string>();
		static readonly List<Room> rooms = new List<Room>();

		string user;
		readonly List<Action> answers = new List<Action>();
		readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener>();
		readonly List<ZoneRequestListener> zoneListeners = new List<ZoneRequestListener>();
		readonly List<RoomRequestListener> roomListeners = new List<RoomRequestListener>();
		readonly List<LobbyRequestListener> lobbyListeners = new List<LobbyRequestListener>();
		readonly List<ChatRequestListener> chatListeners = new List<ChatRequestListener>();
		readonly List<NotifyListener> notifyListeners = new List<NotifyListener>();

		/// <summary>
		/// Null until initialize has run.
		/// </summary>
		public static WarpClient GetInstance() {
			return instance;
		}

		public static void initialize(string apiKey, string secretKey) {
			instance = new WarpClient();
		}

		/// <summary>
		/// The stand-in never loses its connection, so there is nothing to recover in the window.
		/// </summary>
		public static void setRecoveryAllowance(int seconds) {
		}

		/// <summary>
		/// Stand-in only, not in the SDK: forgets the client and its server so a test starts afresh.
		/// </summary>
		public static void Reset() {
			instance = null;
			online.Clear();
			lobby.Clear();
			lobbySubscribers.Clear();
			rooms.Clear();
		}

		/// <summary>
		/// Stand-in only, not in the SDK: a new client, on the same server, connecting as another
		/// user (a second player); its caller pumps it with Update().
		/// </summary>
		public static WarpClient ConnectAnother(string userName) {
			WarpClient client = new WarpClient();
			client.Connect(userName);
			return client;
		}

		public void Update() {
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action answer in due) answer();
		}

		void Answer<T>(List<T> listeners, Action<T> call) {
			answers.Add(() => { foreach (T listener in listeners.ToArray()) call(listener); });
		}

		static void Notify(HashSet<string> subscribers, Action<NotifyListener> call) {
			foreach (WarpClient client in online) if (subscribers.Contains(client.user)) client.Answer(client.notifyListeners, call);
		}

		/// <summary>
		/// The code, or CONNECTION_ERROR while no user is connected.
		/// </summary>
		byte Connected(byte code) {
			return user == null ? WarpResponseResultCode.CONNECTION_ERROR : code;
		}

		Room Find(string roomId) {
			return rooms.Find(r => r.data.getId() == roomId);
		}

		static void Add<T>(List<T> listeners, T listener) {
			if (!listeners.Contains(listener)) listeners.Add(listener);
		}

		public void AddConnectionRequestListener(ConnectionRequestListener listener) {
			Add(connectionListeners, listener);
		}

		public void RemoveConnectionRequestListener(ConnectionRequestListener listener) {
			connectionListeners.Remove(listener);
		}

		public void AddZoneRequestListener(ZoneRequestListener listener) {
			Add(zoneListeners, listener);
		}

		public void RemoveZoneRequestListener(ZoneRequestListener listener) {
			zoneListeners.Remove(listener);
		}

		public void AddRoomRequestListener(RoomRequestListener listener) {
			Add(roomListeners, listener);
		}

		public void RemoveRoomRequestListener(RoomRequestListener listener) {
			roomListeners.Remove(listener);
		}

		public void AddLobbyRequestListener(LobbyRequestListener listener) {
			Add(lobbyListeners, listener);
		}

		public void RemoveLobbyRequestListener(LobbyRequestListener listener) {
			lobbyListeners.Remove(listener);
		}

		public void AddChatRequestListener(ChatRequestListener listener) {
			Add(chatListeners, listener);
		}

		public void RemoveChatRequestListener(ChatRequestListener listener) {
			chatListeners.Remove(listener);
		}

		public void AddNotificationListener(NotifyListener listener) {
			Add(notifyListeners, listener);
		}

		public void RemoveNotificationListener(NotifyListener listener) {
			notifyListeners.Remove(listener);
		}

		public void GetOnlineUsers() {
			byte result = Connected(WarpResponseResultCode.SUCCESS);
			string[] users = user != null ? online.Select(c => c.user).ToArray() : null;
			Answer(zoneListeners, l => l.onGetOnlineUsersDone(new AllUsersEvent(result, users)));
		}

		public void Connect(string userName) {
			byte result = string.IsNullOrEmpty(userName) ? WarpResponseResultCode.BAD_REQUEST : WarpResponseResultCode.SUCCESS;
			if (result == WarpResponseResultCode.SUCCESS) {
				user = userName;
				Add(online, this);
			}
			Answer(connectionListeners, l => l.onConnectDone(new ConnectEvent(result)));
		}

		/// <summary>
		/// The user leaves its rooms and the lobby (their subscribers hear of it), and goes offline.
		/// </summary>
		public void Disconnect() {
			byte result = Connected(WarpResponseResultCode.SUCCESS);
			string name = user;
			foreach (Room room in rooms) {
				if (room.joined.Remove(name)) Notify(room.subscribers, l => l.onUserLeftRoom(room.data, name));
				room.subscribers.Remove(name);
			}
			if (lobby.Remove(name)) Notify(lobbySubscribers, l => l.onUserLeftLobby(new LobbyData(), name));
			lobbySubscribers.Remove(name);
			online.Remove(this);
			user = null;
			Answer(connectionListeners, l => l.onDisconnectDone(new ConnectEvent(result)));
		}

		public void CreateRoom(string name, string owner, int maxUsers, Dictionary<string, object> tableProperties) {
			byte result = Connected(WarpResponseResultCode.SUCCESS);
			Room room = null;
			if (result == WarpResponseResultCode.SUCCESS) {
				room = new Room { data = new RoomData((rooms.Count + 1).ToString(), name, owner), maxUsers = maxUsers };
				room.properties = tableProperties != null ? new Dictionary<string, object>(tableProperties) : new Dictionary<string, object>();
				rooms.Add(room);
			}
			Answer(zoneListeners, l => l.onCreateRoomDone(new RoomEvent(result, room?.data)));
			if (room != null) Notify(lobbySubscribers, l => l.onRoomCreated(room.data));
		}

		/// <summary>
		/// An unknown room is RESOURCE_NOT_FOUND; a full one is BAD_REQUEST.
		/// </summary>
		public void JoinRoom(string roomId) {
			Room room = Find(roomId);
			byte result = Connected(room == null ? WarpResponseResultCode.RESOURCE_NOT_FOUND
				: room.joined.Count >= room.maxUsers ? WarpResponseResultCode.BAD_REQUEST : WarpResponseResultCode.SUCCESS);
			if (result == WarpResponseResultCode.SUCCESS) room.joined.Add(user);
			string name = user;
			Answer(roomListeners, l => l.onJoinRoomDone(new RoomEvent(result, room?.data)));
			if (result == WarpResponseResultCode.SUCCESS) Notify(room.subscribers, l => l.onUserJoinedRoom(room.data, name));
		}

		public void SubscribeRoom(string roomId) {
			Room room = Find(roomId);
			byte result = Connected(room == null ? WarpResponseResultCode.RESOURCE_NOT_FOUND : WarpResponseResultCode.SUCCESS);
			if (result == WarpResponseResultCode.SUCCESS) room.subscribers.Add(user);
			Answer(roomListeners, l => l.onSubscribeRoomDone(new RoomEvent(result, room?.data)));
		}

		public void GetLiveRoomInfo(string roomId) {
			Room room = Find(roomId);
			byte result = Connected(room == null ? WarpResponseResultCode.RESOURCE_NOT_FOUND : WarpResponseResultCode.SUCCESS);
			LiveRoomInfoEvent info = result == WarpResponseResultCode.SUCCESS
				? new LiveRoomInfoEvent(result, room.data, room.joined.ToArray(), new Dictionary<string, object>(room.properties))
				: new LiveRoomInfoEvent(result, room?.data, null, null);
			Answer(roomListeners, l => l.onGetLiveRoomInfoDone(info));
		}

		public void JoinLobby() {
			byte result = Connected(WarpResponseResultCode.SUCCESS);
			if (result == WarpResponseResultCode.SUCCESS) lobby.Add(user);
			string name = user;
			Answer(lobbyListeners, l => l.onJoinLobbyDone(new LobbyEvent(result)));
			if (result == WarpResponseResultCode.SUCCESS) Notify(lobbySubscribers, l => l.onUserJoinedLobby(new LobbyData(), name));
		}

		public void SubscribeLobby() {
			byte result = Connected(WarpResponseResultCode.SUCCESS);
			if (result == WarpResponseResultCode.SUCCESS) lobbySubscribers.Add(user);
			Answer(lobbyListeners, l => l.onSubscribeLobbyDone(new LobbyEvent(result)));
		}

		public void GetLiveLobbyInfo() {
			byte result = Connected(WarpResponseResultCode.SUCCESS);
			string[] users = result == WarpResponseResultCode.SUCCESS ? lobby.ToArray() : null;
			Answer(lobbyListeners, l => l.onGetLiveLobbyInfoDone(new LiveRoomInfoEvent(result, null, users, null)));
		}

		/// <summary>
		/// Goes to the room the user joined, else to the lobby; a user in neither gets BAD_REQUEST.
		/// </summary>
		public void SendChat(string message) {
			Room room = rooms.Find(r => r.joined.Contains(user));
			HashSet<string> subscribers = room != null ? room.subscribers : lobby.Contains(user) ? lobbySubscribers : null;
			byte result = Connected(subscribers != null ? WarpResponseResultCode.SUCCESS : WarpResponseResultCode.BAD_REQUEST);
			ChatEvent chat = new ChatEvent(user, message, room?.data.getId(), room == null);
			Answer(chatListeners, l => l.onSendChatDone(result));
			if (result == WarpResponseResultCode.SUCCESS) Notify(subscribers, l => l.onChatReceived(chat));
		}

		/// <summary>
		/// Only a user online can receive it, on that user's client.
		/// </summary>
		public void sendPrivateChat(string toUser, string message) {
			WarpClient to = online.Find(c => c.user == toUser);
			byte result = Connected(to != null ? WarpResponseResultCode.SUCCESS : WarpResponseResultCode.RESOURCE_NOT_FOUND);
			string sender = user;
			Answer(chatListeners, l => l.onSendPrivateChatDone(result));
			if (result == WarpResponseResultCode.SUCCESS) to.Answer(to.notifyListeners, l => l.onPrivateChatReceived(sender, message));
		}
	}
}
