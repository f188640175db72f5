using com.shephertz.app42.gaming.multiplayer.client;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.warp;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class WarpNodeTests : EngineTest {
		public WarpNodeTests() {
			WarpClient.Reset();
		}

		static void Steps(int frames) {
			for (int i = 0; i < frames; i++) EngineLoop.Step(0.1f);
		}

		/// <summary>
		/// A graph whose AppWarp node (which pumps the client) has connected the user.
		/// </summary>
		static Flowgraph Online(string user) {
			Flowgraph graph = TestGraph.New();
			AppWarp warp = graph.AddNode(new AppWarp());
			Connect connect = graph.AddNode(new Connect { UserName = user });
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
		public void J11_ConnectFailsForAnEmptyNameAndWithoutAnswers() {
			Flowgraph graph = TestGraph.New();
			AppWarp warp = graph.AddNode(new AppWarp());
			Connect nameless = graph.AddNode(new Connect { UserName = "" });
			graph.Link(warp, "OnInitialized", nameless, "Sync");
			Probe refused = graph.Watch(nameless, "OnConnectionFailed");
			warp.Init();
			Steps(2);
			Assert.Single(refused.seen);

			// Without the AppWarp node nothing pumps the client, so no answer arrives.
			graph.nodes.Remove(warp);
			Connect unanswered = graph.AddNode(new Connect { UserName = "ann" });
			Probe timedOut = graph.Watch(unanswered, "OnConnectionFailed");
			unanswered.Sync();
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
			foreach (Node node in new Node[] { join, subscribe, live, pvp }) graph.Link(create, "RoomID", node, "RoomID");
			Probe invaders = graph.Watch(pvp, "OnFinished", pvp, "invaderId");
			Probe targets = graph.Watch(pvp, "OnFinished", pvp, "targetId");
			Probe failed = graph.Watch(lost, "OnJoinFailed");

			data.Sync();
			Steps(5);
			lost.Sync();
			Steps(1);

			Assert.Equal(new object[] { "ann" }, invaders.seen);
			Assert.Equal(new object[] { "bob" }, targets.seen);
			Assert.Single(failed.seen);
		}

		[Fact]
		public void J13_RoomListenerSeesRoomsCreatedAndUsersJoiningAndLeaving() {
			Flowgraph graph = Online("ann");
			SubscribeLobby lobby = graph.AddNode(new SubscribeLobby());
			RoomLiestener listener = graph.AddNode(new RoomLiestener());
			CreateRoom create = graph.AddNode(new CreateRoom { RoomName = "duel", RoomOwner = "ann", RoomUsers = 2 });
			SubscribeRoom subscribe = graph.AddNode(new SubscribeRoom());
			JoinRoom join = graph.AddNode(new JoinRoom());
			Disconnect disconnect = graph.AddNode(new Disconnect());
			graph.Link(lobby, "OnSubscribed", create, "Sync");
			graph.Link(create, "OnRoomCreated", subscribe, "Sync");
			graph.Link(subscribe, "OnSubscribed", join, "Sync");
			graph.Link(join, "OnJoined", disconnect, "Sync");
			graph.Link(create, "RoomID", subscribe, "RoomID");
			graph.Link(create, "RoomID", join, "RoomID");
			Probe created = graph.Watch(listener, "OnRoomCreaded", listener, "UserName");
			Probe joined = graph.Watch(listener, "OnUserJoinedRoom", listener, "UserName");
			Probe left = graph.Watch(listener, "OnUserLeftRoom", listener, "RoomID");

			listener.Sync();
			lobby.Sync();
			Steps(6);

			Assert.Equal(new object[] { "ann" }, created.seen);
			Assert.Equal(new object[] { "ann" }, joined.seen);
			Assert.Equal(new object[] { create.getValue("RoomID") }, left.seen);
		}

		[Fact]
		public void J14_ChatGoesToTheLobbyAndPrivatelyToUsersOnline() {
			Flowgraph graph = Online("ann");
			JoinLobby join = graph.AddNode(new JoinLobby());
			StringMy message = graph.AddNode(new StringMy { value = "hi" });
			StringMy self = graph.AddNode(new StringMy { value = "ann" });
			StringMy offline = graph.AddNode(new StringMy { value = "bob" });
			ChatSender chat = graph.AddNode(new ChatSender());
			ChatSenderPrivate toSelf = graph.AddNode(new ChatSenderPrivate());
			ChatSenderPrivate toOffline = graph.AddNode(new ChatSenderPrivate());
			graph.Link(join, "OnJoined", chat, "Sync");
			graph.Link(message, "Value", chat, "Message");
			graph.Link(self, "Value", toSelf, "UserName");
			graph.Link(offline, "Value", toOffline, "UserName");
			Probe sent = graph.Watch(chat, "OnMessageSent");
			Probe whispered = graph.Watch(toSelf, "OnMessageSent");
			Probe failed = graph.Watch(toOffline, "OnSendFailed");

			join.Sync();
			Steps(2);
			Assert.Single(sent.seen);

			toSelf.Sync();
			Steps(1);
			Assert.Single(whispered.seen);
			toOffline.Sync();
			Steps(1);
			Assert.Single(failed.seen);
		}
	}
}
