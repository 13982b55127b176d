// Stand-in for the game's server (not part of the game): a small HTTP server on 127.0.0.1.
// Every POST is answered alike: the client's packet framing (result code, message, fields),
// encrypted with the client's GameConnectEncrypt and GameConnectDef's key, as its GssProtocolBase
// reads it. The path names the protocol; when the client's response class for it starts with a
// success byte, the one field sent is that byte, 1. Every other field reads as zero or empty on
// the client, which reads a packet shorter than its layout that way.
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

        public int Port { get; private set; }

        /// <summary>
        /// The address to give the client as GameConnectDef.Base_URL.
        /// </summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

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
            server.Port = (port != 0) ? port : FreePort();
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
            finally
            {
                context.Response.Close();
            }
        }

        // Result code and message, then the fields: on success only the leading success byte
        // of the protocol's response class, if it has one.
        private static byte[] Packet(int code, string message, string protocol)
        {
            byte[] packet = new byte[9 + System.Text.Encoding.UTF8.GetByteCount(message ?? string.Empty)];
            int off = 0;
            off += GameConnectUtil.e_int2byte(packet, off, packet.Length, code);
            off += GameConnectUtil.e_string2byte(packet, off, packet.Length, message);
            if (code == 0 && LeadsWithSuccess(protocol))
            {
                off += GameConnectUtil.e_byte2byte(packet, off, packet.Length, 1);
            }
            Array.Resize(ref packet, off);
            return packet;
        }

        private static bool LeadsWithSuccess(string protocol)
        {
            Type response = typeof(GameConnectProt).GetNestedType(protocol + "_R");
            if (response == null)
            {
                return false;
            }
            FieldInfo first = response.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .OrderBy(f => f.MetadataToken).FirstOrDefault();
            return first != null && first.Name == "success" && first.FieldType == typeof(byte);
        }
    }
}
