/*
 * Binary read and write helpers for simple values, plus a field attribute that records an order
 * and an optional size taken from a field name or a fixed length. BinaryHelper keeps three lookup
 * tables built once in its lazily created single instance: writers keyed by the value's exact
 * runtime type, readers keyed by value type, and array readers keyed by element type. Arrays are
 * written as bare elements with no count, so a reader must already know the element type and count
 * when it calls readArray. Strings carry an Int32 byte-count prefix and use the shared static
 * encoding on both sides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// One attribute per field is allowed, and it is inherited.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class MapDataAttribute : System.Attribute {
    public MapDataAttribute(int order) {
        Order = order;
    }

    /// <summary>
    /// Stores a field name as the size source instead of a fixed length.
    /// </summary>
    public MapDataAttribute(int order, string field) {
        Order = order;
        SizeFieldName = field;
    }

    /// <summary>
    /// Stores a fixed length; with the other constructors SizeLen stays 0.
    /// </summary>
    public MapDataAttribute(int order, int size) {
        Order = order;
        SizeLen = size;
    }

    /// <summary>
    /// With only this set, SizeFieldName stays null and SizeLen stays 0.
    /// </summary>
    public int Order { get; set; }
    public string SizeFieldName { get; set; }
    public int SizeLen { get; set; }
}

public class BinaryHelper {
    private BinaryHelper() {
        // ToDictionary throws on a duplicate key, so each type may appear only once here. byte[]
        // goes through BinaryWriter.Write(byte[]), which writes the raw bytes with no length, the
        // same as the other array writers.
        m_writer = new[] {
            new Writer(typeof(byte), (w, o) => w.Write((byte)o)),
            new Writer(typeof(sbyte), (w, o) => w.Write((sbyte)o)),
            new Writer(typeof(char), (w, o) => w.Write((char)o)),
            new Writer(typeof(Int16), (w, o) => w.Write((Int16)o)),
            new Writer(typeof(UInt16), (w, o) => w.Write((UInt16)o)),
            new Writer(typeof(Int32), (w, o) => w.Write((Int32)o)),
            new Writer(typeof(UInt32), (w, o) => w.Write((UInt32)o)),
            new Writer(typeof(Int64), (w, o) => w.Write((Int64)o)),
            new Writer(typeof(UInt64), (w, o) => w.Write((UInt64)o)),
            new Writer(typeof(float), (w, o) => w.Write((float)o)),
            new Writer(typeof(double), (w, o) => w.Write((double)o)),
            new Writer(typeof(decimal), (w, o) => w.Write((decimal)o)),
            new Writer(typeof(byte[]), (w, o) => w.Write((byte[])o)),
            new Writer(typeof(sbyte[]), (w, o) => writeArray<sbyte>(w, o, w.Write)),
            new Writer(typeof(char[]), (w, o) => writeArray<char>(w, o, w.Write)),
            new Writer(typeof(Int16[]), (w, o) => writeArray<Int16>(w, o, w.Write)),
            new Writer(typeof(UInt16[]), (w, o) => writeArray<UInt16>(w, o, w.Write)),
            new Writer(typeof(Int32[]), (w, o) => writeArray<Int32>(w, o, w.Write)),
            new Writer(typeof(UInt32[]), (w, o) => writeArray<UInt32>(w, o, w.Write)),
            new Writer(typeof(Int64[]), (w, o) => writeArray<Int64>(w, o, w.Write)),
            new Writer(typeof(UInt64[]), (w, o) => writeArray<UInt64>(w, o, w.Write)),
            new Writer(typeof(float[]), (w, o) => writeArray<float>(w, o, w.Write)),
            new Writer(typeof(double[]), (w, o) => writeArray<double>(w, o, w.Write)),
            new Writer(typeof(decimal[]), (w, o) => writeArray<decimal>(w, o, w.Write)),
            new Writer(typeof(string), writeString),
            new Writer(typeof(string[]), (w, o) => writeArray<string>(w, o, v => writeString(w, v))),
        }.ToDictionary(v => v.m_type, v => v.m_cvtr);

        // Holds no array types; arrays are read through m_aryReader, which is keyed by element
        // type rather than by array type as m_writer is.
        m_reader = new[] {
            new Reader(typeof(byte), v => v.ReadByte()),
            new Reader(typeof(sbyte), v => v.ReadSByte()),
            new Reader(typeof(char), v => v.ReadChar()),
            new Reader(typeof(Int16), v => v.ReadInt16()),
            new Reader(typeof(UInt16), v => v.ReadUInt16()),
            new Reader(typeof(Int32), v => v.ReadInt32()),
            new Reader(typeof(UInt32), v => v.ReadUInt32()),
            new Reader(typeof(Int64), v => v.ReadInt64()),
            new Reader(typeof(UInt64), v => v.ReadUInt64()),
            new Reader(typeof(float), v => v.ReadSingle()),
            new Reader(typeof(double), v => v.ReadDouble()),
            new Reader(typeof(decimal), v => v.ReadDecimal()),
            new Reader(typeof(string), readString),
        }.ToDictionary(v => v.m_type, v => v.m_cvtr);

        // Each entry calls its element reader count times, so readArray(typeof(Int32), 3, r)
        // consumes 12 bytes and returns an Int32[3].
        m_aryReader = new[] {
            new ArrayReader(typeof(byte), (w, i) => readArray<byte>(i, () => w.ReadByte())),
            new ArrayReader(typeof(sbyte), (w, i) => readArray<sbyte>(i, () => w.ReadSByte())),
            new ArrayReader(typeof(char), (w, i) => readArray<char>(i, () => w.ReadChar())),
            new ArrayReader(typeof(Int16), (w, i) => readArray<Int16>(i, () => w.ReadInt16())),
            new ArrayReader(typeof(UInt16), (w, i) => readArray<UInt16>(i, () => w.ReadUInt16())),
            new ArrayReader(typeof(Int32), (w, i) => readArray<Int32>(i, () => w.ReadInt32())),
            new ArrayReader(typeof(UInt32), (w, i) => readArray<UInt32>(i, () => w.ReadUInt32())),
            new ArrayReader(typeof(Int64), (w, i) => readArray<Int64>(i, () => w.ReadInt64())),
            new ArrayReader(typeof(UInt64), (w, i) => readArray<UInt64>(i, () => w.ReadUInt64())),
            new ArrayReader(typeof(float), (w, i) => readArray<float>(i, () => w.ReadSingle())),
            new ArrayReader(typeof(double), (w, i) => readArray<double>(i, () => w.ReadDouble())),
            new ArrayReader(typeof(decimal), (w, i) => readArray<decimal>(i, () => w.ReadDecimal())),
            new ArrayReader(typeof(string), (w, i) => readArray<string>(i, () => readString(w))),
        }.ToDictionary(v => v.m_type, v => v.m_cvtr);
    }

    private Dictionary<System.Type, System.Action<BinaryWriter, object>> m_writer;
    private Dictionary<System.Type, System.Func<BinaryReader, object>> m_reader;
    private Dictionary<System.Type, System.Func<BinaryReader, int, System.Array>> m_aryReader;

    /// <summary>
    /// Built on first use of Inst, after which the three tables are reused.
    /// </summary>
    private static BinaryHelper m_inst;

    /// <summary>
    /// Unicode here is UTF-16 little-endian. Strings must be read with the same encoding they were
    /// written with, so changing this between a write and a read garbles them.
    /// </summary>
    public static System.Text.Encoding encoding = System.Text.Encoding.Unicode;

    public static BinaryHelper Inst {
        get {
            if (m_inst == null) m_inst = new BinaryHelper();
            return m_inst;
        }
    }

    /// <summary>
    /// Pairs a type with its write delegate only to build m_writer.
    /// </summary>
    public class Writer {
        public Writer(System.Type t, System.Action<BinaryWriter, object> c) {
            m_type = t;
            m_cvtr = c;
        }

        public System.Type m_type;
        public System.Action<BinaryWriter, object> m_cvtr;
    }

    public class Reader {
        public Reader(System.Type t, System.Func<BinaryReader, object> c) {
            m_type = t;
            m_cvtr = c;
        }

        public System.Type m_type;
        public System.Func<BinaryReader, object> m_cvtr;
    }

    public class ArrayReader {
        public ArrayReader(System.Type t, System.Func<BinaryReader, int, System.Array> c) {
            m_type = t;
            m_cvtr = c;
        }

        public System.Type m_type;
        public System.Func<BinaryReader, int, System.Array> m_cvtr;
    }

    /// <summary>
    /// Lookup uses the exact runtime type, so a type not in the table returns false and writes
    /// nothing. A null obj throws from GetType before the lookup.
    /// </summary>
    public bool write(BinaryWriter w, object obj) {
        System.Action<BinaryWriter, object> conv;
        if (!m_writer.TryGetValue(obj.GetType(), out conv)) return false;
        conv(w, obj);
        return true;
    }

    /// <summary>
    /// Returns null for a type with no reader, and no bytes are consumed.
    /// </summary>
    public object read(System.Type type, BinaryReader r) {
        System.Func<BinaryReader, object> conv;
        if (!m_reader.TryGetValue(type, out conv)) return null;
        return conv(r);
    }

    /// <summary>
    /// type is the element type, not the array type; count has to come from elsewhere because
    /// arrays carry no count.
    /// </summary>
    public System.Array readArray(System.Type type, int count, BinaryReader r) {
        System.Func<BinaryReader, int, System.Array> conv;
        if (!m_aryReader.TryGetValue(type, out conv)) return null;
        return conv(r, count);
    }

    /// <summary>
    /// The prefix is a byte count, not a character count: with UTF-16, "ab" writes 4 and then 4
    /// bytes, 8 bytes in total.
    /// </summary>
    private void writeString(BinaryWriter w, object obj) {
        var b = encoding.GetBytes((string)obj);
        w.Write(b.Length);
        w.Write(b);
    }

    /// <summary>
    /// Reads the Int32 prefix first, then exactly that many bytes, mirroring writeString.
    /// </summary>
    private string readString(BinaryReader r) {
        return encoding.GetString(r.ReadBytes(r.ReadInt32()));
    }

    /// <summary>
    /// Emits only the elements in order; an empty array writes nothing.
    /// </summary>
    private static void writeArray<T>(BinaryWriter w, object obj, System.Action<T> act) {
        var v = (T[])obj;
        foreach (var t in v) act(t);
    }

    /// <summary>
    /// Calls act once per element in order; a count of 0 gives an empty array, and a negative count
    /// makes Enumerable.Range throw.
    /// </summary>
    private static System.Array readArray<T>(int count, System.Func<T> act) {
        return Enumerable.Range(0, count).Select(v => act()).ToArray();
    }
}
