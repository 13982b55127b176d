// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that answers each POST in
// the client's packet framing (result code, message, fields), encrypted with the client's
// GameConnectEncrypt and GameConnectDef's key, as its GssProtocolBase reads it. The path names the
// protocol P. When AnswersFolder holds P.json, the fields are that file's values (keys: the field
// names of GameConnectProt.P_R), written in the order the client's decoder reads them; a field the
// file leaves out is zero or empty. Without the file the success byte, if P_R leads with one, is 1
// and every other field is sent as zero bytes (counts 0, string lengths 0). It keeps no state and
// applies no rule of the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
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
        /// Folder of the answers: P.json gives the fields of protocol P's answer (null: none).
        /// </summary>
        public string AnswersFolder { get; set; }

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
                string file = AnswersFolder == null ? null : Path.Combine(AnswersFolder, protocol + ".json");
                byte[] packet = (ResultCode == (int)GameConnectError.SUCCESS && file != null && File.Exists(file))
                    ? Packet(protocol, File.ReadAllText(file))
                    : Packet(ResultCode, Message, protocol);
                byte[] body = new GameConnectEncrypt(GameConnectDef.Base_3DES_key, GameConnectDef.Base_3DES_iv).encode(packet, 0, packet.Length);
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException || e is HttpListenerException)
            {
                // Dispose closed the listener (or the client went away) while this answer was being written.
            }
            finally
            {
                try
                {
                    context.Response.Close();
                }
                catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException || e is HttpListenerException)
                {
                }
            }
        }

        // Result code and message, then the fields: on success the leading success byte of the
        // protocol's response class, if it has one, and zero bytes for all its other fields.
        private static byte[] Packet(int code, string message, string protocol)
        {
            Type response = typeof(GameConnectProt).GetNestedType(protocol + "_R");
            bool success = code == (int)GameConnectError.SUCCESS && response != null;
            int fields = success ? ZeroBytes(Activator.CreateInstance(response), 0) : 0;
            byte[] packet = new byte[8 + Encoding.UTF8.GetByteCount(message ?? string.Empty) + fields];
            int off = 0;
            off += GameConnectUtil.e_int2byte(packet, off, packet.Length, code);
            off += GameConnectUtil.e_string2byte(packet, off, packet.Length, message);
            if (success && LeadsWithSuccess(response))
            {
                GameConnectUtil.e_byte2byte(packet, off, packet.Length, 1);
            }
            return packet;
        }

        // Result code 0 and the message, then the fields of protocol's response class from json:
        // a byte 1, a short 2 and an int 4 bytes little-endian, a string its UTF-8 byte length (4
        // bytes) and the bytes, a long its decimal text as a string (those in IntLongs as an int),
        // an array its entries (its count is a field of its own), at least as many as the client's
        // constructor makes; success is 1 unless given.
        private static byte[] Packet(string protocol, string json)
        {
            Type response = typeof(GameConnectProt).GetNestedType(protocol + "_R");
            using (JsonDocument doc = JsonDocument.Parse(json))
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(stream))
            {
                w.Write((int)GameConnectError.SUCCESS);
                WriteString(w, string.Empty);
                if (response != null)
                {
                    WriteObject(w, Activator.CreateInstance(response), doc.RootElement, true);
                }
                w.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Fields of entry classes that are declared long and that the client's decoder reads as a
        /// 4-byte int.
        /// </summary>
        private static readonly string[] IntLongs =
        {
            "battle_base_param.unit_id", "battle_base_param.character_id",
            "matchup_force_info.unit_id_array", "matchup_force_info.character_id_array",
        };

        // The fields of made (an object as the client's constructor makes it), base class first,
        // each class's in declaration order; GssProtocolBase's own fields are not sent.
        private static void WriteObject(BinaryWriter w, object made, JsonElement json, bool top)
        {
            List<Type> types = new List<Type>();
            for (Type t = made.GetType(); t != typeof(PrilaLio.GameConnect.GssProtocolBase); t = t.BaseType)
            {
                types.Insert(0, t);
            }
            foreach (Type t in types)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(f => f.MetadataToken))
                {
                    JsonElement value = default(JsonElement);
                    bool given = json.ValueKind == JsonValueKind.Object && json.TryGetProperty(f.Name, out value);
                    if (top && !given && f.Name == "success" && f.FieldType == typeof(byte))
                    {
                        w.Write((byte)1);
                        continue;
                    }
                    bool intLong = IntLongs.Contains(t.Name + "." + f.Name);
                    WriteValue(w, f.FieldType, f.GetValue(made), given ? value : (JsonElement?)null, intLong);
                }
            }
        }

        private static void WriteValue(BinaryWriter w, Type type, object made, JsonElement? json, bool intLong)
        {
            bool given = json.HasValue && json.Value.ValueKind != JsonValueKind.Null;
            if (type.IsArray)
            {
                Array array = made as Array;
                int count = Math.Max(given ? json.Value.GetArrayLength() : 0, array != null ? array.Length : 0);
                Type item = type.GetElementType();
                for (int i = 0; i < count; i++)
                {
                    object entry = (array != null && i < array.Length) ? array.GetValue(i) : null;
                    JsonElement? value = (given && i < json.Value.GetArrayLength()) ? json.Value[i] : (JsonElement?)null;
                    WriteValue(w, item, entry, value, intLong);
                }
            }
            else if (type == typeof(string) || (type == typeof(long) && !intLong))
            {
                WriteString(w, !given ? string.Empty : json.Value.ValueKind == JsonValueKind.String ? json.Value.GetString() : json.Value.GetRawText());
            }
            else if (type == typeof(byte))
            {
                w.Write(given ? (byte)json.Value.GetInt32() : (byte)0);
            }
            else if (type == typeof(short))
            {
                w.Write(given ? (short)json.Value.GetInt32() : (short)0);
            }
            else if (type == typeof(int) || type == typeof(long))
            {
                w.Write(given ? (int)json.Value.GetInt64() : 0);
            }
            else
            {
                WriteObject(w, made ?? Activator.CreateInstance(type), given ? json.Value : default(JsonElement), false);
            }
        }

        private static void WriteString(BinaryWriter w, string value)
        {
            byte[] b = Encoding.UTF8.GetBytes(value ?? string.Empty);
            w.Write(b.Length);
            w.Write(b);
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
