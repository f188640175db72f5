/*
 * Tests AppWarp flowgraph nodes against the WarpClient. The constructor resets the client, and
 * Online builds a graph whose AppWarp node has connected a user. Further users come from
 * WarpClient.ConnectAnother. Answers arrive only when the client is pumped, either by the AppWarp
 * node during Steps or by a direct Update call. Probes record node outputs and Heard proxies
 * record listener callbacks, so each test compares what fired, and in what order, with an expected
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.warp;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGraph;

namespace Game.Tests {
	public class WarpNodeTests : EngineTest {
		/// <summary>
		/// xUnit builds a new instance for each test, so each test starts from a freshly reset
		/// client.
		/// </summary>
		public WarpNodeTests() {
			WarpClient.Reset();
		}

		/// <summary>
		/// A listener of any warp kind that records each callback as its name and the names and
		/// text it carries (a chat's sender, message and place).
		/// </summary>
		public class Heard : DispatchProxy {
			public readonly List<string> seen = new List<string>();

			/// <summary>
			/// Create&lt;T, Heard&gt; returns a T whose calls all go to Invoke. That object is also
			/// a Heard, so after add registers it, the same object is returned as the record.
			/// </summary>
			public static Heard On<T>(Action<T> add) {
				T listener = Create<T, Heard>();
				add(listener);
				return (Heard)(object)listener;
			}

			protected override object Invoke(MethodInfo method, object[] args) {
				// A chat event becomes its sender, its message and "lobby" or its location id; an
				// all-users event becomes its user names. Each callback must carry at least one
				// argument. Only string arguments are kept, after the method name and joined by
				// spaces, e.g. "onChatReceived ann hi lobby".
				if (args[0] is ChatEvent chat) args = new object[] { chat.getSender(), chat.getMessage(), chat.isLocationLobby() ? "lobby" : chat.getLocationId() };
				if (args[0] is AllUsersEvent users) args = users.getUserNames();
				seen.Add(string.Join(" ", args.OfType<string>().Prepend(method.Name)));
				return null;
			}
		}

		/// <summary>
		/// A graph whose AppWarp node (which pumps the client) has connected the user.
		/// </summary>
		static Flowgraph Online(string user) {
			Flowgraph graph = TestGraph.New();
			AppWarp warp = graph.AddNode(new AppWarp());
			Connect connect = graph.AddNode(new Connect { UserName = user });
			// Connect runs once the AppWarp node reports OnInitialized, and two steps are enough
			// for the sign-in answer.
			graph.Link(warp, "OnInitialized", connect, "Sync");
			warp.Init();
			Steps(2);
			return graph;
		}

		[Fact]
		public void J11_ConnectSignsInOnceAndDisconnectSignsOut() {
			Flowgraph graph = TestGraph.New();
			AppWarp warp = graph.AddNode(new AppWarp());
			Connect connect = graph.AddNode(new Connect { UserName = "ann" });
			Connect again = graph.AddNode(new Connect { UserName = "ann" });
			Disconnect disconnect = graph.AddNode(new Disconnect());
			graph.Link(warp, "OnInitialized", connect, "Sync");
			// The second Connect runs while the user is already signed in and still reports
			// OnConnected one step later; Disconnect answers one step after that.
			graph.Link(connect, "OnConnected", again, "Sync");
			graph.Link(again, "OnConnected", disconnect, "Sync");
			Probe connected = graph.Watch(connect, "OnConnected");
			Probe online = graph.Watch(again, "OnConnected");
			Probe disconnected = graph.Watch(disconnect, "OnDisconnected");

			warp.Init();
			Steps(2);
			Assert.Single(connected.seen);
			Steps(1);
			Assert.Single(online.seen);
			Steps(1);
			Assert.Single(disconnected.seen);
		}

		[Fact]
		public void J11_TwoUsersAreOnlineAtOnceAndOnesDisconnectLeavesTheOther() {
			Flowgraph graph = Online("ann");
			Disconnect disconnect = graph.AddNode(new Disconnect());
			WarpClient bob = WarpClient.ConnectAnother("bob");
			Heard online = Heard.On<ZoneRequestListener>(bob.AddZoneRequestListener);

			// Bob's two requests are answered on his Update, each listing who was online when it
			// was made: ann and bob before ann's disconnect, and bob alone after it.
			bob.GetOnlineUsers();
			disconnect.Sync();
			bob.GetOnlineUsers();
			bob.Update();

			Assert.Equal(new[] { "onGetOnlineUsersDone ann bob", "onGetOnlineUsersDone bob" }, online.seen);
		}

		[Fact]
		public void J11_ConnectFailsForAnEmptyNameAndWithoutAnswers() {
			Flowgraph graph = TestGraph.New();
			AppWarp warp = graph.AddNode(new AppWarp());
			Connect nameless = graph.AddNode(new Connect { UserName = "" });
			graph.Link(warp, "OnInitialized", nameless, "Sync");
			Probe refused = graph.Watch(nameless, "OnConnectionFailed");
			warp.Init();
			// An empty name fails within the two steps.
			Steps(2);
			Assert.Single(refused.seen);

			// Without the AppWarp node nothing pumps the client, so no answer arrives.
			graph.nodes.Remove(warp);
			Connect unanswered = graph.AddNode(new Connect { UserName = "ann" });
			Probe timedOut = graph.Watch(unanswered, "OnConnectionFailed");
			unanswered.Sync();
			// The failure does not come within 49 steps but does come by 51.
			Steps(49);
			Assert.Empty(timedOut.seen);
			Steps(2);
			Assert.Single(timedOut.seen);
		}

		[Fact]
		public void J12_LobbyNodesJoinSubscribeAndListTheJoinedUsers() {
			Flowgraph graph = Online("ann");
			JoinLobby join = graph.AddNode(new JoinLobby());
			SubscribeLobby subscribe = graph.AddNode(new SubscribeLobby());
			RequestLobbyInfo info = graph.AddNode(new RequestLobbyInfo());
			graph.Link(join, "OnJoined", subscribe, "Sync");
			graph.Link(subscribe, "OnSubscribed", info, "Sync");
			Probe listed = graph.Watch(info, "OnFinished", info, "Info");

			// Joining leads to subscribing and then to the lobby info; three steps bring a list
			// holding only ann.
			join.Sync();
			Steps(3);

			Assert.Equal(new object[] { new[] { "ann" } }, listed.seen);
		}

		[Fact]
		public void J13_PvPRoomIsCreatedJoinedAndReadBackAndAnUnknownRoomFails() {
			Flowgraph graph = Online("ann");
			StringMy invader = graph.AddNode(new StringMy { value = "ann" });
			StringMy target = graph.AddNode(new StringMy { value = "bob" });
			CreatePvPRoomData data = graph.AddNode(new CreatePvPRoomData());
			CreateRoom create = graph.AddNode(new CreateRoom { RoomName = "duel", RoomOwner = "ann", RoomUsers = 2 });
			JoinRoom join = graph.AddNode(new JoinRoom());
			SubscribeRoom subscribe = graph.AddNode(new SubscribeRoom());
			GetLiveRoomInfo live = graph.AddNode(new GetLiveRoomInfo());
			GetPvPRoomData pvp = graph.AddNode(new GetPvPRoomData());
			JoinRoom lost = graph.AddNode(new JoinRoom());
			graph.Link(invader, "Value", data, "invaderId");
			graph.Link(target, "Value", data, "targetId");
			graph.Link(data, "Sync", create, "Sync");
			graph.Link(data, "RoomData", create, "RoomData");
			graph.Link(create, "OnRoomCreated", join, "Sync");
			graph.Link(join, "OnJoined", subscribe, "Sync");
			graph.Link(subscribe, "OnSubscribed", live, "Sync");
			graph.Link(live, "OnFinished", pvp, "Sync");
			// Every room node takes the RoomID that CreateRoom outputs.
			foreach (Node node in new Node[] { join, subscribe, live, pvp }) graph.Link(create, "RoomID", node, "RoomID");
			Probe invaders = graph.Watch(pvp, "OnFinished", pvp, "invaderId");
			Probe targets = graph.Watch(pvp, "OnFinished", pvp, "targetId");
			Probe failed = graph.Watch(lost, "OnJoinFailed");

			// Five steps carry the data through creating, joining, subscribing and live info to
			// the PvP read-back, which returns ann as invader and bob as target. The JoinRoom
			// given no room id fails within one step.
			data.Sync();
			Steps(5);
			lost.Sync();
			Steps(1);

			Assert.Equal(new object[] { "ann" }, invaders.seen);
			Assert.Equal(new object[] { "bob" }, targets.seen);
			Assert.Single(failed.seen);
		}

		[Fact]
		public void J13_RoomListenerSeesRoomsCreatedAndAnotherUserJoiningAndLeaving() {
			Flowgraph graph = Online("ann");
			SubscribeLobby lobby = graph.AddNode(new SubscribeLobby());
			RoomLiestener listener = graph.AddNode(new RoomLiestener());
			CreateRoom create = graph.AddNode(new CreateRoom { RoomName = "duel", RoomOwner = "ann", RoomUsers = 2 });
			SubscribeRoom subscribe = graph.AddNode(new SubscribeRoom());
			graph.Link(lobby, "OnSubscribed", create, "Sync");
			graph.Link(create, "OnRoomCreated", subscribe, "Sync");
			graph.Link(create, "RoomID", subscribe, "RoomID");
			Probe created = graph.Watch(listener, "OnRoomCreaded", listener, "UserName");
			Probe joined = graph.Watch(listener, "OnUserJoinedRoom", listener, "UserName");
			Probe left = graph.Watch(listener, "OnUserLeftRoom", listener, "UserName");

			// The listener starts before the room exists. Bob joins the created room by its id and
			// disconnects, and one step reports both to the listener.
			listener.Sync();
			lobby.Sync();
			Steps(3);
			WarpClient bob = WarpClient.ConnectAnother("bob");
			bob.JoinRoom((string)create.getValue("RoomID"));
			bob.Disconnect();
			Steps(1);

			Assert.Equal(new object[] { "ann" }, created.seen);
			Assert.Equal(new object[] { "bob" }, joined.seen);
			Assert.Equal(new object[] { "bob" }, left.seen);
		}

		[Fact]
		public void J14_ChatAndLobbyNewsReachTheLobbysSubscribersAndPrivateChatOnlyItsAddressee() {
			Flowgraph graph = Online("ann");
			WarpClient bob = WarpClient.ConnectAnother("bob");
			// Bob subscribes to the lobby first, so he hears ann join, chat and leave.
			bob.SubscribeLobby();
			Heard annHeard = Heard.On<NotifyListener>(WarpClient.GetInstance().AddNotificationListener);
			Heard bobHeard = Heard.On<NotifyListener>(bob.AddNotificationListener);
			JoinLobby join = graph.AddNode(new JoinLobby());
			StringMy message = graph.AddNode(new StringMy { value = "hi" });
			StringMy online = graph.AddNode(new StringMy { value = "bob" });
			StringMy offline = graph.AddNode(new StringMy { value = "cid" });
			ChatSender chat = graph.AddNode(new ChatSender());
			ChatSenderPrivate toOnline = graph.AddNode(new ChatSenderPrivate());
			ChatSenderPrivate toOffline = graph.AddNode(new ChatSenderPrivate());
			Disconnect disconnect = graph.AddNode(new Disconnect());
			graph.Link(join, "OnJoined", chat, "Sync");
			graph.Link(message, "Value", chat, "Message");
			graph.Link(online, "Value", toOnline, "UserName");
			graph.Link(message, "Value", toOnline, "Message");
			graph.Link(offline, "Value", toOffline, "UserName");
			// A failed private send to cid, who never connected, disconnects ann; bob sees that as
			// her leaving the lobby.
			graph.Link(toOffline, "OnSendFailed", disconnect, "Sync");
			Probe sent = graph.Watch(chat, "OnMessageSent");
			Probe whispered = graph.Watch(toOnline, "OnMessageSent");
			Probe failed = graph.Watch(toOffline, "OnSendFailed");

			join.Sync();
			Steps(2);
			toOnline.Sync();
			Steps(1);
			toOffline.Sync();
			Steps(1);
			// Bob's Update delivers his notifications in order, and ann's own listener hears none
			// of them.
			bob.Update();

			Assert.Single(sent.seen);
			Assert.Single(whispered.seen);
			Assert.Single(failed.seen);
			Assert.Empty(annHeard.seen);
			Assert.Equal(new[] { "onUserJoinedLobby ann", "onChatReceived ann hi lobby", "onPrivateChatReceived ann hi", "onUserLeftLobby ann" }, bobHeard.seen);
		}
	}
}
