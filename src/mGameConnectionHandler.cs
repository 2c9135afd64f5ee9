/*
 * Passes event code 2 traffic to the mNetworkBehaviour dispatcher, can drop that incoming traffic
 * on request, and tells the game controller when the other player disconnects.
 */
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

public abstract class mGameConnectionHandler : mNetworkConnectionHandler{

	bool stopBehaviourMessages = false;

	public override void handleMessage (byte[] data, byte eventCode, bool reliable){
		base.handleMessage (data, eventCode, reliable);

		switch (eventCode){
		case 2:
			// While disabled, incoming behaviour messages are dropped, not queued.
			if (!stopBehaviourMessages){
				// The payload is read from offset 0, where the receiver id starts.
				mNetworkBehaviour.processNetworkBehaviourMessage(mNetworkBehaviourMessage.createMessage(data,reliable,0));
			}
			break;
		}
	}

	public override void onDisconnect (string reason){
		base.onDisconnect (reason);

		mGameController.instance.otherPlayerDisconnected ();
	}

	public void setBehaviourMessagesEnabled(bool enabled){
		stopBehaviourMessages = !enabled;
	}

	public void sendBehaviourMessage (byte[] data, bool reliable, bool toAll){
		if (toAll){
			ConnectionController.getInstance().SendMessageToAll(reliable, 2,data);
		}else{
			ConnectionController.getInstance().SendMessageToOtherPlayer(reliable, 2, data);
		}
	}
}
