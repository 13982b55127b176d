// Stand-in for the game's server (not part of the game): a small HTTP server on 127.0.0.1.
// Every POST is answered the same way, whatever protocol its path names: the client's packet
// framing (result code, message, fields), 3DES encrypted as the client's GssProtocolBase reads
// it, with a single field byte 1 (the leading success byte); every field after it reads as zero
// or empty on the client, which reads a short packet that way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class StandInServer : IDisposable
    {
        // The key and IV of the client's GameConnectDef.
        public static string Key = "YOUR_24_BYTE_3DES_KEY___";
        public static string IV = "YOUR_IV_";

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
                lock (m_requests)
                {
                    m_requests.Add(path.Substring(path.LastIndexOf('/') + 1));
                }
                byte[] body = Encrypt(Packet(ResultCode, Message));
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                context.Response.Close();
            }
        }

        // Result code and message length as 4-byte little-endian ints, the message in UTF-8, then
        // the fields: only the success byte on success.
        private static byte[] Packet(int code, string message)
        {
            byte[] text = Encoding.UTF8.GetBytes(message ?? string.Empty);
            MemoryStream packet = new MemoryStream();
            packet.Write(BitConverter.GetBytes(code), 0, 4);
            packet.Write(BitConverter.GetBytes(text.Length), 0, 4);
            packet.Write(text, 0, text.Length);
            if (code == 0)
            {
                packet.WriteByte(1);
            }
            return packet.ToArray();
        }

        private static byte[] Encrypt(byte[] data)
        {
            using (TripleDES tdes = TripleDES.Create())
            {
                tdes.Key = Encoding.ASCII.GetBytes(Key);
                tdes.IV = Encoding.ASCII.GetBytes(IV);
                tdes.Mode = CipherMode.CBC;
                tdes.Padding = PaddingMode.Zeros;
                using (ICryptoTransform t = tdes.CreateEncryptor())
                {
                    return t.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
