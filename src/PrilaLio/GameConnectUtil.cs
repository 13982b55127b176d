using System;
using System.Text;

namespace PrilaLio
{
	/// <summary>
	/// 通信パケットの変換処理
	/// The e_*2byte encoders write one field at off and return the number of bytes written; the
	/// d_byte2* decoders read one field at off. Numbers are little-endian: byte 1, short 2, int 4
	/// bytes. A string is a 4-byte length followed by that many UTF-8 bytes (a null string is sent
	/// as length 0).
	/// </summary>
	public class GameConnectUtil
	{
		// 書き込み先の確認
		// A field that does not fit below size throws, so no request goes out cut short.
		private static void checkWrite( byte[] pDat, int off, int size, int len )
		{
			if( off < 0 || len > Math.Min( size, pDat.Length ) - off ) {
				throw new IndexOutOfRangeException();
			}
		}

		// 読み出し元の確認
		// A field past size (or past the buffer) throws, so an answer shorter than its layout
		// is not decoded.
		private static void checkRead( byte[] pDat, int off, int size, int len )
		{
			if( off < 0 || len > Math.Min( size, pDat.Length ) - off ) {
				throw new IndexOutOfRangeException();
			}
		}

		public static int e_byte2byte( byte[] pDat, int off, int size, byte val )
		{
			checkWrite( pDat, off, size, 1 );
			pDat[off] = val;
			return 1;
		}

		public static int e_short2byte( byte[] pDat, int off, int size, short val )
		{
			checkWrite( pDat, off, size, 2 );
			pDat[off] = (byte)val;
			pDat[off + 1] = (byte)( val >> 8 );
			return 2;
		}

		public static int e_int2byte( byte[] pDat, int off, int size, int val )
		{
			checkWrite( pDat, off, size, 4 );
			pDat[off] = (byte)val;
			pDat[off + 1] = (byte)( val >> 8 );
			pDat[off + 2] = (byte)( val >> 16 );
			pDat[off + 3] = (byte)( val >> 24 );
			return 4;
		}

		public static int e_string2byte( byte[] pDat, int off, int size, string val )
		{
			byte[] b = ( val == null ) ? new byte[0] : Encoding.UTF8.GetBytes( val );
			checkWrite( pDat, off, size, 4 + b.Length );
			off += e_int2byte( pDat, off, size, b.Length );
			Buffer.BlockCopy( b, 0, pDat, off, b.Length );
			return 4 + b.Length;
		}

		public static byte d_byte2byte( byte[] pDat, int off, int size )
		{
			checkRead( pDat, off, size, 1 );
			return pDat[off];
		}

		public static short d_byte2short( byte[] pDat, int off, int size )
		{
			checkRead( pDat, off, size, 2 );
			return (short)( pDat[off] | ( pDat[off + 1] << 8 ) );
		}

		public static int d_byte2int( byte[] pDat, int off, int size )
		{
			checkRead( pDat, off, size, 4 );
			return pDat[off] | ( pDat[off + 1] << 8 ) | ( pDat[off + 2] << 16 ) | ( pDat[off + 3] << 24 );
		}

		/// <summary>
		/// The len bytes at off as a UTF-8 string; the caller has read the length prefix.
		/// </summary>
		public static string mekeString( byte[] pDat, int off, int len )
		{
			return Encoding.UTF8.GetString( pDat, off, len );
		}
	}
}
