// Replacement of GameLib.BetterSerialize.Serialization, written from its callers in src/.
// Binary format (little-endian, as ZipBytesWriter writes it), by the value's type:
//   reference types and Nullable<T>: a presence byte (0 = null, then nothing more; 1 = a value follows);
//   bool, byte, sbyte: 1 byte; short, ushort: 2; int, uint, float: 4; long, ulong, double, DateTime (Ticks): 8;
//   decimal: 4 int32 (decimal.GetBits); Guid: 16 bytes (ToByteArray); enum: as its underlying type;
//   string: int32 UTF-8 byte count and the bytes; byte[]: int32 count and the bytes;
//   T[] and List<T>: int32 count and the elements as T;
//   any other class: its public read-write properties (in MetadataToken order), then its public fields.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GameLib.BetterSerialize
{
    public static class Serialization
    {
        static readonly ConcurrentDictionary<Type, MemberInfo[]> members = new ConcurrentDictionary<Type, MemberInfo[]>();

        // Nothing depends on registration: any type with a public parameterless constructor serializes.
        public static void RegisterSerializeType<T>()
        {
        }

        // Writes obj as its runtime type (a null is the single byte 0) at startIndex, growing or allocating
        // bytes when it is too short; returns the byte count written.
        public static int SerializeTo(object obj, ref byte[] bytes, int startIndex)
        {
            ZipBytesWriter w = new ZipBytesWriter(256, 0);
            Write(w, obj == null ? typeof(object) : obj.GetType(), obj);
            int n = w.EffectiveBytesLength;
            if (bytes == null || bytes.Length < startIndex + n)
                Array.Resize(ref bytes, startIndex + n);
            Buffer.BlockCopy(w.Bytes, 0, bytes, startIndex, n);
            return n;
        }

        public static T DeserializeFrom<T>(byte[] bytes, int startIndex, out int readLength)
        {
            return (T)DeserializeFrom(typeof(T), bytes, startIndex, out readLength);
        }

        public static object DeserializeFrom(Type type, byte[] bytes, int startIndex, out int readLength)
        {
            ZipBytesReader r = new ZipBytesReader(startIndex, 0, bytes);
            object v = Read(r, type);
            readLength = r.Position - startIndex;
            return v;
        }

        internal static void Write(ZipBytesWriter w, Type t, object v)
        {
            Type under = Nullable.GetUnderlyingType(t);
            if (!t.IsValueType || under != null)
            {
                w.WriteByte(v == null ? 0 : 1);
                if (v == null)
                    return;
                t = under ?? t;
            }
            if (t.IsEnum)
                t = Enum.GetUnderlyingType(t);
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean: w.WriteByte((bool)v ? 1 : 0); return;
                case TypeCode.UInt64: w.WriteInteger((long)Convert.ToUInt64(v), 8); return;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64: w.WriteInteger(Convert.ToInt64(v), Size(t)); return;
                case TypeCode.Single: w.WriteInteger(BitConverter.SingleToInt32Bits((float)v), 4); return;
                case TypeCode.Double: w.WriteInteger(BitConverter.DoubleToInt64Bits((double)v), 8); return;
                case TypeCode.Decimal: w.Write((decimal)v); return;
                case TypeCode.DateTime: w.WriteInteger(((DateTime)v).Ticks, 8); return;
                case TypeCode.String: w.Write((string)v); return;
            }
            if (t == typeof(Guid))
                w.WriteBytes(((Guid)v).ToByteArray());
            else if (t == typeof(byte[]))
            {
                w.Write(((byte[])v).Length);
                w.WriteBytes((byte[])v);
            }
            else if (t.IsArray || IsList(t))
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)v;
                w.Write(list.Count);
                foreach (object item in list)
                    Write(w, e, item);
            }
            else
            {
                foreach (MemberInfo m in Members(t))
                {
                    if (m is PropertyInfo p)
                        Write(w, p.PropertyType, p.GetValue(v));
                    else
                        Write(w, ((FieldInfo)m).FieldType, ((FieldInfo)m).GetValue(v));
                }
            }
        }

        internal static object Read(ZipBytesReader r, Type t)
        {
            Type under = Nullable.GetUnderlyingType(t);
            if (!t.IsValueType || under != null)
            {
                if (r.ReadByte() == 0)
                    return null;
                t = under ?? t;
            }
            Type basic = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
            object v;
            switch (Type.GetTypeCode(basic))
            {
                case TypeCode.Boolean: return r.ReadByte() != 0;
                case TypeCode.SByte: v = (sbyte)r.ReadInteger(1); break;
                case TypeCode.Byte: v = (byte)r.ReadInteger(1); break;
                case TypeCode.Int16: v = (short)r.ReadInteger(2); break;
                case TypeCode.UInt16: v = (ushort)r.ReadInteger(2); break;
                case TypeCode.Int32: v = (int)r.ReadInteger(4); break;
                case TypeCode.UInt32: v = (uint)r.ReadInteger(4); break;
                case TypeCode.Int64: v = (long)r.ReadInteger(8); break;
                case TypeCode.UInt64: v = r.ReadInteger(8); break;
                case TypeCode.Single: return BitConverter.Int32BitsToSingle((int)r.ReadInteger(4));
                case TypeCode.Double: return BitConverter.Int64BitsToDouble((long)r.ReadInteger(8));
                case TypeCode.Decimal: return r.ReadDecimal();
                case TypeCode.DateTime: return new DateTime((long)r.ReadInteger(8));
                case TypeCode.String: return r.ReadString();
                default: v = null; break;
            }
            if (v != null)
                return t.IsEnum ? Enum.ToObject(t, v) : v;
            if (t == typeof(Guid))
                return new Guid(r.ReadBytes(16));
            if (t == typeof(byte[]))
                return r.ReadBytes(r.ReadInt32());
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), r.ReadInt32());
                for (int i = 0; i < a.Length; i++)
                    a.SetValue(Read(r, t.GetElementType()), i);
                return a;
            }
            if (IsList(t))
            {
                int n = r.ReadInt32();
                IList list = (IList)Activator.CreateInstance(t, n);
                for (int i = 0; i < n; i++)
                    list.Add(Read(r, t.GetGenericArguments()[0]));
                return list;
            }
            object o = Activator.CreateInstance(t);
            foreach (MemberInfo m in Members(t))
            {
                if (m is PropertyInfo p)
                    p.SetValue(o, Read(r, p.PropertyType));
                else
                    ((FieldInfo)m).SetValue(o, Read(r, ((FieldInfo)m).FieldType));
            }
            return o;
        }

        static int Size(Type t)
        {
            return t == typeof(sbyte) || t == typeof(byte) ? 1 : t == typeof(short) || t == typeof(ushort) ? 2 : t == typeof(long) ? 8 : 4;
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static MemberInfo[] Members(Type t)
        {
            return members.GetOrAdd(t, type =>
            {
                if (typeof(IEnumerable).IsAssignableFrom(type))
                    throw new NotSupportedException("Serialization does not support " + type);
                IEnumerable<MemberInfo> props = type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
                IEnumerable<MemberInfo> fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly);
                return props.OrderBy(p => p.MetadataToken).Concat(fields.OrderBy(f => f.MetadataToken)).ToArray();
            });
        }
    }
}
