/*
 * Packs and unpacks a fixed 20-byte record: a uint crc32 at offset 0, an 8-byte DNPHDR at 4 and a
 * ulong signature at 12. All fields go through BitConverter in the machine's byte order.
 * GetValueByBytes reads the same layout from any start offset.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CRYPTION {
	public uint crc32;			// 加密
	public DNPHDR dnphdr;
	public ulong signature;		// 签名	
	
	public CRYPTION () {
		dnphdr = new DNPHDR ();	
	}
	
	public byte[] ToBytes () {
		byte [] datas = new byte[4 + 8 + 8];
		int index = 0;
		int size = 0;
		System.BitConverter.GetBytes(crc32).CopyTo(datas, index);
		index += 4;
		dnphdr.ToBytes(out size).CopyTo(datas, index);
		index += size;
		System.BitConverter.GetBytes(signature).CopyTo(datas, index);
		return datas;
	}
	
	public static CRYPTION GetValueByBytes (byte [] bytes, int index) {
		CRYPTION cry = new CRYPTION ();
		cry.crc32 = System.BitConverter.ToUInt32(bytes, index);
		index += 4;
		cry.dnphdr = DNPHDR.GetValueByBytes(bytes, index);
		index += 4 * 2;
		cry.signature = System.BitConverter.ToUInt64(bytes, index);
		return cry;
	}
}
