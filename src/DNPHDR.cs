/*
 * Converts an 8-byte header of two ints, seqnum then paclen, to and from bytes via BitConverter in
 * the machine's byte order. ToBytes also reports the size, 8, which CRYPTION uses to advance its
 * offset.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class DNPHDR
{
	// 序列号
	public int seqnum;		

	// 数据长度	
	public int paclen;		// 包长度
	
	public DNPHDR () {
	}
	
	public byte[] ToBytes (out int size) {
		byte[] dnpdatas = new byte[4 + 4];
		int index = 0;
		System.BitConverter.GetBytes(seqnum).CopyTo(dnpdatas, index);
		index += 4;
		System.BitConverter.GetBytes(paclen).CopyTo(dnpdatas, index);					

		size = dnpdatas.Length;
		return dnpdatas;
	}
	
	public static DNPHDR GetValueByBytes (byte [] bytes, int index) {
		DNPHDR dnphdr = new DNPHDR ();
		dnphdr.seqnum = System.BitConverter.ToInt32(bytes, index);
		index += 4;
		dnphdr.paclen = System.BitConverter.ToInt32(bytes, index);		
		return dnphdr;
	}
}
