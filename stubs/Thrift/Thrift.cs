// Stand-in for the synchronous Apache Thrift C# library that the generated files call: TBase,
// TProtocol, TBinaryProtocol (struct bodies only, no message headers), TProtocolUtil.Skip and the
// stream transport. The served ApacheThrift package is async-only and has none of these types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Thrift.Transport;

namespace Thrift
{
    public class TException : Exception
    {
        public TException(string message) : base(message) { }
    }
}

// Two generated files have `using Thrift.Collections;`: THashSet keeps the namespace in the assembly.
namespace Thrift.Collections
{
    [Serializable]
    public class THashSet<T> : HashSet<T> { }
}

namespace Thrift.Protocol
{
    public interface TBase
    {
        void Read(TProtocol iprot);
        void Write(TProtocol oprot);
    }

    public enum TType : byte
    {
        Stop = 0, Void = 1, Bool = 2, Byte = 3, Double = 4, I16 = 6, I32 = 8, I64 = 10,
        String = 11, Struct = 12, Map = 13, Set = 14, List = 15
    }

    public struct TField
    {
        public TField(string name, TType type, short id) { Name = name; Type = type; ID = id; }
        public string Name { get; set; }
        public TType Type { get; set; }
        public short ID { get; set; }
    }

    public struct TStruct
    {
        public TStruct(string name) { Name = name; }
        public string Name { get; set; }
    }

    public struct TList
    {
        public TList(TType elementType, int count) { ElementType = elementType; Count = count; }
        public TType ElementType { get; set; }
        public int Count { get; set; }
    }

    public struct TSet
    {
        public TSet(TType elementType, int count) { ElementType = elementType; Count = count; }
        public TType ElementType { get; set; }
        public int Count { get; set; }
    }

    public struct TMap
    {
        public TMap(TType keyType, TType valueType, int count) { KeyType = keyType; ValueType = valueType; Count = count; }
        public TType KeyType { get; set; }
        public TType ValueType { get; set; }
        public int Count { get; set; }
    }

    public abstract class TProtocol
    {
        protected TTransport trans;
        protected TProtocol(TTransport trans) { this.trans = trans; }

        public abstract void WriteStructBegin(TStruct struc);
        public abstract void WriteStructEnd();
        public abstract void WriteFieldBegin(TField field);
        public abstract void WriteFieldEnd();
        public abstract void WriteFieldStop();
        public abstract void WriteMapBegin(TMap map);
        public abstract void WriteMapEnd();
        /// <summary>
        /// No WriteSetBegin or WriteSetEnd are declared here, unlike Thrift's TProtocol, so a set
        /// can be read or skipped through this stub but never written.
        /// </summary>
        public abstract void WriteListBegin(TList list);
        public abstract void WriteListEnd();
        public abstract void WriteBool(bool b);
        public abstract void WriteByte(byte b);
        public abstract void WriteI16(short i16);
        public abstract void WriteI32(int i32);
        public abstract void WriteI64(long i64);
        public abstract void WriteDouble(double d);
        public abstract void WriteBinary(byte[] b);
        public virtual void WriteString(string s) { WriteBinary(Encoding.UTF8.GetBytes(s)); }

        public abstract TStruct ReadStructBegin();
        public abstract void ReadStructEnd();
        public abstract TField ReadFieldBegin();
        public abstract void ReadFieldEnd();
        public abstract TMap ReadMapBegin();
        public abstract void ReadMapEnd();
        public abstract TList ReadListBegin();
        public abstract void ReadListEnd();
        public abstract TSet ReadSetBegin();
        public abstract void ReadSetEnd();
        public abstract bool ReadBool();
        public abstract byte ReadByte();
        public abstract short ReadI16();
        public abstract int ReadI32();
        public abstract long ReadI64();
        public abstract double ReadDouble();
        public abstract byte[] ReadBinary();
        public virtual string ReadString() { return Encoding.UTF8.GetString(ReadBinary()); }
    }

    /// <summary>Thrift's binary encoding: big-endian numbers, a field as type byte + i16 id, stop byte 0.</summary>
    public class TBinaryProtocol : TProtocol
    {
        public TBinaryProtocol(TTransport trans) : base(trans) { }

        void WriteBytes(byte[] b) { trans.Write(b, 0, b.Length); }

        byte[] ReadBytes(int n)
        {
            if (n < 0) throw new TException("negative length: " + n);
            byte[] b = new byte[n];
            trans.ReadAll(b, 0, n);
            return b;
        }

        static byte[] BigEndian(byte[] b) { if (BitConverter.IsLittleEndian) Array.Reverse(b); return b; }

