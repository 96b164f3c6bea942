/*
 * Holds a set of message classes, each a plain data holder that reads itself from, and writes
 * itself to, a Thrift TProtocol. Every property setter also raises a matching flag in the class's
 * public __isset struct. Write emits only fields whose flag is set, and for strings, byte arrays
 * and nested structs also non-null, so an untouched field is absent from the output rather than
 * sent as zero. Read loops over field headers until the Stop marker, dispatches on the numeric
 * field ID, assigns through the setters so the flags follow what arrived, and skips any field with
 * an unknown ID or an unexpected type. Nested values such as Error, UserLocation and SessionInfo
 * are read and written in place by their own Read and Write.
 */
namespace bridetia.klp.protocol.user_gateway_to_client
{
  /// <summary>
  /// Carries a request key, an Error result and five 32-bit integers (Ssn, Klp_server,
  /// Klp_protocol, Contents_server, Contents_protocol) under field IDs 1 through 7. The
  /// Serializable attribute lets .NET runtime serializers copy the private fields together with
  /// __isset; it plays no part in the Thrift encoding done by Read and Write.
  /// </summary>
  [System.Serializable]
  public class AnsVersion : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The backing fields start at their type defaults, 0 or null, and a getter returns that
    /// default even when nothing was ever set or received, so consult __isset to tell an absent
    /// field from a zero.
    /// </summary>
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private int _ssn;
    private int _klp_server;
    private int _klp_protocol;
    private int _contents_server;
    private int _contents_protocol;

    /// <summary>
    /// Request_key sits at ID 1 as I64 in every class here that has one, from AnsVersion through
    /// Pong; this class only stores it and writes it back as given, and pairs it with nothing.
    /// </summary>
    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        // The flag is raised before the store, and no setter ever lowers it, so assigning 0 still
        // makes Write emit the field with the value 0.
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

    public int Klp_server
    {
      get
      {
        return _klp_server;
      }
      set
      {
        __isset.klp_server = true;
        this._klp_server = value;
      }
    }

    public int Klp_protocol
    {
      get
      {
        return _klp_protocol;
      }
      set
      {
        __isset.klp_protocol = true;
        this._klp_protocol = value;
      }
    }

    public int Contents_server
    {
      get
      {
        return _contents_server;
      }
      set
      {
        __isset.contents_server = true;
        this._contents_server = value;
      }
    }

    public int Contents_protocol
    {
      get
      {
        return _contents_protocol;
      }
      set
      {
        __isset.contents_protocol = true;
        this._contents_protocol = value;
      }
    }

