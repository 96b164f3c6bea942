/*
 * Holds two Thrift structs. ObjectId pairs an ObjectType with a 64-bit serial. ForwardToObject
 * carries an integer Ssn, a source and a destination ObjectId, and an opaque byte message.
 * ForwardToObject reads and writes its two ObjectId fields by calling ObjectId.Read and
 * ObjectId.Write on the same protocol, so each nested struct sits inline within the outer one. In
 * both structs, setters raise the __isset flags, Read assigns through those setters, and Write
 * sends only flagged fields, keyed by field ID and wire type.
 */
namespace bridetia.klp.protocol.contents_to_contents
{
  [System.Serializable]
  public class ObjectId : Thrift.Protocol.TBase
  {
    private ObjectType _type;
    private long _serial;

    public ObjectType Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }

    public long Serial
    {
      get
      {
        return _serial;
      }
      set
      {
        __isset.serial = true;
        this._serial = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool type;
      public bool serial;
    }

    public ObjectId()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The 32-bit integer is cast straight to ObjectType, and this code does not check
              // that it is one of ObjectType's named values.
              Type = (ObjectType)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Serial = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ObjectId");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.type) {
        field.Name = "type";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Write sends the value back by casting it to int, so Type goes out under field ID 1 as
        // the same integer that Read cast in.
        oprot.WriteI32((int)Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.serial) {
        field.Name = "serial";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Serial);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ObjectId(");
        __sb.Append("Type: ");
        __sb.Append(Type);
        __sb.Append(",Serial: ");
        __sb.Append(Serial);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  [System.Serializable]
  public class ForwardToObject : Thrift.Protocol.TBase
  {
    private int _ssn;
    private ObjectId _source;
    private ObjectId _destination;
    private byte[] _message;

    public int Ssn
    {
      get
      {
        return _ssn;
      }
      set
      {
        __isset.ssn = true;
        this._ssn = value;
      }
    }

    public ObjectId Source
    {
      get
      {
        return _source;
      }
      set
      {
        __isset.source = true;
        this._source = value;
      }
    }

    public ObjectId Destination
    {
      get
      {
        return _destination;
      }
      set
      {
        __isset.destination = true;
        this._destination = value;
      }
    }

    public byte[] Message
    {
      get
      {
        return _message;
      }
      set
      {
        __isset.message = true;
        this._message = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool ssn;
      public bool source;
      public bool destination;
      public bool message;
    }

    public ForwardToObject()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Ssn = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new ObjectId is created before reading, so any ObjectId previously held in
              // Source is replaced rather than changed. The nested Read consumes the whole inner
              // struct up to its own stop marker before the outer loop continues.
              Source = new ObjectId();
              Source.Read(iprot);
            } else { 
              // If field 2 arrives with a type other than struct, Source keeps its current value
              // (null on a new instance), and a new instance's flag stays false.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Destination = new ObjectId();
              Destination.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              // Field 4 uses the String wire type for raw bytes, matching the WriteBinary call in
              // Write.
              Message = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown IDs are skipped, including whole nested structs, so extra fields from a peer
            // do not break parsing.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ForwardToObject");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      // Both ObjectId fields are written only when they are non-null and flagged. Assigning null
      // leaves the flag true but omits the field, so the receiver sees Source as null.
      if (Source != null && __isset.source) {
        field.Name = "source";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        // The nested struct is written between the outer field's begin and end calls, the same
        // order Read expects.
        Source.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Destination != null && __isset.destination) {
        field.Name = "destination";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Destination.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ForwardToObject(");
        __sb.Append("Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",Source: ");
        // A null ObjectId prints as <null> instead of calling ToString on null. A set one embeds
        // the nested text, which for Serial 7 ends with ",Serial: 7)".
        __sb.Append(Source == null ? "<null>" : Source.ToString());
        __sb.Append(",Destination: ");
        __sb.Append(Destination == null ? "<null>" : Destination.ToString());
        __sb.Append(",Message: ");
        __sb.Append(Message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
