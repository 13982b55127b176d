/*
 * Converts objects to and from a flat binary layout by reflection over public fields marked with
 * MapDataAttribute, taken in ascending Order, and also builds readable text dumps of objects.
 * Reading creates the target with Activator.CreateInstance and fills its fields one at a time, so
 * an array's length can come from a count field already set earlier in the same object. Nested
 * types and arrays of them are handled by recursion. There are two byte paths: a hand-coded one
 * over byte[] with a moving offset, and a BinaryReader/BinaryWriter one that asks
 * BinaryHelper.Inst first and recurses when it declines. Arrays are written with no length prefix,
 * so on reading their size must come from the attribute. The text helpers near the end work on all
 * public fields, with or without the attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

public static class DataMapper {
    /// <summary>
    /// Pairs a mapped field with its MapDataAttribute, so ordering and array sizing don't query the
    /// attributes again.
    /// </summary>
    class FieldData {
        public FieldInfo m_field;
        public MapDataAttribute m_attrib;
    }

    /// <summary>
    /// Reads fields in order from data, starting at offset and moving offset past each value. After
    /// return, offset points at the first unread byte. Nested objects and elements of non-primitive
    /// arrays share the same offset through the ref recursion. A read past the end of data throws
    /// from the array indexer or from BitConverter.
    /// </summary>
    public static object map(Type type, byte[] data, ref int offset, int size) {
        // The type needs a public parameterless constructor, for nested types as well.
        object target = Activator.CreateInstance(type);
        var fields = getFields(type);

        foreach (var iter in fields) {
            var f = iter.m_field;
            Type t = f.FieldType;
            object val = null;

            if (t == typeof(byte)) {
                val = getByte(data, ref offset);
            } else if (t == typeof(short)) {
                val = getShort(data, ref offset);
            } else if (t == typeof(int)) {
                val = getInt(data, ref offset);
            } else if (t == typeof(string)) {
                val = getString(data, ref offset);
            } else if (t == typeof(byte[])) {
                // The length comes from the attribute or from an earlier field that is already set
                // on target, since fields are filled in Order sequence.
                int arrsize = getArraySize(target, iter);
                // Checked before allocation, so a corrupt count can't allocate more elements than
                // the remaining bytes could hold. For example, 100 bytes left allow at most 100
                // one-byte elements.
                checkArraySize(arrsize, 1, data.Length - offset);
                byte[] arr = new byte[arrsize];

                for (int i = 0; i < arrsize; ++i) {
                    arr[i] = getByte(data, ref offset);
                }

                val = arr;
            } else if (t == typeof(short[])) {
                int arrsize = getArraySize(target, iter);
                checkArraySize(arrsize, 2, data.Length - offset);
                short[] arr = new short[arrsize];

                for (int i = 0; i < arrsize; ++i) {
                    arr[i] = getShort(data, ref offset);
                }

                val = arr;
            } else if (t == typeof(int[])) {
                int arrsize = getArraySize(target, iter);
                checkArraySize(arrsize, 4, data.Length - offset);
                int[] arr = new int[arrsize];

                for (int i = 0; i < arrsize; ++i) {
                    arr[i] = getInt(data, ref offset);
                }

                val = arr;
            } else if (t == typeof(string[])) {
                int arrsize = getArraySize(target, iter);
                // Each string needs at least its 4-byte length prefix, so 4 is the lower bound per
                // element even though the text may be longer.
                checkArraySize(arrsize, 4, data.Length - offset);
                string[] arr = new string[arrsize];

                for (int i = 0; i < arrsize; ++i) {
                    arr[i] = getString(data, ref offset);
                }

                val = arr;
            } else if (t.IsArray) {
                Type elemType = t.GetElementType();
                int arrsize = getArraySize(target, iter);
                // The element size of a nested type isn't known here, so one byte per element is
                // used as the lower bound.
                checkArraySize(arrsize, 1, data.Length - offset);
                Array arr = Array.CreateInstance(elemType, arrsize);

                for (int i = 0; i < arrsize; ++i) {
                    object o = map(elemType, data, ref offset, size);
                    arr.SetValue(o, i);
                }

                val = arr;
            } else {
                // Any other field type is treated as a nested mapped object and read inline at the
                // current offset.
                val = map(t, data, ref offset, size);
            }

            f.SetValue(target, val);
        }

        return target;
    }

    public static T map<T>(byte[] data, ref int offset, int size) where T:new() {
        return (T)map(typeof(T), data, ref offset, size);
    }

    /// <summary>
    /// Walks the fields the same way as the byte[] overload, but hands each value to
    /// BinaryHelper.Inst first. A null from read or readArray leads to recursive mapping, as a
    /// nested object or element by element.
    /// </summary>
    public static object map(Type type, BinaryReader reader) {
        object target = Activator.CreateInstance(type);
        var fields = getFields(type);

        foreach (var iter in fields) {
            var f = iter.m_field;
            Type t = f.FieldType;
            object val = null;
            
            if (t.IsArray) {
                int arrsize = getArraySize(target, iter);
                Type elemType = t.GetElementType();
                Stream baseStream = reader.BaseStream;
                // The remaining length is only known for seekable streams; otherwise long.MaxValue
                // leaves only the negative-size check.
                checkArraySize(arrsize, 1, baseStream.CanSeek ? baseStream.Length - baseStream.Position : long.MaxValue);

                val = BinaryHelper.Inst.readArray(elemType, arrsize, reader);
                
                if (val == null) {
                    Array arr = Array.CreateInstance(elemType, arrsize);
                    for (int i = 0; i < arrsize; ++i) {
                        object o = map(elemType, reader);
                        arr.SetValue(o, i);
                    }
                    val = arr;
                }
            } else {
                // Any null from read, whatever its cause, falls through to mapping t as a nested
                // object.
                val = BinaryHelper.Inst.read(t, reader) ?? map(t, reader);
            }

            f.SetValue(target, val);
        }

        return target;
    }

    /// <summary>
    /// Wraps the buffer in a MemoryStream and reads it with UTF-16 as the reader's text encoding.
    /// </summary>
    public static T map<T>(byte[] data) where T : new() {
        var stream = new MemoryStream(data);

        return (T)map(typeof(T), new BinaryReader(stream, Encoding.Unicode));
    }

    public static T map<T>(BinaryReader reader) where T : new() {
        return (T)map(typeof(T), reader);
    }

    /// <summary>
    /// Writes the mapped fields of src into dest at offset and returns the number of bytes written.
    /// dest must be large enough, since only the array indexer and Array.Copy check bounds. Arrays
    /// are written element by element with no count, to match map. For example, a short field
    /// followed by the string "ab" writes 2 + 4 + 4 = 10 bytes.
    /// </summary>
    public static int toByteArray(object src, byte[] dest, int offset) {
        Type type = src.GetType();
        int writeSize = 0;
        var fields = getFields(type);

        foreach (var iter in fields) {
            var f = iter.m_field;
            Type t = f.FieldType;
            object val = f.GetValue(src);
            int free = 0;

            if (t == typeof(byte)) {
                free = setByte(dest, offset, (byte)val);
            } else if (t == typeof(short)) {
                free = setShort(dest, offset, (short)val);
            } else if (t == typeof(int)) {
                free = setInt(dest, offset, (int)val);
            } else if (t == typeof(string)) {
                free = setString(dest, offset, (string)val);
            } else if (t == typeof(byte[])) {
                foreach (var iter2 in (byte[])val) {
                    free += setByte(dest, offset + free, iter2);
                }
            } else if (t == typeof(short[])) {
                foreach (var iter2 in (short[])val) {
                    free += setShort(dest, offset + free, iter2);
                }
            } else if (t == typeof(int[])) {
                foreach (var iter2 in (int[])val) {
                    free += setInt(dest, offset + free, iter2);
                }
            } else if (t == typeof(string[])) {
                foreach (var iter2 in (string[])val) {
                    free += setString(dest, offset + free, iter2);
                }
            } else if (t.IsArray) {
                foreach (var iter2 in (Array)val) {
                    free += toByteArray(iter2, dest, offset + free);
                }
            } else {
                // free is still zero at this point, so offset is the nested field's start
                // position.
                free += toByteArray(val, dest, offset);
            }

            // Advancing offset per field places the next field directly after this one.
            offset += free;
            writeSize += free;
        }

        return writeSize;
    }

    /// <summary>
    /// Defaults to UTF-16 to match the string encoding of the byte[] path, and returns whatever the
    /// stream overload wrote.
    /// </summary>
    public static byte[] toByteArray(object src, Encoding encoding = null) {
        encoding = encoding ?? Encoding.Unicode;
        MemoryStream stream = new MemoryStream();

        toByteArray(stream, src, encoding);

        return stream.ToArray();
    }

    /// <summary>
    /// For each mapped field, BinaryHelper.Inst.write is tried first. A false return sends the
    /// field to recursive writing, element by element for arrays. Each recursive call creates a new
    /// BinaryWriter over the same stream.
    /// </summary>
    public static void toByteArray(Stream dest, object src, Encoding encoding = null) {
        encoding = encoding ?? Encoding.Unicode;
        BinaryWriter writer = new BinaryWriter(dest, encoding);
        Type type = src.GetType();

        var fields = getFields(type);

        foreach (var iter in fields) {
            var f = iter.m_field;
            Type t = f.FieldType;
            object val = f.GetValue(src);

            if (BinaryHelper.Inst.write(writer, val) == false) {
                if (t.IsArray) {
                    foreach (var iter2 in (Array)val) {
                        toByteArray(dest, iter2, encoding);
                    }
                } else {
                    toByteArray(dest, val, encoding);
                }
            }
            

        }

    }

    /// <summary>
    /// Only public fields that carry MapDataAttribute take part. They are sorted by Order, and
    /// OrderBy keeps the reflection order for equal Order values.
    /// </summary>
    static List<FieldData> getFields(Type type) {
        return type.GetFields().Select(v => new FieldData { m_field = v, m_attrib = v.GetCustomAttributes(false).OfType<MapDataAttribute>().FirstOrDefault() })
            .Where(v => v.m_attrib != null)
            .OrderBy(v => v.m_attrib.Order)
            .ToList();
    }

    /// <summary>
    /// SizeLen is the fixed length. When SizeFieldName names a public field of obj, that field's
    /// value overrides it. The cast requires the named field to hold an int, otherwise
    /// InvalidCastException is thrown. For example, SizeFieldName "count" with count holding 3
    /// gives 3.
    /// </summary>
    static int getArraySize<T>(T obj, FieldData field)
    {
        int size = field.m_attrib.SizeLen;

        if (field.m_attrib.SizeFieldName != null)
        {
            var target = obj.GetType().GetField(field.m_attrib.SizeFieldName);

            if (target == null)
            {
                // 필드를 못찾았음 !
            }
            else
            {
                size = (int)target.GetValue(obj);
            }
        }

        return size;
    }

    /// <summary>
    /// The product is computed in long, so a count such as int.MaxValue times 4 can't overflow. A
    /// negative remaining value is clamped to zero, so then only an empty array passes. For
    /// example, 10 ints need 40 bytes, so 30 remaining throws.
    /// </summary>
    static void checkArraySize(int arrsize, int elemSize, long remaining) {
        if (arrsize < 0 || (long)arrsize * elemSize > Math.Max(0L, remaining))
            throw new InvalidDataException("array size " + arrsize + " exceeds remaining data");
    }

    /// <summary>
    /// Each set helper returns the number of bytes it wrote, so callers can advance their offset.
    /// </summary>
    static int setByte(byte[] dest, int offset, byte val) {
        dest[offset] = val;

        return 1;
    }

    /// <summary>
    /// BitConverter uses the machine's byte order, which the get helpers share.
    /// </summary>
    static int setShort(byte[] dest, int offset, short val) {
        var data = BitConverter.GetBytes(val);

        Array.Copy(data, 0, dest, offset, data.Length);

        return data.Length;
    }

    static int setInt(byte[] dest, int offset, int val) {
        var data = BitConverter.GetBytes(val);

        Array.Copy(data, 0, dest, offset, data.Length);

        return data.Length;
    }

    /// <summary>
    /// The layout is a 4-byte byte count followed by UTF-16 bytes, so "ab" becomes 4 + 4 = 8 bytes.
    /// A null string throws in GetBytes.
    /// </summary>
    static int setString(byte[] dest, int offset, string val) {
        var data = Encoding.Unicode.GetBytes(val);
        var free = setInt(dest, offset, data.Length);

        Array.Copy(data, 0, dest, offset + free, data.Length);

        return free + data.Length;
    }

    static byte getByte(byte[] src, ref int offset) {
        var ret = src[offset];

        ++offset;

        return ret;
    }

    static short getShort(byte[] src, ref int offset) {
        var ret = BitConverter.ToInt16(src, offset);

        offset += 2;

        return ret;
    }

    static int getInt(byte[] src, ref int offset) {
        var ret = BitConverter.ToInt32(src, offset);

        offset += 4;

        return ret;
    }

    /// <summary>
    /// The prefix is a byte count, not a character count. On zero it returns early, with offset
    /// already past the prefix.
    /// </summary>
    static string getString(byte[] src, ref int offset) {
        int size = getInt(src, ref offset);

        if (size == 0)
            return string.Empty;

        var ret = Encoding.Unicode.GetString(src, offset, size);
        
        offset += size;

        return ret;
    }

    /// <summary>
    /// Logs every public field of obj inside braces, not only the mapped ones. Array elements are
    /// rendered with the string overload of getFields, and other values with their ToString.
    /// </summary>
    public static void showData(object obj) {
        Type type = obj.GetType();
        StringBuilder sb = new StringBuilder();

        sb.Append('{');

        foreach (var iter in type.GetFields()) {
            sb.Append(iter.Name);

            if (iter.FieldType.IsArray) {
                sb.Append('[');
                foreach (var iter2 in (Array)iter.GetValue(obj)) {
                    sb.Append(getFields(iter2)).Append(',');
                }

                sb.Append(']');
            } else {
                sb.Append("=").Append(iter.GetValue(obj)).Append(',');
            }
        }

        sb.Append('}');
        UnityEngine.Debug.Log(sb.ToString());
    }
    /// <summary>
    /// Builds a text dump by recursion. Null gives "null", primitives and strings use ToString,
    /// arrays go in brackets, and other objects become name:value pairs of their public instance
    /// fields in braces. Each entry is followed by a comma.
    /// </summary>
    public static string getFields(object obj) {
        if (obj == null)
            return "null";


        Type type = obj.GetType();

        if (type.IsPrimitive || type == typeof(string))
            return obj.ToString();

        StringBuilder sb = new StringBuilder();

        if (type.IsArray) {
            sb.Append("[");

            var elemType = type.GetElementType();
            // Primitive and string elements are appended directly; all others recurse.
            if (elemType.IsPrimitive || elemType == typeof(string)) {
                foreach (var iter in (Array)obj) {
                    sb.Append(iter).Append(',');
                }
            } else {
                foreach (var iter in (Array)obj) {
                    sb.Append(getFields(iter)).Append(',');
                }
            }


            sb.Append("]");
        } else {
            sb.Append('{');
            var fields = type.GetFields(BindingFlags.Instance
                | BindingFlags.Public
                | BindingFlags.GetField
            );

            foreach (var iter in fields) {
                sb.Append(iter.Name);
                sb.Append(":").Append(getFields(iter.GetValue(obj))).Append(',');
            }

            sb.Append('}');
        }


        return sb.ToString();
    }



    /// <summary>
    /// Compares every instance field, public and non-public, with object.Equals. Array fields
    /// therefore match only when they are the same instance. Different runtime types return false
    /// at once.
    /// </summary>
    public static bool checkEquals<T>(T a, T b) {
        Type type = a.GetType();

        if (type != b.GetType())
            return false;

        const BindingFlags Flags
            = BindingFlags.Instance
            | BindingFlags.Public
            | BindingFlags.NonPublic
            | BindingFlags.GetField;

        return Array.TrueForAll(type.GetFields(Flags),
            v => Equals(v.GetValue(a), v.GetValue(b))
        );
    }

    /// <summary>
    /// Flags that select what getData prints; ALL is 3, with both bits set.
    /// </summary>
    [Flags]
    public enum DataType {
        FIELD = 1 << 0,
        PROPERTY = 1 << 1,

        ALL = FIELD | PROPERTY
    }

    /// <summary>
    /// Collections become "{ a, b }" and other objects "&lt;field=value, [property]=value&gt;",
    /// with fields first when both flags are set. Values go through dataWriter, which recurses back
    /// here for nested collections and for objects that keep the default ToString.
    /// </summary>
    public static string getData(object obj, DataType flag = DataType.ALL) {
        if (obj == null)
            return "null";

        Type type = obj.GetType();
        StringBuilder sb = new StringBuilder();

        if (type.Equals(typeof(string)) == false && isCollection(type)) {
            Type elemType = typeof(object);
            var collection = (System.Collections.IList)obj;

            // The first element decides how every element is printed. An empty list or a null
            // first element leaves object, which sends the elements through getData.
            if (collection.Count > 0 && collection[0] != null)
                elemType = collection[0].GetType();

            sb.Append("{ ");

            Action<object> printData;

            if (elemType.IsPrimitive)
                printData = o => sb.Append(o);
            else if (elemType == typeof(string))
                printData = o => sb.Append("\"" ).Append(o).Append("\"");
            else
                printData = o => sb.Append(getData(o));

            bool first = true;
            foreach (var iter in (System.Collections.IEnumerable)obj) {
                if (first)
                    first = false;
                else
                    sb.Append(", ");

                printData.Invoke(iter);
            }

            sb.Append(" }");

            return sb.ToString();
        }

        sb.Append('<');
        bool isFirst = true;

        if ((flag & DataType.FIELD) != 0) {
            foreach (var iter in type.GetFields()) {
                object val = iter.GetValue(obj);


                if (isFirst)
                    isFirst = false;
                else
                    sb.Append(", ");

                sb.Append(iter.Name).Append("=");
                dataWriter(val, sb);
            }
        }

        if ((flag & DataType.PROPERTY) != 0) {
            foreach (var iter in type.GetProperties()
                .Where(v => v.CanRead && v.GetIndexParameters().Length == 0)) {

                if (isFirst)
                    isFirst = false;
                else
                    sb.Append(", ");

                object val = iter.GetValue(obj, null);
                sb.Append("[").Append(iter.Name).Append("]=");

                dataWriter(val, sb);
            }
        }

        sb.Append('>');

        return sb.ToString();
    }

    /// <summary>
    /// Interfaces are matched by simple name, so the non-generic ICollection and IList qualify,
    /// which is what makes the IList cast in getData valid. A type that has only the generic
    /// IList&lt;T&gt; doesn't match, because that interface's name is "IList`1".
    /// </summary>
    static bool isCollection(Type type) {
        return type.GetInterface("ICollection") != null
            && type.GetInterface("IList") != null
            && type.GetInterface("IEnumerable") != null;
    }

    private static void dataWriter(object data, StringBuilder dest) {
        if (data == null) {
            dest.Append("null");
            return;
        }

        Type dataType = data.GetType();

        if (dataType.IsPrimitive) {
            dest.Append(data);
        } else if (dataType != typeof(string) && isCollection(dataType)) {
            dest.Append(getData(data));
        } else {
            string str = data.ToString();

            // A ToString result equal to the type's full name is taken as the default
            // object.ToString, and the object is then expanded through getData. Any other text is
            // quoted; an enum value, for example, prints its name in quotes.
            if (str != data.GetType().ToString()) {
                dest.Append("\"").Append(str).Append("\"");
            } else {
                dest.Append(getData(data));
            }
        }
    }
}
