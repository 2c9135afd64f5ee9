/*
 * Sends commands across the network as serialized objects. The sender turns an
 * mNetworkRunnableMessage subclass into bytes with BinaryFormatter. The receiver rebuilds the
 * object and calls runMessage, which acts on singletons such as mGameController,
 * mCoopGameController and mCloningManager. On deserialization, each type named in the stream goes
 * through a binder that accepts only a fixed set of types, so any new field type in a message must
 * meet those rules. mCoopGameConnectionHandler adds nothing to mGameConnectionHandler.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class mCoopGameConnectionHandler : mGameConnectionHandler{
}

[Serializable]
public abstract class mNetworkRunnableMessage{

	public static mNetworkRunnableMessage constructMessage(byte[] data){
		// The cast throws InvalidCastException if the bytes hold an object that is not a runnable
		// message.
		return (mNetworkRunnableMessage)ByteArrayToObject(data);
	}

	public static byte[] deconstructMessage(mNetworkRunnableMessage message){
		return ObjectToByteArray(message);
	}

	private static byte[] ObjectToByteArray(System.Object obj){
		if(obj == null)
			throw new ArgumentException();
		
		var bf = new BinaryFormatter();
		var ms = new MemoryStream();
		bf.Serialize(ms, obj);
		
		return ms.ToArray();
	}
	
	private static System.Object ByteArrayToObject(Byte[] arrBytes){
		var memStream = new MemoryStream();
		var binForm = new BinaryFormatter();
		binForm.Binder = new RunnableMessageBinder();
		memStream.Write(arrBytes,0,arrBytes.Length);
		// Write leaves the stream position at the end, so the seek back to the start is needed
		// before Deserialize can read anything.
		memStream.Seek(0,SeekOrigin.Begin);
		var obj = binForm.Deserialize(memStream);

		return obj;
	}

	public abstract void runMessage();

	private sealed class RunnableMessageBinder : SerializationBinder{

		public override Type BindToType(string assemblyName, string typeName){
			// throwOnError is false, so a name that cannot be resolved comes back null and is
			// rejected with the same SerializationException as a disallowed type.
			var type = Type.GetType(typeName + ", " + assemblyName, false);
			if (type == null || !isAllowed(type)){
				throw new SerializationException("Type not allowed in runnable messages: " + typeName);
			}
			return type;
		}

		/// <summary>
		/// Checks are recursive. List&lt;int&gt; passes because int is primitive and List&lt;&gt;
		/// lives in the core library's System.Collections.Generic. Dictionary&lt;string, Action&gt;
		/// fails on its delegate argument. Arrays are judged by their element type.
		/// </summary>
		static bool isAllowed(Type type){
			if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder"){
				return false;
			}
			if (type.HasElementType){
				return isAllowed(type.GetElementType());
			}
			if (type.IsGenericType){
				foreach (var argument in type.GetGenericArguments()){
					if (!isAllowed(argument)) return false;
				}
				var definition = type.GetGenericTypeDefinition();
				return definition == typeof(Nullable<>) || isAllowedDefinition(definition);
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)){
				return true;
			}
			return isAllowedDefinition(type);
		}

		static bool isAllowedDefinition(Type type){
			// Any type from the assembly that defines mNetworkRunnableMessage is allowed, which
			// covers the message classes and field types declared there.
			if (type.Assembly == typeof(mNetworkRunnableMessage).Assembly){
				return true;
			}
			return type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic";
		}
	}

}

[Serializable]
public sealed class mRunnableMessageUnitRecording : mNetworkRunnableMessage{

	UnitMovementsRecord recording;

	bool fromHost;

	public mRunnableMessageUnitRecording(UnitMovementsRecord recording, bool host){
		this.recording = recording;

		fromHost = host;
	}

	public override void runMessage(){

		// The recording is added before the coop controller is told, and the cast throws if the
		// current controller is not an mCoopGameController.
		mCloningManager.instance.addRecording(recording,fromHost);
		((mCoopGameController)mGameController.instance).coplayerDiedAndSynced();
	}
}

[Serializable]
public class mRunnableMessageUnitSpawn : mNetworkRunnableMessage{

	int unitId;
	bool host;

	public mRunnableMessageUnitSpawn (int unitId, bool host){
		this.unitId = unitId;
		this.host = host;
	}

	public override void runMessage(){
		mGameController.instance.spawnUnit(unitId,host);
	}
}

[Serializable]
public class mRunnableMessageUnitSelected : mNetworkRunnableMessage{

	int unitId;

	bool host;

	public mRunnableMessageUnitSelected (int unitId, bool host){
		this.unitId = unitId;

		this.host = host;
	}

	public override void runMessage(){
		// Turns the sender's host flag into "is it me": a message sent with host true counts as
		// local on the hosting peer and as remote on the other peer.
		mGameController.instance.unitSelected(ConnectionController.getInstance().isHost() == host,unitId);
	}
}

[Serializable]
public class mRunnableMessageCoopCloningStart : mNetworkRunnableMessage{

	public override void runMessage(){
		mCoopGameController.getInstance().startCloning();
	}
}

[Serializable]
public class mCoopGameRestartedRunnableMessage : mNetworkRunnableMessage{

	public override void runMessage(){
		mCoopGameController.getInstance().otherPlayerRestarted();
	}
}
