// Stand-in for Photon PUN classic (a game server and its client library): one player in this
// process. Callbacks go by name to the scripts on the next frame; RPCs to All run here at once,
// RPCs to Others go to the other player, which this stand-in does not run (printed while another
// player is in the room). PhotonStandIn plays
// "another player" for the host's `opponent` command and the tests.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using StandIns;
using UnityEngine;

public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

public class PhotonPlayer { }

public class RoomOptions { public byte MaxPlayers; }

public class TypedLobby { }

public class PhotonStream { public bool isWriting; }

public class PhotonMessageInfo { }

public static class PhotonHandler
{
	// One process: there is no connection thread to keep alive.
	public static void StartFallbackSendAckThread() { }
}

public class PhotonView : MonoBehaviour
{
	public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!PhotonNetwork.offlineMode && !PhotonNetwork.inRoom) { Debug.Log("RPC " + methodName + " not sent: not in a room"); return; }
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered)
		{
			if (PhotonStandIn.OtherPlayerInRoom) Engine.Print("to the other player: " + methodName + "(" + string.Join(", ", parameters ?? new object[0]) + ")");
			return;
		}
		foreach (MonoBehaviour mb in gameObject.Scripts())
		{
			MethodInfo m = Engine.Method(mb.GetType(), methodName);
			if (m != null && m.GetCustomAttribute<PunRPC>() != null) Engine.Call(mb, methodName, parameters);
		}
	}
}

public static class PhotonNetwork
{
	static bool offline;
	public static bool offlineMode { get { return offline; } set { offline = value; if (value) PhotonStandIn.Drop(); } }
	public static bool automaticallySyncScene;
	public static int sendRate;
	public static int sendRateOnSerialize;
	public static bool connected { get; internal set; }
	public static bool inRoom { get; internal set; }
	internal static bool master;
	public static bool isMasterClient { get { return offline || (inRoom && master); } }

	public static bool ConnectUsingSettings(string gameVersion)
	{
		connected = true;
		PhotonStandIn.Queue("OnJoinedLobby");
		return true;
	}

	public static bool JoinRandomRoom()
	{
		if (!connected || inRoom) return false;
		if (PhotonStandIn.OtherPlayersRoomOpen)
		{
			PhotonStandIn.OtherPlayersRoomOpen = false;
			PhotonStandIn.OtherPlayerInRoom = true;
			inRoom = true;
			master = false;
			PhotonStandIn.Queue("OnJoinedRoom");
		}
		else PhotonStandIn.Queue("OnPhotonRandomJoinFailed", (object)new object[] { (short)32760, "No match found" });
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!connected || inRoom) return false;
		inRoom = true;
		master = true;
		PhotonStandIn.Queue("OnCreatedRoom");
		PhotonStandIn.Queue("OnJoinedRoom");
		return true;
	}

	public static bool LeaveRoom()
	{
		inRoom = false;
		master = false;
		PhotonStandIn.OtherPlayerInRoom = false;
		PhotonStandIn.Drop();
		return true;
	}

	public static void Disconnect()
	{
		LeaveRoom();
		connected = false;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (!offline && !inRoom) { Debug.Log("Instantiate " + prefabName + " refused: not in a room"); return null; }
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName), position, rotation);
	}

	public static void Destroy(GameObject targetGo) { UnityEngine.Object.Destroy(targetGo); }
}

namespace StandIns
{
	// The game server's side of the stand-in, and "another player".
	public static class PhotonStandIn
	{
		public static bool OtherPlayersRoomOpen, OtherPlayerInRoom;
		static readonly List<KeyValuePair<string, object[]>> queued = new List<KeyValuePair<string, object[]>>();

		static PhotonStandIn() { Engine.BeforeFrame += Deliver; }

		public static void Reset()
		{
			queued.Clear();
			OtherPlayersRoomOpen = OtherPlayerInRoom = false;
			PhotonNetwork.offlineMode = false;
			PhotonNetwork.Disconnect();
		}

		internal static void Queue(string callback, params object[] args) { queued.Add(new KeyValuePair<string, object[]>(callback, args)); }
		internal static void Drop() { queued.Clear(); }

		static void Deliver()
		{
			List<KeyValuePair<string, object[]>> due = queued.ToList();
			queued.Clear();
			foreach (KeyValuePair<string, object[]> call in due) Engine.Broadcast(call.Key, call.Value);
		}

		// The other player enters: into this player's room, or opens a room of its own.
		public static void OpponentJoin()
		{
			if (PhotonNetwork.inRoom && !PhotonNetwork.offlineMode)
			{
				OtherPlayerInRoom = true;
				Queue("OnPhotonPlayerConnected", new PhotonPlayer());
			}
			else OtherPlayersRoomOpen = true;
		}

		public static void OpponentLeave()
		{
			if (OtherPlayerInRoom && PhotonNetwork.inRoom)
			{
				OtherPlayerInRoom = false;
				Queue("OnPhotonPlayerDisconnected", new PhotonPlayer());
			}
			OtherPlayersRoomOpen = false;
		}
	}
}
