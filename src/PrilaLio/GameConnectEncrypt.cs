/*
 * Encrypts and decrypts byte ranges with Triple DES in CBC mode and zero padding, or just copies
 * the range when the key is null.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace PrilaLio
{
	public class GameConnectEncrypt
	{
		TripleDES _tdes;

		public GameConnectEncrypt(string key,string iv)
		{
			_tdes = null;

			if( key != null ){
				// 暗号化オブジェクト生成
				_tdes = TripleDES.Create();
				// init
				_tdes.IV = Encoding.ASCII.GetBytes(iv);
				_tdes.Key = Encoding.ASCII.GetBytes(key);
				// パラメータ指定
				_tdes.Mode = CipherMode.CBC;
				_tdes.Padding = PaddingMode.Zeros;
			}
		}

		// 暗号化
		public byte[] encode(byte[] b,int off,int len)
		{
			byte[] a = null;
			if( _tdes != null ){
				// 暗号化
				ICryptoTransform transform = _tdes.CreateEncryptor();
				a = transform.TransformFinalBlock( b, off, len );
				transform = null;
			}
			else {
				a = bufCopy( b, off, len );
			}

			return a;
		}
		// 復号化
		public byte[] decode(byte[] b,int off,int len)
		{
			byte[] a = null;
			if( _tdes != null ){
				// 復号
				ICryptoTransform transform = _tdes.CreateDecryptor();
				// Zero padding is not removed here, so plaintext keeps trailing zero bytes up to a
				// multiple of 8.
				a = transform.TransformFinalBlock( b, off, len );
				transform = null;
			}
			else {
				a = bufCopy( b, off, len );
			}
			return a;
		}
		private byte[] bufCopy(byte[] b,int off,int len)
		{
			byte[] a = new byte[len];
			System.Buffer.BlockCopy( b, off, a, 0, len );
			return a;
		}
	}
}
