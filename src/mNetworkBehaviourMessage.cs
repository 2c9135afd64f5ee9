/*
 * Reads messages written by mNetworkBehaviourMessageBuilder: a 2 byte receiver id, a 1 byte
 * category, then values read one after another by a moving readPosition. The getters must
 * therefore be called in the order the values were added. Instances come from a pool of 1023
 * reused in a ring, and each reuse resets the position and the boolean state, so a message must
 * not be kept after it is handled.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public sealed class mNetworkBehaviourMessage{

	ushort destinationNetworkIdentity;
	char categoryChar;
	int readPosition;

	byte[] data;

	bool reliable;

	static int currentMessage;

	const int POOL_SIZE = 1023;

	static List<mNetworkBehaviourMessage > messagePool = new List<mNetworkBehaviourMessage>();

	private mNetworkBehaviourMessage (){}

	static void constructMessage (mNetworkBehaviourMessage message,byte []data, bool reliable, ushort offset){
		message.changeData (data,offset);
		// Clearing the boolean state stops a pooled instance from continuing a boolean byte left
		// over from its last use.
		message.currentBoolData = 0;
		message.destinationNetworkIdentity = BitConverter.ToUInt16(data,message.readPosition);
		message.readPosition+= 2;
		message.categoryChar = (char)data[message.readPosition];
		message.readPosition +=1;

		message.reliable = reliable;
	}

	public bool isReliable(){
		return reliable;
	}

	void changeData (byte[] data, ushort offset){
		this.data = data;
		readPosition = offset;
	}
	
	static string getStrFromBytes(byte[] bytes,int offset , int length){
		var chars = new char[length/sizeof(char)];
		System.Buffer.BlockCopy(bytes, offset, chars, 0, length);
		
		return new string(chars);
	}

	/// <summary>
	/// Getting sections - used when message needs to be parsed to information.
	/// </summary>

	public ushort getReceiverNetworkIdentity(){
		return destinationNetworkIdentity;
	}

	public char getCategory(){
		return categoryChar;
	}

	byte currentBoolData;

	byte currentBoolDataPosition;

	public bool getNextBoolean(){
		// A boolean byte keeps its count in the low 3 bits, so it is nonzero whenever it holds at
		// least one value, and 0 here means a new byte must be read.
		if (currentBoolData == 0){
			currentBoolData = data[readPosition];
			currentBoolDataPosition = 0;
			readPosition ++;
		}

		// For byte 43 (count 3, bits 3 and 5 set), three reads give true, false, true, and the
		// third read resets currentBoolData.
		bool realBool = getBytePositionValue(currentBoolData,(byte)(currentBoolDataPosition+3));
		currentBoolDataPosition ++;
		if (currentBoolDataPosition >= currentBoolData%8){
			currentBoolData = 0;
		}
		return realBool;
	}

	bool getBytePositionValue (byte data, byte position){
		// Position 7 skips the modulo because 2^8 wraps to 0 in a byte and would cause a division
		// by zero.
		if (position < 7){

			data %= mNetworkBehaviourMessageBuilder.IntPow(2,(byte)(position + 1));
		}
		if (position > 0){

			// Keeps only the bit at position: for 43 at position 4, 43 % 32 is 11, and 11 - 11 %
			// 16 is 0, so the result is false.
			data = (byte)(data - data% mNetworkBehaviourMessageBuilder.IntPow(2,position) );
		}
		if (data == 0){
			return false;
		}
		return true;
	}

	public float getNextFloat(){
		readPosition += sizeof(float);

		return BitConverter.ToSingle(data,readPosition-sizeof(float));
	}


	public short getNextShort(){
		readPosition += sizeof(short);
		
		return BitConverter.ToInt16(data,readPosition-sizeof(short));
	}

	public ushort getNextUShort(){
		readPosition += sizeof(ushort);
		
		return BitConverter.ToUInt16(data,readPosition-sizeof(ushort));
	}

	public int getNextInt(){
		readPosition += sizeof(int);

		return BitConverter.ToInt32(data,readPosition-sizeof(int));
	}

	public string getNextString (){
		// The length prefix counts bytes at two per UTF-16 char, so "ab" has prefix 4.
		int length = BitConverter.ToInt32(data,readPosition);
		readPosition += sizeof (int);
		string returnedString = getStrFromBytes(data, readPosition, length);
		readPosition += length;

		return returnedString;
	}

	/// <summary>
	/// Message creation section - uses internal message pool.
	/// Flips through pooled instances.
	/// </summary>

	public static mNetworkBehaviourMessage createMessage (byte[] data, bool reliable,ushort offset){
		mNetworkBehaviourMessage message;
		// The first 1023 calls grow the pool and call 1024 wraps to index 0, so each message
		// object is overwritten 1023 messages later.
		if (messagePool.Count < POOL_SIZE){
			message = addMessageToPool();
		}else if (currentMessage < POOL_SIZE){
			message = messagePool[currentMessage];
		}else{
			currentMessage = 0;
			message = messagePool[currentMessage];
		}
		currentMessage ++;

		constructMessage(message,data,reliable,offset);
		return message;
	}

	static mNetworkBehaviourMessage addMessageToPool(){
		var message = new mNetworkBehaviourMessage();
		messagePool.Add(message);
		return message;
	}

	public override string ToString (){
		string dataString = string.Empty;
		for (int i = readPosition; i < data.Length ; i++) {
			dataString += data[i].ToString();
		}
		return "destination " + destinationNetworkIdentity + ", category " + categoryChar + ", data " + dataString;
	}
}
