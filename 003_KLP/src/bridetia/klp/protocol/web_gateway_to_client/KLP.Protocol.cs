/*
 * Defines two Thrift structs: a reply carrying a request key, a nested Error, a URL, a compressed
 * flag and a binary payload, and a notification carrying only the binary payload. Each property
 * setter raises a flag in __isset, and Write sends only flagged fields (reference fields must also
 * be non-null), so a field never assigned stays off the wire. Read loops over incoming fields
 * until the Stop marker, choosing by field ID and checking the wire type; wrong types and unknown
 * IDs are skipped, not rejected. Read never resets values or flags first, so a reused object keeps
 * any field the input lacks.
 */
namespace bridetia.klp.protocol.web_gateway_to_client
{
  /// <summary>
  /// Reply struct with field IDs 1 to 5; those IDs, not the names, are what Read matches and Write
  /// emits.
  /// </summary>
  [System.Serializable]
  public class AnsBribevelBusinessContents : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields are meant to be set through the properties; assigning one directly leaves its
    /// __isset flag false, and Write would then omit it.
    /// </summary>
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private string _url;
    private bool _compressed;
    /// <summary>
    /// Sent as Thrift binary, which shares the String type code, which is why Read and Write test
    /// TType.String for it.
    /// </summary>
    private byte[] _business_contents_message;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        // The flag is raised for any value, including null; Write's separate null test is what
        // keeps a null off the wire.
        __isset.request_key = true;
        this._request_key = value;
      }
    }

    public global::bridetia.klp.protocol.error.Error Result
    {
      get
      {
        return _result;
      }
      set
      {
        __isset.result = true;
        this._result = value;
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

    public bool Compressed
    {
      get
      {
        return _compressed;
      }
      set
      {
        __isset.compressed = true;
        this._compressed = value;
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

    /// <summary>
    /// All flags start false; because this is a public field of struct type, a caller can clear one
    /// flag in place to drop that field from Write without touching its value.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool url;
      public bool compressed;
      public bool business_contents_message;
    }

    public AnsBribevelBusinessContents()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        // Each header gives the field's wire type and ID; a Stop type ends the struct and carries
        // no usable ID.
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          // Example: field 1 arriving as I32 instead of I64 is skipped, so Request_key and its
          // flag keep whatever they held before.
          case 1:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Request_key = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new Error is made each time, so a repeated field 2 replaces the earlier object
              // rather than merging into it.
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Url = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              Compressed = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              Business_contents_message = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped by type, so a peer sending extra fields can still be read.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, skipped or not, but never after Stop because the loop has
        // already broken.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsBribevelBusinessContents");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each block sets Name, Type and ID again before
      // WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Value-type fields are written whenever flagged, so an explicitly assigned 0 or false is
      // still sent.
      if (__isset.request_key) {
        field.Name = "request_key";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Request_key);
        oprot.WriteFieldEnd();
      }
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Url != null && __isset.url) {
        field.Name = "url";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      if (__isset.compressed) {
        field.Name = "compressed";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Compressed);
        oprot.WriteFieldEnd();
      }
      if (Business_contents_message != null && __isset.business_contents_message) {
        field.Name = "business_contents_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Business_contents_message);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends the reader's loop; without it Read would run on into whatever
      // follows.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsBribevelBusinessContents(");
        // ToString prints every field whatever its __isset flag, so unset fields show as default
        // values.
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Url: ");
        __sb.Append(Url);
        __sb.Append(",Compressed: ");
        __sb.Append(Compressed);
        __sb.Append(",Business_contents_message: ");
        // A byte array goes through Append(object), so this prints the type name, not the bytes,
        // and prints nothing when it is null.
        __sb.Append(Business_contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Notification struct with a single field; its payload uses ID 1, not the ID 5 the reply struct
  /// uses.
  /// </summary>
  [System.Serializable]
  public class NtfBribevelBusinessContents : Thrift.Protocol.TBase
  {
    private byte[] _business_contents_message;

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

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool business_contents_message;
    }

    public NtfBribevelBusinessContents()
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
            if (field.Type == Thrift.Protocol.TType.String) {
              Business_contents_message = iprot.ReadBinary();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfBribevelBusinessContents");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Same rule as the reply: written only when flagged and non-null, followed by Stop.
      if (Business_contents_message != null && __isset.business_contents_message) {
        field.Name = "business_contents_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Business_contents_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfBribevelBusinessContents(");
        __sb.Append("Business_contents_message: ");
        __sb.Append(Business_contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
