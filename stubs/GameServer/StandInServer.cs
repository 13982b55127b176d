// Stand-in for the game's server (not part of the game): a small HTTP server on 127.0.0.1.
// Every POST is answered alike: the client's packet framing (result code, message, fields),
// encrypted with the client's GameConnectEncrypt and GameConnectDef's key, as its GssProtocolBase
// reads it. The path names the protocol; when the client's response class for it starts with a
// success byte, that byte is 1. Every other field is sent as zero bytes, so it reads as zero or
// empty on the client (counts 0, string lengths 0).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using PrilaLio;

namespace GameServer
{
    public class StandInServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly List<string> m_requests = new List<string>();

        private int m_port;

        /// <summary>
        /// The address to give the client as GameConnectDef.Base_URL.
        /// </summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + m_port + "/"; } }

        /// <summary>
        /// Result code of every answer (0: success). Any other value answers that error with
        /// Message and no fields.
        /// </summary>
        public int ResultCode { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Protocol names (the last path segment) of the requests received, in order.
        /// </summary>
        public string[] Requests
        {
            get { lock (m_requests) { return m_requests.ToArray(); } }
        }

        /// <summary>
        /// Starts listening on 127.0.0.1 at port (0: a free port) and returns at once; requests
        /// are answered on a background thread until Dispose.
        /// </summary>
        public static StandInServer Start(int port)
        {
            StandInServer server = new StandInServer();
            server.m_port = (port != 0) ? port : FreePort();
            server.Message = string.Empty;
            server.m_listener.Prefixes.Add(server.BaseUrl);
            server.m_listener.Start();
            Thread thread = new Thread(server.Run);
            thread.IsBackground = true;
            thread.Start();
            return server;
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private void Run()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                context.Request.InputStream.CopyTo(Stream.Null);
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                string protocol = path.Substring(path.LastIndexOf('/') + 1);
                lock (m_requests)
                {
                    m_requests.Add(protocol);
                }
                byte[] packet = Packet(ResultCode, Message, protocol);
                byte[] body = new GameConnectEncrypt(GameConnectDef.Base_3DES_key, GameConnectDef.Base_3DES_iv).encode(packet, 0, packet.Length);
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (ObjectDisposedException)
            {
                // Dispose closed the listener while this answer was being written.
            }
            finally
            {
                context.Response.Close();
            }
        }

        // Result code and message, then the fields: on success the leading success byte of the
        // protocol's response class, if it has one, and zero bytes for all its other fields.
        private static byte[] Packet(int code, string message, string protocol)
        {
            Type response = typeof(GameConnectProt).GetNestedType(protocol + "_R");
            bool success = code == 0 && response != null;
            int fields = success ? ZeroBytes(Activator.CreateInstance(response), 0) : 0;
            byte[] packet = new byte[8 + System.Text.Encoding.UTF8.GetByteCount(message ?? string.Empty) + fields];
            int off = 0;
            off += GameConnectUtil.e_int2byte(packet, off, packet.Length, code);
            off += GameConnectUtil.e_string2byte(packet, off, packet.Length, message);
            if (success && LeadsWithSuccess(response))
            {
                GameConnectUtil.e_byte2byte(packet, off, packet.Length, 1);
            }
            return packet;
        }

        // Bytes enough for every field of the response as the client makes it, 8 a value (the
        // widest field) and 8 an array's count, with the entries of the arrays it makes in advance.
        private static int ZeroBytes(object value, int depth)
        {
            Type t = value == null ? null : value.GetType();
            if (t == null || t.IsPrimitive || t.IsEnum || value is string || depth > 8)
            {
                return 8;
            }
            int bytes = 0;
            if (value is Array)
            {
                bytes = 8;
                foreach (object item in (Array)value)
                {
                    bytes += ZeroBytes(item, depth + 1);
                }
            }
            else
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    bytes += ZeroBytes(f.GetValue(value), depth + 1);
                }
            }
            return bytes;
        }

        private static bool LeadsWithSuccess(Type response)
        {
            FieldInfo first = response.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .OrderBy(f => f.MetadataToken).FirstOrDefault();
            return first != null && first.Name == "success" && first.FieldType == typeof(byte);
        }
    }
}
