/*
 * Holds a Thrift struct with a request key, a URL, a binary message body and a compress flag, and
 * moves it to and from a Thrift protocol stream. Each property setter also raises the matching
 * flag in __isset. Read assigns fields through those setters, and Write checks the flags so that
 * only assigned fields are sent. Read matches on field ID and wire type only, never on the name,
 * so IDs 1 to 4 must agree on both sides.
 */
namespace bridetia.klp.protocol.client_to_web_gateway
{
  [System.Serializable]
  public class ReqBribevelBusinessContents : Thrift.Protocol.TBase
  {
    private long _request_key;
    private string _url;
    private byte[] _business_contents_message;
    private bool _compress;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        // The flag is raised even for a default value, so setting Request_key to 0 still marks it
        // present and Write sends it.
        __isset.request_key = true;
        this._request_key = value;
      }
    }

    public string Url
    {
      get
      {
        return _url;
      }
      set
      {
        __isset.url = true;
        this._url = value;
      }
    }

    public byte[] Business_contents_message
    {
      get
      {
        return _business_contents_message;
      }
      set
      {
        __isset.business_contents_message = true;
        this._business_contents_message = value;
      }
    }

    public bool Compress
    {
      get
      {
        return _compress;
      }
      set
      {
        __isset.compress = true;
        this._compress = value;
      }
    }

    /// <summary>
    /// This is a public mutable struct with one presence flag per field. Every flag starts false,
    /// so a new instance writes only a stop marker until a property is assigned.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool url;
      public bool business_contents_message;
      public bool compress;
    }

    public ReqBribevelBusinessContents()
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
            if (field.Type == Thrift.Protocol.TType.I64) {
              Request_key = iprot.ReadI64();
            } else { 
              // A known ID that arrives with an unexpected wire type is skipped, not read. For
              // example, ID 1 sent as I32 leaves Request_key at 0 with its flag false.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              Url = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              // Binary data travels under the String wire type, so this case tests for
              // TType.String and then reads raw bytes with ReadBinary.
              Business_contents_message = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              Compress = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown IDs, such as 5 from a peer with more fields, are skipped so the rest of the
            // struct still parses.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqBribevelBusinessContents");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.request_key) {
        field.Name = "request_key";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Request_key);
        oprot.WriteFieldEnd();
      }
      // Reference fields need both a non-null value and the flag. Setting Url to null raises the
      // flag, but the field is still left out.
      if (Url != null && __isset.url) {
        field.Name = "url";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      if (Business_contents_message != null && __isset.business_contents_message) {
        field.Name = "business_contents_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Business_contents_message);
        oprot.WriteFieldEnd();
      }
      if (__isset.compress) {
        field.Name = "compress";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Compress);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the struct, and Read depends on it to leave its loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqBribevelBusinessContents(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Url: ");
        __sb.Append(Url);
        __sb.Append(",Business_contents_message: ");
        __sb.Append(Business_contents_message);
        __sb.Append(",Compress: ");
        __sb.Append(Compress);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