        public override void WriteStructBegin(TStruct struc) { }
        public override void WriteStructEnd() { }
        public override void WriteFieldBegin(TField field) { WriteByte((byte)field.Type); WriteI16(field.ID); }
        public override void WriteFieldEnd() { }
        public override void WriteFieldStop() { WriteByte((byte)TType.Stop); }
        public override void WriteMapBegin(TMap map) { WriteByte((byte)map.KeyType); WriteByte((byte)map.ValueType); WriteI32(map.Count); }
        public override void WriteMapEnd() { }
        public override void WriteListBegin(TList list) { WriteByte((byte)list.ElementType); WriteI32(list.Count); }
        public override void WriteListEnd() { }
        public override void WriteBool(bool b) { WriteByte(b ? (byte)1 : (byte)0); }
        public override void WriteByte(byte b) { WriteBytes(new[] { b }); }
        public override void WriteI16(short i16) { WriteBytes(BigEndian(BitConverter.GetBytes(i16))); }
        public override void WriteI32(int i32) { WriteBytes(BigEndian(BitConverter.GetBytes(i32))); }
        public override void WriteI64(long i64) { WriteBytes(BigEndian(BitConverter.GetBytes(i64))); }
        public override void WriteDouble(double d) { WriteI64(BitConverter.DoubleToInt64Bits(d)); }
        public override void WriteBinary(byte[] b) { WriteI32(b.Length); WriteBytes(b); }

        public override TStruct ReadStructBegin() { return new TStruct(""); }
        public override void ReadStructEnd() { }
        public override TField ReadFieldBegin()
        {
            TField field = new TField("", (TType)ReadByte(), 0);
            if (field.Type != TType.Stop) field.ID = ReadI16();
            return field;
        }
        public override void ReadFieldEnd() { }
        public override TMap ReadMapBegin() { TType k = (TType)ReadByte(); TType v = (TType)ReadByte(); return new TMap(k, v, ReadI32()); }
        public override void ReadMapEnd() { }
        public override TList ReadListBegin() { TType e = (TType)ReadByte(); return new TList(e, ReadI32()); }
        public override void ReadListEnd() { }
        public override TSet ReadSetBegin() { TType e = (TType)ReadByte(); return new TSet(e, ReadI32()); }
        public override void ReadSetEnd() { }
        public override bool ReadBool() { return ReadByte() != 0; }
        public override byte ReadByte() { return ReadBytes(1)[0]; }
        public override short ReadI16() { return BitConverter.ToInt16(BigEndian(ReadBytes(2)), 0); }
        public override int ReadI32() { return BitConverter.ToInt32(BigEndian(ReadBytes(4)), 0); }
        public override long ReadI64() { return BitConverter.ToInt64(BigEndian(ReadBytes(8)), 0); }
        public override double ReadDouble() { return BitConverter.Int64BitsToDouble(ReadI64()); }
        public override byte[] ReadBinary() { return ReadBytes(ReadI32()); }
    }

    public static class TProtocolUtil
    {
        public static void Skip(TProtocol prot, TType type)
        {
            switch (type)
            {
                case TType.Bool: prot.ReadBool(); break;
                case TType.Byte: prot.ReadByte(); break;
                case TType.I16: prot.ReadI16(); break;
                case TType.I32: prot.ReadI32(); break;
                case TType.I64: prot.ReadI64(); break;
                case TType.Double: prot.ReadDouble(); break;
                case TType.String: prot.ReadBinary(); break;
                case TType.Struct:
                    prot.ReadStructBegin();
                    while (true)
                    {
                        TField field = prot.ReadFieldBegin();
                        if (field.Type == TType.Stop) break;
                        Skip(prot, field.Type);
                        prot.ReadFieldEnd();
                    }
                    prot.ReadStructEnd();
                    break;
                case TType.Map:
                    TMap map = prot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++) { Skip(prot, map.KeyType); Skip(prot, map.ValueType); }
                    prot.ReadMapEnd();
                    break;
                case TType.Set:
                    TSet set = prot.ReadSetBegin();
                    for (int i = 0; i < set.Count; i++) Skip(prot, set.ElementType);
                    prot.ReadSetEnd();
                    break;
                case TType.List:
                    TList list = prot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++) Skip(prot, list.ElementType);
                    prot.ReadListEnd();
                    break;
                default:
                    throw new TException("cannot skip type " + type);
            }
        }
    }
}

namespace Thrift.Transport
{
    /// <summary>
    /// Only Read, Write and ReadAll exist in this stub, whereas Thrift's TTransport also has
    /// IsOpen, Open, Close and Flush, so nothing here opens, closes or buffers a connection.
    /// </summary>
    public abstract class TTransport
    {
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);

        public void ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = Read(buf, off + got, len - got);
                // Running out of input raises a plain TException in this stub, where Thrift raises
                // a TTransportException for the end of the stream.
                if (n <= 0) throw new TException("end of stream after " + got + " of " + len + " bytes");
                got += n;
            }
        }
    }

    /// <summary>Reads from one stream and writes straight through to another; either may be null.</summary>
    public class TStreamTransport : TTransport
    {
        readonly Stream input;
        readonly Stream output;

        public TStreamTransport(Stream input, Stream output) { this.input = input; this.output = output; }

        public override int Read(byte[] buf, int off, int len)
        {
            if (input == null) throw new TException("no input stream");
            return input.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            if (output == null) throw new TException("no output stream");
            output.Write(buf, off, len);
        }
    }
}
