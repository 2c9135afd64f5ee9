/*
 * Base for components that exchange byte messages across the network. On Awake, each one registers
 * under a ushort id in a static SortedList, and incoming messages are dispatched by id to
 * receiveNetworkMessage. Outgoing messages are built with the shared builder and sent through the
 * game controller's connection. Authority goes to the host unless setLocalAuthority is called.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class mNetworkBehaviour : MonoBehaviour{

	private static SortedList<ushort,mNetworkBehaviour> instances = new SortedList<ushort, mNetworkBehaviour>(1024);

	private static ushort lastNetworkIdentity;

	[SerializeField,HideInInspector]
	private ushort networkIdentity ;

	bool localAuthority;

	bool hostAuthority = true;

	protected virtual void Awake (){
		// Id 0 means unassigned. A serialized nonzero id is kept if its slot is free or its
		// previous owner was destroyed (Unity's == null); otherwise a fresh counter value is used.
		if (networkIdentity == 0){
			networkIdentity = ++lastNetworkIdentity;
		}
		if (!instances.ContainsKey(networkIdentity)){
			instances.Add (networkIdentity,this);
		}else if (instances[networkIdentity] == null){
			instances[networkIdentity] = this;
		}else{
			networkIdentity = ++lastNetworkIdentity;
			instances.Add(networkIdentity,this);
		}
	}

	/// <summary>
	/// Sets the field only; the registry entry made in Awake stays under the old id.
	/// </summary>
	public void setNetworkIdentity (ushort ident){
		networkIdentity = ident;
	}

	void sendNetworkBehavMessage (byte[] data, bool reliable, bool toAll){
		if (networkIdentity == 0){
			throw new Exception ("Unlisted network behaviour cannot send messages");
		}
		mGameController.instance.GameConnection.sendBehaviourMessage(data,reliable,toAll);
	}

	/// <summary>
	/// Afterwards the id is 0, so sending throws and messages for the old id are no longer
	/// delivered here.
	/// </summary>
	protected void disableNetworking (){
		Debug.Log (gameObject.name + " disabling behaviour " + networkIdentity  + ", instances - " + instances.Count);
		if (networkIdentity == 0) return;

		instances.Remove(networkIdentity);
		networkIdentity = 0 ;

		Debug.Log (gameObject.name + " disabled behaviour, instances - " + instances.Count);
	}
	private static mNetworkBehaviour findBehaviour(ushort networkIdentity){
		return instances [networkIdentity];
	}

	/// <summary>
	/// Messaging section - gets messages trough static methods, category chars first argument of messages.
	/// </summary>

	public static void processNetworkBehaviourMessage(mNetworkBehaviourMessage message){
		// A missing or destroyed receiver makes a reliable message throw, while an unreliable one
		// is silently dropped.
		if (!instances.ContainsKey(message.getReceiverNetworkIdentity()) || instances[message.getReceiverNetworkIdentity()] == null){
			if (message.isReliable()){
				throw new Exception ("ELECU behavNotFound2 rel: " + message.getReceiverNetworkIdentity());
			}
			return;
		}
		findBehaviour(message.getReceiverNetworkIdentity()).receiveNetworkMessage(message);
	}

	protected  abstract void receiveNetworkMessage(mNetworkBehaviourMessage message);

	/// <summary>
	/// Any call turns off the host fallback for good, so setLocalAuthority(false) leaves this peer
	/// with no authority even when it is host.
	/// </summary>
	public void setLocalAuthority(bool on){
		localAuthority = on;
		hostAuthority = false;
	}

	public bool hasAuthority(){
		if (localAuthority) return true;
		if (hostAuthority && ConnectionController.getInstance().isHost()) return true;

		return false;
	}

	/// <summary>
	/// Writing messages to send section, using message builder.
	/// </summary>
	protected void sendNetworkBehaviourMessage(mNetworkBehaviourMessageBuilder builder,bool reliable = true, bool toAll = false){
		sendNetworkBehavMessage(builder.getMessageData().ToArray(),reliable, toAll);
	}

	protected mNetworkBehaviourMessageBuilder getBehaviourMessageBuilder(char category){
		return mNetworkBehaviourMessageBuilder.getBuilder(networkIdentity,category);
	}

	/// <summary>
	/// Called from clearGameState, so ids restart at 1 in the next game.
	/// </summary>
	protected static void clearState(){
		instances = new SortedList<ushort, mNetworkBehaviour>(1024);
		lastNetworkIdentity = 0;
	}
}
