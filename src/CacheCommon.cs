/*
 * Converts primitive values and strings to byte arrays and reads them back from a shared buffer at
 * a running offset. createBuffer chooses its encoding by comparing the runtime type's full name.
 * The generic loadBuffer dispatches the same way to typed overloads, and each overload returns the
 * position just past what it read. Strings use UTF-16 and can be written at a fixed byte length,
 * so a reader must pass that same length to get them back.
 */
using System;

public class CacheCommon {
    // キャッシュ用基本クラス.キャッシュ利用して読み書きしたいデータは対応クラス用意してください.

    // 基本バッファに置き換える
	// キャッシュ用文字列はすべてUniCode(2バイト文字)使用している
	public static byte[] createBuffer(object obj, int sLength = -1)
	{
		// An unsupported type leaves this null, so callers get a null buffer rather than an
		// exception.
		byte[] buffer = null;
		if (obj == null)
		{
			// With no length given, a null becomes two zero bytes, the width of one UTF-16 char;
			// otherwise it becomes sLength zero bytes.
			if (sLength == -1 || sLength == 0)
			{
				if (obj == null)
				{
					//エラーが大きそうなのでとりあえず unicodeで処理
					buffer = new byte[2];
				}
			}
			else
			{
				buffer = new byte[sLength];
				//すべてゼロで初期化
				for (int i = 0; i < sLength; i++) { buffer[i] = (byte)0; }
			}
		}
		else if (obj.GetType().FullName == typeof(int).FullName)
		{
			buffer = System.BitConverter.GetBytes((Int32)obj);
		}
		else if (obj.GetType().FullName == typeof(Int16).FullName)
		{
			buffer = System.BitConverter.GetBytes((Int16)obj);
		}
		else if (obj.GetType().FullName == typeof(byte).FullName)
		{
			buffer = new byte[]{ (byte)obj };
		}
		else if (obj.GetType().FullName == typeof(Single).FullName)
		{
			buffer = System.BitConverter.GetBytes((Single)obj);
		}
		else if (obj.GetType().FullName == typeof(Double).FullName)
		{
			buffer = System.BitConverter.GetBytes((Double)obj);
		}
		else if (obj.GetType().FullName == typeof(string).FullName)
		{
			// Without a fixed length the string takes its natural UTF-16 size, two bytes per char,
			// so "AB" gives 4 bytes.
			if (sLength == -1 || sLength == 0)
			{
				if( ((string)obj).Length <= 0 )
					buffer = new byte[0];
				else
					//U16使用
					buffer = System.Text.Encoding.Unicode.GetBytes( (string)obj );
			}else
			{
				byte[] temp = null;
				// With a fixed length the output is always sLength bytes: "AB" with sLength 8
				// gives the 4 encoded bytes and then 4 zero bytes of padding, while a longer
				// string is cut off at sLength bytes.
				buffer = new byte[ sLength ];
				if( ((string)obj).Length <= 0 ){
					for( int i=0; i<sLength; ++i ) buffer[i] = (byte)0;
				}else{
					//U16使用
					temp = System.Text.Encoding.Unicode.GetBytes( (string)obj );
					for( int i=0; i<temp.Length && i<sLength; ++i )
						buffer[i] = temp[i];
				}
			}
		}
		else if (obj.GetType().FullName == typeof(Int64).FullName)
		{
			buffer = System.BitConverter.GetBytes((Int64)obj);
		}
		else if (obj.GetType().FullName == typeof(System.Boolean).FullName)
		{
			// BitConverter writes a Boolean as a single byte.
			buffer = System.BitConverter.GetBytes((Boolean)obj);
		}
		else if (obj.GetType().FullName == typeof(System.Char).FullName)
		{
			buffer = System.BitConverter.GetBytes((Char)obj);
		}
		else
		{
			//エラー
		}
		
		return buffer;
	}

	// バッファから指定の型を変換する
	public static T loadBuffer<T>( byte[] buf, int i_offset, int sLength, out int o_offset )
	{
        // The type is matched by its full name, and the last argument of each call below carries
        // no data: it only picks the overload with the matching return type.
        string type = typeof(T).FullName;

		// 判別できなかった時 デフォルト値返す
		object o = null;
		if (type == typeof(int).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, Int32.MaxValue);
		}
		else if (type == typeof(Int16).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, Int16.MaxValue);
		}
		else if (type == typeof(byte).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, Byte.MaxValue);
		}
		else if (type == typeof(Single).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, Single.MaxValue);
		}
		else if (type == typeof(Double).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, Double.MaxValue);
		}
		else if (type == typeof(string).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, string.Empty);
		}
		else if (type == typeof(Int64).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, Int64.MaxValue);
		}
		else if (type == typeof(Boolean).FullName)
		{
			o = loadBuffer(buf, i_offset, sLength, out o_offset, true );
		}
		else if (type == typeof(Char).FullName)
		{
			// A Char is read directly rather than through its overload, using the same two-byte
			// width.
			o =  System.BitConverter.ToChar(buf, i_offset);
			o_offset = i_offset + 2;
		}
		else
		{
			// For an unsupported T nothing is read, the offset does not advance and o stays null.
			o_offset = i_offset;
		}

        return (T)o;
	}
	
	// 上記メソッド内
	
	public static int loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, int val)
	{
        // The fixed-width overloads ignore sLength and advance by the size of their type, so reads
        // must follow the order and types used when writing.
        int res = System.BitConverter.ToInt32(buf, i_offset);
		o_offset = i_offset + 4;
		return res;
	}
	// 上記メソッド内
	public static Int16 loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, Int16 val)
	{
        Int16 res = System.BitConverter.ToInt16(buf, i_offset);
		o_offset = i_offset + 2;
		return res;
	}
	// 上記メソッド内
	public static byte loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, byte val)
	{
        byte res = buf[i_offset];
		o_offset = i_offset + 1;
		return res;
	}
	// 上記メソッド内
	public static Single loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, Single val)
	{
        Single res = System.BitConverter.ToSingle(buf, i_offset);
		o_offset = i_offset + 4;
		return res;
	}
	// 上記メソッド内
	public static Double loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, Double val)
	{
        Double res = System.BitConverter.ToDouble(buf, i_offset);
		o_offset = i_offset + 8;
		return res;
	}
	// 上記メソッド内
	public static string loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, string val)
	{
		//最後の終端文字削る
		//U16使用
		string res = (System.Text.Encoding.Unicode.GetString(buf, i_offset, sLength) + '\0').TrimEnd(new char[]{'\0'});

		o_offset = i_offset + sLength;
		return res;
	}
	// 上記メソッド内
	public static Int64 loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, Int64 val)
	{
        Int64 res = System.BitConverter.ToInt64(buf, i_offset);
		o_offset = i_offset + 8;
		return res;
	}
	// 上記メソッド内
	public static Boolean loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, Boolean val)
	{
        // A nonzero byte reads as true.
        Boolean res = System.BitConverter.ToBoolean(buf, i_offset);
		o_offset = i_offset + 1;
		return res;
	}
	// 上記メソッド内
	public static Char loadBuffer(byte[] buf, int i_offset, int sLength, out int o_offset, Char val)
	{
        Char res = System.BitConverter.ToChar(buf, i_offset);
		o_offset = i_offset + 2;
		return res;
	}
}