    /// <summary>
    /// __isset is a public mutable struct field. Callers can clear a flag directly to keep a field
    /// out of Write without touching its value, and no member here ever resets the flags, not even
    /// Read.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool ssn;
      public bool klp_server;
      public bool klp_protocol;
      public bool contents_server;
      public bool contents_protocol;
    }

    /// <summary>
    /// Leaves every field at its default and every flag false, so a fresh instance writes as an
    /// empty struct containing only the Stop marker.
    /// </summary>
    public AnsVersion()
    {
    }

    /// <summary>
    /// Fills this instance from iprot one field at a time. Flags are only ever turned on, so
    /// reading into an instance that already holds values keeps the old value of any field absent
    /// from the input; use a fresh instance to get only what arrived. If a field ID appears twice,
    /// the later value wins.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        // Each iteration consumes one field header. A header of type Stop ends the struct, and
        // this method reads nothing after it.
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Dispatch goes by numeric ID and type only; the field name in the header is never
        // consulted. Example: an incoming field with ID 4 and type I32 lands in Klp_server, while
        // ID 4 with type String is skipped, and Klp_server keeps its prior value and flag.
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Request_key = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new Error is allocated for each occurrence and then fills itself from the same
              // stream. Because it is assigned through the setter before its Read runs, the result
              // flag is already set if that inner Read fails partway.
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Ssn = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Klp_server = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Klp_protocol = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Contents_server = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Contents_protocol = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are stepped over with TProtocolUtil.Skip, which consumes the whole value
          // of the given type, nested structs and containers included. A sender that adds new
          // fields can therefore still be read, and the new fields are dropped.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs after every handled or skipped field to keep the protocol's field
        // framing in step. The Stop header breaks out before this call, and ReadStructEnd then
        // closes the struct.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits the flagged fields in ascending ID order, followed by the Stop marker. Integer fields
    /// depend only on their flag, while the nested Result also needs a non-null value, so setting
    /// Result = null raises the flag yet writes nothing for ID 2.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsVersion");
      oprot.WriteStructBegin(struc);
      // One field header serves all fields. Name, Type and ID are set afresh before each
      // WriteFieldBegin, so any new block added here must assign all three.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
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
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      if (__isset.klp_server) {
        field.Name = "klp_server";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Klp_server);
        oprot.WriteFieldEnd();
      }
      if (__isset.klp_protocol) {
        field.Name = "klp_protocol";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Klp_protocol);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_server) {
        field.Name = "contents_server";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_server);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_protocol) {
        field.Name = "contents_protocol";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_protocol);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends the field loop in a reader's Read; without it the reader
      // would run on into whatever follows this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Appends every property regardless of its flag, so an unset integer prints as 0 and cannot be
    /// told apart from a received 0; only Result gets an explicit &lt;null&gt; placeholder.
    /// Example: a fresh instance with only Ssn = 5 prints AnsVersion(Request_key: 0,Result:
    /// &lt;null&gt;,Ssn: 5,Klp_server: 0,Klp_protocol: 0,Contents_server: 0,Contents_protocol: 0).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsVersion(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",Klp_server: ");
        __sb.Append(Klp_server);
        __sb.Append(",Klp_protocol: ");
        __sb.Append(Klp_protocol);
        __sb.Append(",Contents_server: ");
        __sb.Append(Contents_server);
        __sb.Append(",Contents_protocol: ");
        __sb.Append(Contents_protocol);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Adds a string Ip, an int Port, a 64-bit Gsn and a string Contents_result at IDs 3 to 6 to the
  /// request key and Error result. Because it mixes value-type and reference fields, its Write
  /// applies both gating rules side by side.
  /// </summary>
  [System.Serializable]
  public class AnsLogin : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    /// <summary>
    /// The two string fields start out null, and Write never emits a null string even when its flag
    /// is set.
    /// </summary>
    private string _ip;
    private int _port;
    private long _gsn;
    private string _contents_result;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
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

    public string Ip
    {
      get
      {
        return _ip;
      }
      set
      {
        __isset.ip = true;
        this._ip = value;
      }
    }

    public int Port
    {
      get
      {
        return _port;
      }
      set
      {
        __isset.port = true;
        this._port = value;
      }
    }

    public long Gsn
    {
      get
      {
        return _gsn;
      }
      set
      {
        __isset.gsn = true;
        this._gsn = value;
      }
    }

    public string Contents_result
    {
      get
      {
        return _contents_result;
      }
      set
      {
        __isset.contents_result = true;
        this._contents_result = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool ip;
      public bool port;
      public bool gsn;
      public bool contents_result;
    }

    public AnsLogin()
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Strings are accepted only under TType.String. A field with ID 3 of any other type is
            // skipped, leaving Ip and its flag as they were.
            if (field.Type == Thrift.Protocol.TType.String) {
              Ip = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Port = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Gsn is read as I64 while Port beside it is I32. A sender that writes Gsn as I32 has
            // it skipped rather than widened, so Gsn stays 0 and unflagged.
            if (field.Type == Thrift.Protocol.TType.I64) {
              Gsn = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              Contents_result = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsLogin");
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
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Ip and Contents_result follow the reference rule: both the flag and a non-null value are
      // required. Ip = null followed by Write therefore drops ID 3 entirely, and the reader sees
      // Ip as never set.
      if (Ip != null && __isset.ip) {
        field.Name = "ip";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Ip);
        oprot.WriteFieldEnd();
      }
      if (__isset.port) {
        field.Name = "port";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Port);
        oprot.WriteFieldEnd();
      }
      if (__isset.gsn) {
        field.Name = "gsn";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Gsn);
        oprot.WriteFieldEnd();
      }
      if (Contents_result != null && __isset.contents_result) {
        field.Name = "contents_result";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Contents_result);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsLogin(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Ip: ");
        // StringBuilder.Append with a null string appends nothing, so an unset Ip shows as "Ip: "
        // with an empty value rather than <null>.
        __sb.Append(Ip);
        __sb.Append(",Port: ");
        __sb.Append(Port);
        __sb.Append(",Gsn: ");
        __sb.Append(Gsn);
        __sb.Append(",Contents_result: ");
        __sb.Append(Contents_result);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// The smallest answer layout: only the request key at ID 1 and the Error result at ID 2.
  /// AnsLeaveRoom has the same IDs and types, so with equal values the field content of the two
  /// cannot tell them apart.
  /// </summary>
  [System.Serializable]
  public class AnsLogout : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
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

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
    }

    public AnsLogout()
    {
    }

    /// <summary>
    /// The same loop with only two known IDs. Any other ID, including those that AnsVersion or
    /// AnsLogin use, is skipped, so reading another answer's fields into this class yields only the
    /// shared request key and result.
    /// </summary>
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsLogout");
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
      // Result is the only field here guarded by a null check, because it is the only
      // reference-typed field.
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsLogout(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Pairs an Error result at ID 1 with an opaque byte payload, Enveloped_message, at ID 2 and an
  /// int Server_type at ID 3. The payload is carried as it is and never parsed by this class.
  /// Compared with ForwardMessage, the payload and Server_type sit one ID higher because Result
  /// takes ID 1.
  /// </summary>
  [System.Serializable]
  public class ErrorForwardMessage : Thrift.Protocol.TBase
  {
    private global::bridetia.klp.protocol.error.Error _result;
    /// <summary>
    /// The setter stores the caller's array reference itself, so changing that array after
    /// assignment changes what Write sends.
    /// </summary>
    private byte[] _enveloped_message;
    private int _server_type;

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

    public byte[] Enveloped_message
    {
      get
      {
        return _enveloped_message;
      }
      set
      {
        __isset.enveloped_message = true;
        this._enveloped_message = value;
      }
    }

    public int Server_type
    {
      get
      {
        return _server_type;
      }
      set
      {
        __isset.server_type = true;
        this._server_type = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool result;
      public bool enveloped_message;
      public bool server_type;
    }

    public ErrorForwardMessage()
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
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Binary data shares TType.String on the wire. ReadBinary returns raw bytes where
            // ReadString would decode text, so the type check cannot tell the two apart and only
            // the ID decides which is meant.
            if (field.Type == Thrift.Protocol.TType.String) {
              Enveloped_message = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Server_type = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ErrorForwardMessage");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Enveloped_message != null && __isset.enveloped_message) {
        field.Name = "enveloped_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        // WriteBinary is the counterpart of ReadBinary above. A zero-length array is non-null and
        // is still written as an empty payload; only null suppresses ID 2.
        oprot.WriteBinary(Enveloped_message);
        oprot.WriteFieldEnd();
      }
      if (__isset.server_type) {
        field.Name = "server_type";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Server_type);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ErrorForwardMessage(");
        __sb.Append("Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Enveloped_message: ");
        // Append(object) on a byte array falls back to the array's ToString, which yields the type
        // name rather than the contents, so this text shows none of the payload bytes.
        __sb.Append(Enveloped_message);
        __sb.Append(",Server_type: ");
        __sb.Append(Server_type);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Two 64-bit fields: the request key at ID 1 and Time_stamp at ID 2. Pong has identical IDs and
  /// types, so Ping fields read cleanly into a Pong and the reverse; only the struct name handed to
  /// WriteStructBegin and the ToString label differ.
  /// </summary>
  [System.Serializable]
  public class Ping : Thrift.Protocol.TBase
  {
    private long _request_key;
    private long _time_stamp;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        __isset.request_key = true;
        this._request_key = value;
      }
    }

    /// <summary>
    /// Time_stamp is a bare long. This class applies no unit or epoch to it and writes it back
    /// exactly as it was set.
    /// </summary>
    public long Time_stamp
    {
      get
      {
        return _time_stamp;
      }
      set
      {
        __isset.time_stamp = true;
        this._time_stamp = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool time_stamp;
    }

    public Ping()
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Time_stamp = iprot.ReadI64();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Ping");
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
      if (__isset.time_stamp) {
        field.Name = "time_stamp";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time_stamp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Ping(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Time_stamp: ");
        __sb.Append(Time_stamp);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// An answer with the request key (1), Category_id (2), Error result (3), Room_id (4) and
  /// Contents_error_code (5). Result sits at ID 3 here, not at 2 as in the login, logout and
  /// version answers, so code handling several answers must not assume a fixed ID for the result.
  /// </summary>
  [System.Serializable]
  public class AnsCreateAndJoinRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private int _category_id;
    private global::bridetia.klp.protocol.error.Error _result;
    private long _room_id;
    private int _contents_error_code;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        __isset.request_key = true;
        this._request_key = value;
      }
    }

    public int Category_id
    {
      get
      {
        return _category_id;
      }
      set
      {
        __isset.category_id = true;
        this._category_id = value;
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

    public long Room_id
    {
      get
      {
        return _room_id;
      }
      set
      {
        __isset.room_id = true;
        this._room_id = value;
      }
    }

    public int Contents_error_code
    {
      get
      {
        return _contents_error_code;
      }
      set
      {
        __isset.contents_error_code = true;
        this._contents_error_code = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool category_id;
      public bool result;
      public bool room_id;
      public bool contents_error_code;
    }

    public AnsCreateAndJoinRoom()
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Category_id is I32 at ID 2, while in AnsLogout the same ID 2 holds a struct. Read
            // checks the type as well as the ID, so a mismatch is skipped rather than misread.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Room_id = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Contents_error_code = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsCreateAndJoinRoom");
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
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      // Fields are written in ID order, so Result (ID 3) falls between Category_id and Room_id.
      // The receiving Read does not rely on that order, since it switches on each ID as it
      // arrives.
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_error_code) {
        field.Name = "contents_error_code";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_error_code);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsCreateAndJoinRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Room_id: ");
        __sb.Append(Room_id);
        __sb.Append(",Contents_error_code: ");
        __sb.Append(Contents_error_code);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same five fields, IDs and types as AnsCreateAndJoinRoom and AnsRandomJoinRoom. The three
  /// classes differ only in the struct name passed to WriteStructBegin and the label in ToString.
  /// </summary>
  [System.Serializable]
  public class AnsJoinRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private int _category_id;
    private global::bridetia.klp.protocol.error.Error _result;
    private long _room_id;
    private int _contents_error_code;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        __isset.request_key = true;
        this._request_key = value;
      }
    }

    public int Category_id
    {
      get
      {
        return _category_id;
      }
      set
      {
        __isset.category_id = true;
        this._category_id = value;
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

    public long Room_id
    {
      get
      {
        return _room_id;
      }
      set
      {
        __isset.room_id = true;
        this._room_id = value;
      }
    }

    public int Contents_error_code
    {
      get
      {
        return _contents_error_code;
      }
      set
      {
        __isset.contents_error_code = true;
        this._contents_error_code = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool category_id;
      public bool result;
      public bool room_id;
      public bool contents_error_code;
    }

    public AnsJoinRoom()
    {
    }

    /// <summary>
    /// Room_id and Contents_error_code both default to 0, so after this Read a caller must check
    /// __isset.room_id and __isset.contents_error_code to know whether those values actually
    /// arrived.
    /// </summary>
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Room_id = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Contents_error_code = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsJoinRoom");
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
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_error_code) {
        field.Name = "contents_error_code";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_error_code);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsJoinRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Room_id: ");
        __sb.Append(Room_id);
        __sb.Append(",Contents_error_code: ");
        __sb.Append(Contents_error_code);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// A third copy of the room-answer layout. If the three classes are to stay interchangeable, any
  /// change to a field ID or type here must be repeated in AnsCreateAndJoinRoom and AnsJoinRoom.
  /// </summary>
  [System.Serializable]
  public class AnsRandomJoinRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private int _category_id;
    private global::bridetia.klp.protocol.error.Error _result;
    private long _room_id;
    private int _contents_error_code;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        __isset.request_key = true;
        this._request_key = value;
      }
    }

    public int Category_id
    {
      get
      {
        return _category_id;
      }
      set
      {
        __isset.category_id = true;
        this._category_id = value;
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

    public long Room_id
    {
      get
      {
        return _room_id;
      }
      set
      {
        __isset.room_id = true;
        this._room_id = value;
      }
    }

    public int Contents_error_code
    {
      get
      {
        return _contents_error_code;
      }
      set
      {
        __isset.contents_error_code = true;
        this._contents_error_code = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool category_id;
      public bool result;
      public bool room_id;
      public bool contents_error_code;
    }

    public AnsRandomJoinRoom()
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Room_id = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Contents_error_code is a plain int kept beside the Error struct. The two are read and
          // written independently, and nothing here relates one to the other.
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Contents_error_code = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsRandomJoinRoom");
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
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_error_code) {
        field.Name = "contents_error_code";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_error_code);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsRandomJoinRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Room_id: ");
        __sb.Append(Room_id);
        __sb.Append(",Contents_error_code: ");
        __sb.Append(Contents_error_code);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Carries only the request key and the Error result, in the same layout as AnsLogout.
  /// </summary>
  [System.Serializable]
  public class AnsLeaveRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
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

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
    }

    public AnsLeaveRoom()
    {
    }

    /// <summary>
    /// Apart from the two known IDs, every field is skipped, so a room answer's Category_id or
    /// Room_id read into this class is silently dropped.
    /// </summary>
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsLeaveRoom");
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
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsLeaveRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// A single-field message holding a RemoveUserReason at ID 1, carried on the wire as I32.
  /// </summary>
  [System.Serializable]
  public class NtfLeaveRoom : Thrift.Protocol.TBase
  {
    /// <summary>
    /// _reason starts as default(RemoveUserReason). While the flag is unset, that default cannot be
    /// told apart from a received value equal to it.
    /// </summary>
    private RemoveUserReason _reason;

    public RemoveUserReason Reason
    {
      get
      {
        return _reason;
      }
      set
      {
        __isset.reason = true;
        this._reason = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool reason;
    }

    public NtfLeaveRoom()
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
              // The value is rebuilt by an explicit cast from the 32-bit integer that was read. No
              // range check happens here, so whatever number arrives is passed to that cast as it
              // is.
              Reason = (RemoveUserReason)iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfLeaveRoom");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.reason) {
        field.Name = "reason";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Written as (int)Reason under TType.I32, the inverse of the cast in Read, so a value
        // round-trips as the same integer.
        oprot.WriteI32((int)Reason);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfLeaveRoom(");
        __sb.Append("Reason: ");
        __sb.Append(Reason);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same single-field RemoveUserReason layout as NtfLeaveRoom, ID 1 as I32, so the field content
  /// of the two messages is interchangeable.
  /// </summary>
  [System.Serializable]
  public class NtfLogout : Thrift.Protocol.TBase
  {
    private RemoveUserReason _reason;

    public RemoveUserReason Reason
    {
      get
      {
        return _reason;
      }
      set
      {
        __isset.reason = true;
        this._reason = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool reason;
    }

    public NtfLogout()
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
              // As in NtfLeaveRoom, a type other than I32 at ID 1 is skipped, and Reason keeps its
              // previous value and flag.
              Reason = (RemoveUserReason)iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfLogout");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.reason) {
        field.Name = "reason";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Reason);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfLogout(");
        __sb.Append("Reason: ");
        __sb.Append(Reason);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// An opaque byte payload at ID 1 plus Server_type at ID 2, with no result. ErrorForwardMessage
  /// carries the same two values at IDs 2 and 3 behind an Error, so neither class can read the
  /// other's fields.
  /// </summary>
  [System.Serializable]
  public class ForwardMessage : Thrift.Protocol.TBase
  {
    private byte[] _enveloped_message;
    private int _server_type;

    public byte[] Enveloped_message
    {
      get
      {
        return _enveloped_message;
      }
      set
      {
        __isset.enveloped_message = true;
        this._enveloped_message = value;
      }
    }

    public int Server_type
    {
      get
      {
        return _server_type;
      }
      set
      {
        __isset.server_type = true;
        this._server_type = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool enveloped_message;
      public bool server_type;
    }

    public ForwardMessage()
    {
    }

    /// <summary>
    /// Example: ErrorForwardMessage fields read here give ID 1 as a Struct where String is
    /// expected, which is skipped; ID 2 as a String where I32 is expected, which is skipped; and ID
    /// 3, which is unknown and skipped, so nothing is set.
    /// </summary>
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
              // The payload is taken whole in one ReadBinary call. This class applies no size
              // limit of its own.
              Enveloped_message = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Server_type = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ForwardMessage");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // An empty array is non-null and is therefore written; only null suppresses the payload,
      // even when the flag is set.
      if (Enveloped_message != null && __isset.enveloped_message) {
        field.Name = "enveloped_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Enveloped_message);
        oprot.WriteFieldEnd();
      }
      if (__isset.server_type) {
        field.Name = "server_type";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Server_type);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ForwardMessage(");
        __sb.Append("Enveloped_message: ");
        __sb.Append(Enveloped_message);
        __sb.Append(",Server_type: ");
        __sb.Append(Server_type);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Carries the bool Is_attached at ID 1 plus two nested structs, UserLocation at ID 2 and
  /// SessionInfo at ID 3, each of which reads and writes itself in place.
  /// </summary>
  [System.Serializable]
  public class NtfLoginComplete : Thrift.Protocol.TBase
  {
    /// <summary>
    /// _is_attached defaults to false. If the sender never set it, nothing is written, and the
    /// reader's getter still returns false, so only the reader's own __isset tells the two cases
    /// apart.
    /// </summary>
    private bool _is_attached;
    private UserLocation _user_location;
    private SessionInfo _session_info;

    public bool Is_attached
    {
      get
      {
        return _is_attached;
      }
      set
      {
        __isset.is_attached = true;
        this._is_attached = value;
      }
    }

    public UserLocation User_location
    {
      get
      {
        return _user_location;
      }
      set
      {
        __isset.user_location = true;
        this._user_location = value;
      }
    }

    public SessionInfo Session_info
    {
      get
      {
        return _session_info;
      }
      set
      {
        __isset.session_info = true;
        this._session_info = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool is_attached;
      public bool user_location;
      public bool session_info;
    }

    public NtfLoginComplete()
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
            // Bool fields need TType.Bool. An integer 0 or 1 under ID 1 is skipped, not converted.
            if (field.Type == Thrift.Protocol.TType.Bool) {
              Is_attached = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new UserLocation is created for each occurrence and filled by its own Read from
              // the same stream. A second ID 2 field replaces the first object rather than merging
              // into it.
              User_location = new UserLocation();
              User_location.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Session_info = new SessionInfo();
              Session_info.Read(iprot);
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfLoginComplete");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.is_attached) {
        field.Name = "is_attached";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Is_attached);
        oprot.WriteFieldEnd();
      }
      // Each nested struct is written only when it is flagged and non-null. This method frames it
      // with field begin and end, and the struct's own Write supplies the inner content.
      if (User_location != null && __isset.user_location) {
        field.Name = "user_location";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        User_location.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Session_info != null && __isset.session_info) {
        field.Name = "session_info";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Session_info.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfLoginComplete(");
        __sb.Append("Is_attached: ");
        __sb.Append(Is_attached);
        __sb.Append(",User_location: ");
        // Nested structs print through their own ToString, or as <null> when absent.
        __sb.Append(User_location == null ? "<null>" : User_location.ToString());
        __sb.Append(",Session_info: ");
        __sb.Append(Session_info == null ? "<null>" : Session_info.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// A single string, Notice_message, at ID 1.
  /// </summary>
  [System.Serializable]
  public class NtfNotice : Thrift.Protocol.TBase
  {
    private string _notice_message;

    public string Notice_message
    {
      get
      {
        return _notice_message;
      }
      set
      {
        __isset.notice_message = true;
        this._notice_message = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool notice_message;
    }

    public NtfNotice()
    {
    }

    /// <summary>
    /// Only ID 1 as a String is taken; anything else in the struct is skipped, so an empty or
    /// unexpected input leaves Notice_message null and unflagged.
    /// </summary>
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
              Notice_message = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfNotice");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // A null message produces an empty struct, only the Stop marker, even if the flag is set,
      // and the reader then sees Notice_message as unset.
      if (Notice_message != null && __isset.notice_message) {
        field.Name = "notice_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Notice_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfNotice(");
        __sb.Append("Notice_message: ");
        __sb.Append(Notice_message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// A single string, Contents, at ID 1. The text is passed through unparsed, and this class
  /// assumes no format for it.
  /// </summary>
  [System.Serializable]
  public class NtfClientNetLibConfig : Thrift.Protocol.TBase
  {
    private string _contents;

    public string Contents
    {
      get
      {
        return _contents;
      }
      set
      {
        __isset.contents = true;
        this._contents = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool contents;
    }

    public NtfClientNetLibConfig()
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
              // The whole string is taken in one ReadString call, so its size is bounded only by
              // the protocol in use.
              Contents = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfClientNetLibConfig");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (Contents != null && __isset.contents) {
        field.Name = "contents";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Contents);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfClientNetLibConfig(");
        __sb.Append("Contents: ");
        __sb.Append(Contents);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same two I64 fields as Ping, at the same IDs; Read and Write match Ping's field for field.
  /// </summary>
  [System.Serializable]
  public class Pong : Thrift.Protocol.TBase
  {
    private long _request_key;
    private long _time_stamp;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        __isset.request_key = true;
        this._request_key = value;
      }
    }

    public long Time_stamp
    {
      get
      {
        return _time_stamp;
      }
      set
      {
        __isset.time_stamp = true;
        this._time_stamp = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool time_stamp;
    }

    public Pong()
    {
    }

    /// <summary>
    /// As in Ping, both known fields must arrive as I64; any other type or ID is skipped, and the
    /// matching property stays at 0 and unflagged.
    /// </summary>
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
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Time_stamp = iprot.ReadI64();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Pong");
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
      // Time_stamp is sent only when its flag is set. Copying a value through the setter always
      // raises the flag, so copying Time_stamp from a Ping that never had one still sends 0 here
      // rather than leaving the field out.
      if (__isset.time_stamp) {
        field.Name = "time_stamp";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time_stamp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Pong(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Time_stamp: ");
        __sb.Append(Time_stamp);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
