using System;
using System.Net.Http;
using System.Threading;

namespace PrilaLio.GameConnect
{
	/// <summary>
	/// 通信プロトコル基底クラス
	/// Every request, response and struct class of GameConnectProt derives from it. A request
	/// encodes itself with connectParam_req, and connect sends it to GameConnectDef.Base_URL plus
	/// connect_getURL(); the answer is decoded by connectParam_res.
	/// Request packet: VENDOR_ID, GAME_ID, VERSION_ID and the command id (4 bytes each), then the
	/// fields. Answer packet: the result code (4 bytes, 0 for success) and a message string, then
	/// the fields. Both are 3DES encrypted with GameConnectDef's key and IV.
	/// </summary>
	public class GssProtocolBase
	{
		private static HttpClient s_client = new HttpClient();

		public GAMECONNECT_CMDID cmd_id;
		/// <summary>
		/// Result of the exchange: SUCCESS on a decoded answer; on the request after a failed
		/// connect, the server's result code or CONN_ERR, TIME_OUT, FAILED_ERR.
		/// </summary>
		public GameConnectError _error;

		public GssProtocolBase( GAMECONNECT_CMDID id )
		{
			cmd_id = id;
		}

		protected virtual string connect_getURL() { return string.Empty; }
		protected virtual int connectParam_req( byte[] pDat, int off, int size ) { return off; }
		protected virtual GssProtocolBase connectParam_res( byte[] pDat, int off, int size ) { return null; }

		/// <summary>
		/// プロトコル名 (the path after GameConnectDef.Base_URL)
		/// </summary>
		public string getURL()
		{
			return connect_getURL();
		}

		/// <summary>
		/// 通信処理
		/// Sends this request (encoded into a buffer of bytesize bytes) and waits at most timeout
		/// seconds. Returns the decoded answer, or null with _error and message telling why.
		/// </summary>
		public GssProtocolBase connect( int bytesize, int timeout, out string message )
		{
			message = string.Empty;
			GameConnectEncrypt enc = new GameConnectEncrypt( GameConnectDef.Base_3DES_key, GameConnectDef.Base_3DES_iv );
			byte[] recv;
			try {
				byte[] pDat = new byte[bytesize];
				int off = 0;
				off += GameConnectUtil.e_int2byte( pDat, off, bytesize, GameConnectDef.VENDOR_ID );
				off += GameConnectUtil.e_int2byte( pDat, off, bytesize, GameConnectDef.GAME_ID );
				off += GameConnectUtil.e_int2byte( pDat, off, bytesize, GameConnectDef.VERSION_ID );
				off += GameConnectUtil.e_int2byte( pDat, off, bytesize, (int)cmd_id );
				off = connectParam_req( pDat, off, bytesize );
				byte[] send = enc.encode( pDat, 0, off );

				HttpRequestMessage req = new HttpRequestMessage( HttpMethod.Post, GameConnectDef.Base_URL + connect_getURL() );
				req.Content = new ByteArrayContent( send );
				using( CancellationTokenSource cts = new CancellationTokenSource( TimeSpan.FromSeconds( timeout ) ) ) {
					HttpResponseMessage res = s_client.Send( req, cts.Token );
					if( !res.IsSuccessStatusCode ) {
						_error = GameConnectError.CONN_ERR;
						return null;
					}
					recv = res.Content.ReadAsByteArrayAsync().Result;
				}
			}
			catch( OperationCanceledException ) {
				_error = GameConnectError.TIME_OUT;
				return null;
			}
			catch( HttpRequestException ) {
				_error = GameConnectError.CONN_ERR;
				return null;
			}
			catch( Exception ) {
				// 送信データ作成失敗 (a field past bytesize)
				_error = GameConnectError.FAILED_ERR;
				return null;
			}

			try {
				byte[] pDat = enc.decode( recv, 0, recv.Length );
				int size = pDat.Length;
				int off = 0;
				int code = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				int len = GameConnectUtil.d_byte2int( pDat, off, size );
				off += 4;
				if( len > 0 ) {
					message = GameConnectUtil.mekeString( pDat, off, len );
					off += len;
				}
				if( code != (int)GameConnectError.SUCCESS ) {
					_error = (GameConnectError)code;
					return null;
				}
				GssProtocolBase r = connectParam_res( pDat, off, size );
				_error = ( r == null ) ? GameConnectError.FAILED_ERR : GameConnectError.SUCCESS;
				if( r != null ) {
					r._error = GameConnectError.SUCCESS;
				}
				return r;
			}
			catch( Exception ) {
				// 復号・解析失敗
				_error = GameConnectError.FAILED_ERR;
				return null;
			}
		}
	}
}
