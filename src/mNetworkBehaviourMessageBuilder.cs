/*
 * Writes behaviour messages into one shared byte list. getBuilder clears the list and writes the
 * header, and the add methods append values with BitConverter in the order the reader must read
 * them back. Each getBuilder call wipes the previous message, so a message must be sent before the
 * next builder is requested.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class mNetworkBehaviourMessageBuilder{

	List<byte> messageData = new List<byte>(1024);

	static mNetworkBehaviourMessageBuilder  instance;

	private mNetworkBehaviourMessageBuilder (){
	}

	public static mNetworkBehaviourMessageBuilder getBuilder (ushort networkIdentity, char category){
		if (instance == null){
			instance = new mNetworkBehaviourMessageBuilder ();
		}
		instance.createData(networkIdentity,category);

		return instance;
	}

	//begining [2 byte ushort networkIdentity] [1 byte char categoryChar]
	void createData (ushort networkIdentity, char category){
		messageData.Clear ();
		messageData.AddRange(BitConverter.GetBytes(networkIdentity));
		messageData.Add((byte)category);
	}

	/// <summary>
	/// Returns the live list, not a copy; sendNetworkBehaviourMessage copies it with ToArray before
	/// sending.
	/// </summary>
	public List<byte> getMessageData (){
		return messageData;
	}

	/// <summary>
	/// Message builder section - ads data for transit.
	/// </summary>

	public mNetworkBehaviourMessageBuilder addInts (params int[] numbers){
		foreach (int number in numbers){

		messageData.AddRange(BitConverter.GetBytes(number));
		}
		return this;
	}

	public mNetworkBehaviourMessageBuilder addFloats (params float [] floats){
		foreach (float f in floats){
		messageData.AddRange(BitConverter.GetBytes(f));
		}
		return this;
	}

	public mNetworkBehaviourMessageBuilder addStrings (params string[] strings){
		foreach (string str in strings){
			messageData.AddRange(BitConverter.GetBytes(getBytesFromStr(str).Length));
			messageData.AddRange(getBytesFromStr(str));
		}
		return this;
	}

	public mNetworkBehaviourMessageBuilder addShorts (params short [] shorts){
		foreach (short sh in shorts){
		messageData.AddRange(BitConverter.GetBytes(sh));
		}
		return this;
	}

	public mNetworkBehaviourMessageBuilder addUShorts (params ushort [] shorts){
		foreach (ushort sh in shorts){
		messageData.AddRange(BitConverter.GetBytes(sh));
		}
		return this;
	}

	public mNetworkBehaviourMessageBuilder addBooleans (params bool[] booleans ){
		// At most five values fit, in bits 3 to 7, because the low three bits hold the count.
		if (booleans.Length > 5){
			throw new ArgumentException ("fuj je toho moc");
		}
		// Writing true, false, true gives 3 + 8 + 32 = 43.
		byte byteInput = (byte)booleans.Length;
		byte bitPosition = 2;
		foreach (bool b in booleans){
			bitPosition ++;
			if (b){
				byteInput += IntPow(2,bitPosition);
			}
		}
		messageData.Add(byteInput);
		return this;
	}

	static byte[] getBytesFromStr (string str){
		byte[] bytes = new byte [str.Length*sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);

		return bytes;
	}

	/// <summary>
	/// Byte arithmetic wraps silently, so IntPow(2,8) returns 0.
	/// </summary>
	public static byte IntPow (byte number, byte exponent){
		byte output = 1;
		for (byte i = 0 ; i < exponent ; i ++){
			output *= number;
		}
		return output;
	}
}
