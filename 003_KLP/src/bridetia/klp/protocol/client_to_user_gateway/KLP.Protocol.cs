/*
 * Defines a set of request, reply and notice messages, each a class that reads and writes itself
 * through an Apache Thrift protocol. Every class follows one pattern. A property setter stores the
 * value and raises a matching flag in its Isset struct. Write emits only flagged fields, in
 * ascending ID order, followed by a stop marker. Read loops over incoming fields and assigns them
 * through the same setters, so the presence flags mirror what arrived. Fields with an unknown ID
 * or a mismatched wire type are skipped rather than rejected, and nothing is cleared before
 * reading, so a reused instance keeps any values the new message lacks.
 */
namespace bridetia.klp.protocol.client_to_user_gateway
{
  /// <summary>
  /// Carries a 64-bit request key as field 1 and five 32-bit integers (Ssn, Klp_client,
  /// Klp_protocol, Contents_client, Contents_protocol) as fields 2 to 6.
  /// </summary>
  [System.Serializable]
  public class ReqVersion : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The backing fields start at 0 and can be read even when never set, so only __isset tells an
    /// explicit 0 apart from an absent value.
    /// </summary>
    private long _request_key;
    private int _ssn;
    private int _klp_client;
    private int _klp_protocol;
    private int _contents_client;
    private int _contents_protocol;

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

    public int Klp_client
    {
      get
      {
        return _klp_client;
      }
      set
      {
        __isset.klp_client = true;
        this._klp_client = value;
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

    public int Contents_client
    {
      get
      {
        return _contents_client;
      }
      set
      {
        __isset.contents_client = true;
        this._contents_client = value;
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
    /// __isset is a public struct field, so it starts all false in each new instance. Callers may
    /// also write it directly; for example, setting __isset.ssn to false drops Ssn from the next
    /// Write without changing the stored value.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool ssn;
      public bool klp_client;
      public bool klp_protocol;
      public bool contents_client;
      public bool contents_protocol;
    }

    public ReqVersion()
    {
    }

    /// <summary>
    /// Reads until the Stop field. The ID picks the property and the wire type must match exactly;
    /// for example, an ID 2 field sent as I64 is skipped and Ssn keeps its previous value and flag.
    /// Fields may arrive in any order, and a repeated ID overwrites the earlier value.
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
              Ssn = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Klp_client = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Klp_protocol = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Contents_client = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Contents_protocol = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs outside 1 to 6 are consumed by Skip, which keeps the stream positioned at the next
          // field header.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, whether it was read or skipped, so each ReadFieldBegin is
        // closed before the next one opens.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits only flagged fields, in ascending ID order. One TField object is reused, because each
    /// block sets Name, Type and ID before WriteFieldBegin. If nothing was set, the output is just
    /// the struct begin, the stop marker and the struct end.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqVersion");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Value-type fields need only the flag; there is no null to guard against.
      if (__isset.request_key) {
        field.Name = "request_key";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Request_key);
        oprot.WriteFieldEnd();
      }
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      if (__isset.klp_client) {
        field.Name = "klp_client";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Klp_client);
        oprot.WriteFieldEnd();
      }
      if (__isset.klp_protocol) {
        field.Name = "klp_protocol";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Klp_protocol);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_client) {
        field.Name = "contents_client";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_client);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_protocol) {
        field.Name = "contents_protocol";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_protocol);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the receiving Read loop, so it must follow the last field
      // even when no field was written.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints all six values whatever their flags say, so an unset field shows as 0, the same as an
    /// explicit 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqVersion(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",Klp_client: ");
        __sb.Append(Klp_client);
        __sb.Append(",Klp_protocol: ");
        __sb.Append(Klp_protocol);
        __sb.Append(",Contents_client: ");
        __sb.Append(Contents_client);
        __sb.Append(",Contents_protocol: ");
        __sb.Append(Contents_protocol);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Pairs the request key and Ssn with a Membership_type integer and an opaque Member_info
  /// payload, as fields 1 to 4.
  /// </summary>
  [System.Serializable]
  public class ReqLogin : Thrift.Protocol.TBase
  {
    private long _request_key;
    private int _ssn;
    private int _membership_type;
    /// <summary>
    /// Holds the caller's array reference, not a copy, so later changes to that array show up in
    /// this message and in any later Write.
    /// </summary>
    private byte[] _member_info;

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

    public int Membership_type
    {
      get
      {
        return _membership_type;
      }
      set
      {
        __isset.membership_type = true;
        this._membership_type = value;
      }
    }

    public byte[] Member_info
    {
      get
      {
        return _member_info;
      }
      set
      {
        __isset.member_info = true;
        this._member_info = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool ssn;
      public bool membership_type;
      public bool member_info;
    }

    public ReqLogin()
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
              Ssn = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Membership_type = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Member_info is accepted only with the String wire type, which Thrift uses for both
            // text and raw binary.
            if (field.Type == Thrift.Protocol.TType.String) {
              Member_info = iprot.ReadBinary();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqLogin");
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
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      if (__isset.membership_type) {
        field.Name = "membership_type";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Membership_type);
        oprot.WriteFieldEnd();
      }
      // Reference fields need both conditions: Member_info set to null still raises the flag, but
      // the field is left out rather than written as empty.
      if (Member_info != null && __isset.member_info) {
        field.Name = "member_info";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Member_info);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Member_info goes through StringBuilder.Append(object), which appends the array's type name
    /// rather than its bytes, and appends nothing when the array is null.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqLogin(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",Membership_type: ");
        __sb.Append(Membership_type);
        __sb.Append(",Member_info: ");
        __sb.Append(Member_info);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Holds only the request key, as field 1. An instance whose key was never set writes an empty
  /// struct, only the stop marker.
  /// </summary>
  [System.Serializable]
  public class ReqLogout : Thrift.Protocol.TBase
  {
    private long _request_key;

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

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
    }

    public ReqLogout()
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
          // Every incoming field except an I64 with ID 1 is discarded here, so Request_key changes
          // only on an exact match.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqLogout");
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
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows 0 for a key that was never set, indistinguishable from a key set to 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqLogout(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Wraps an opaque Enveloped_message payload with a Server_type integer and a ForwardType value,
  /// as fields 1 to 3.
  /// </summary>
  [System.Serializable]
  public class ForwardMessage : Thrift.Protocol.TBase
  {
    private int _server_type;
    private byte[] _enveloped_message;
    /// <summary>
    /// Travels on the wire as a plain I32; the enum type exists only on this side.
    /// </summary>
    private ForwardType _forward_type;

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

    public ForwardType Forward_type
    {
      get
      {
        return _forward_type;
      }
      set
      {
        __isset.forward_type = true;
        this._forward_type = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool server_type;
      public bool enveloped_message;
      public bool forward_type;
    }

    public ForwardMessage()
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
              Server_type = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              Enveloped_message = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The cast accepts any 32-bit number, so a value with no named ForwardType member is
              // stored as it is instead of being rejected.
              Forward_type = (ForwardType)iprot.ReadI32();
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
      if (__isset.server_type) {
        field.Name = "server_type";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Server_type);
        oprot.WriteFieldEnd();
      }
      // Only the payload needs a null check; Server_type and Forward_type are value types and
      // depend only on their flags.
      if (Enveloped_message != null && __isset.enveloped_message) {
        field.Name = "enveloped_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Enveloped_message);
        oprot.WriteFieldEnd();
      }
      if (__isset.forward_type) {
        field.Name = "forward_type";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        // Casting back to int mirrors Read, so any number read in, named member or not, is written
        // out unchanged.
        oprot.WriteI32((int)Forward_type);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ForwardMessage(");
        __sb.Append("Server_type: ");
        __sb.Append(Server_type);
        __sb.Append(",Enveloped_message: ");
        __sb.Append(Enveloped_message);
        __sb.Append(",Forward_type: ");
        // Enum formatting prints the member name, or the bare number when no member matches.
        __sb.Append(Forward_type);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Holds Request_key and Time_stamp as I64 fields 1 and 2. These field IDs and types match
  /// Ping's, so the two classes differ on the wire only in the struct name passed to
  /// WriteStructBegin.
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
          // Time_stamp also requires the I64 type; a peer that sends it as I32 has it skipped, and
          // the property keeps its old value.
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
      // Each field is guarded separately, so a Pong with only Time_stamp set writes field 2 alone.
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

    /// <summary>
    /// Unset fields print as 0 here, the same as explicit zeros.
    /// </summary>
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

  /// <summary>
  /// Sends a request key, a 32-bit Category_id and two opaque payloads, User_info and Room_option,
  /// as fields 1 to 4.
  /// </summary>
  [System.Serializable]
  public class ReqCreateAndJoinRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private int _category_id;
    private byte[] _user_info;
    private byte[] _room_option;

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

    public byte[] User_info
    {
      get
      {
        return _user_info;
      }
      set
      {
        __isset.user_info = true;
        this._user_info = value;
      }
    }

    public byte[] Room_option
    {
      get
      {
        return _room_option;
      }
      set
      {
        __isset.room_option = true;
        this._room_option = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool category_id;
      public bool user_info;
      public bool room_option;
    }

    public ReqCreateAndJoinRoom()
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
          // User_info and Room_option both use ReadBinary, so their bytes are kept raw and never
          // decoded as text.
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              User_info = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Room_option = iprot.ReadBinary();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqCreateAndJoinRoom");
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
      // Each payload is checked on its own, so either may be missing while the other is written;
      // for example, with only Room_option and Request_key set, the output holds fields 1 and 4.
      if (User_info != null && __isset.user_info) {
        field.Name = "user_info";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(User_info);
        oprot.WriteFieldEnd();
      }
      if (Room_option != null && __isset.room_option) {
        field.Name = "room_option";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Room_option);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Both payloads go through Append(object), so they show as the array type name rather than
    /// their contents.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqCreateAndJoinRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",User_info: ");
        __sb.Append(User_info);
        __sb.Append(",Room_option: ");
        __sb.Append(Room_option);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Targets a room by a 64-bit Room_id instead of a category, and carries a User_info payload, as
  /// fields 1 to 3.
  /// </summary>
  [System.Serializable]
  public class ReqJoinRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private long _room_id;
    private byte[] _user_info;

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

    public byte[] User_info
    {
      get
      {
        return _user_info;
      }
      set
      {
        __isset.user_info = true;
        this._user_info = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool room_id;
      public bool user_info;
    }

    public ReqJoinRoom()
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
            // Room_id must arrive as I64; a value sent as I32, as Category_id is elsewhere, is
            // skipped and Room_id keeps its previous value.
            if (field.Type == Thrift.Protocol.TType.I64) {
              Room_id = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              User_info = iprot.ReadBinary();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqJoinRoom");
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
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      // A null User_info is omitted, so the struct may end after Room_id even when the flag is
      // raised.
      if (User_info != null && __isset.user_info) {
        field.Name = "user_info";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(User_info);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqJoinRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Room_id: ");
        __sb.Append(Room_id);
        __sb.Append(",User_info: ");
        __sb.Append(User_info);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// The widest request: request key, Category_id, User_info payload, a Search_condition string,
  /// Room_option payload and an Auto_create flag, as fields 1 to 6.
  /// </summary>
  [System.Serializable]
  public class ReqRandomJoinRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private int _category_id;
    private byte[] _user_info;
    private string _search_condition;
    private byte[] _room_option;
    /// <summary>
    /// Defaults to false, and Write omits it unless it was set, so a receiver must check the flag
    /// to tell an omitted value from an explicit false.
    /// </summary>
    private bool _auto_create;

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

    public byte[] User_info
    {
      get
      {
        return _user_info;
      }
      set
      {
        __isset.user_info = true;
        this._user_info = value;
      }
    }

    public string Search_condition
    {
      get
      {
        return _search_condition;
      }
      set
      {
        __isset.search_condition = true;
        this._search_condition = value;
      }
    }

    public byte[] Room_option
    {
      get
      {
        return _room_option;
      }
      set
      {
        __isset.room_option = true;
        this._room_option = value;
      }
    }

    public bool Auto_create
    {
      get
      {
        return _auto_create;
      }
      set
      {
        __isset.auto_create = true;
        this._auto_create = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool category_id;
      public bool user_info;
      public bool search_condition;
      public bool room_option;
      public bool auto_create;
    }

    public ReqRandomJoinRoom()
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
            if (field.Type == Thrift.Protocol.TType.String) {
              User_info = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Shares the String wire type with the two byte payloads; only this field uses
            // ReadString, which decodes the bytes as text instead of keeping them raw.
            if (field.Type == Thrift.Protocol.TType.String) {
              Search_condition = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              Room_option = iprot.ReadBinary();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              Auto_create = iprot.ReadBool();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqRandomJoinRoom");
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
      if (User_info != null && __isset.user_info) {
        field.Name = "user_info";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(User_info);
        oprot.WriteFieldEnd();
      }
      // An empty Search_condition is still written because only null is excluded, so an empty
      // string and an absent value differ on the wire.
      if (Search_condition != null && __isset.search_condition) {
        field.Name = "search_condition";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Search_condition);
        oprot.WriteFieldEnd();
      }
      if (Room_option != null && __isset.room_option) {
        field.Name = "room_option";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Room_option);
        oprot.WriteFieldEnd();
      }
      // Only the flag is checked, so Auto_create set to false is still written explicitly.
      if (__isset.auto_create) {
        field.Name = "auto_create";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Auto_create);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Search_condition is appended as text, and a null one appends nothing after its label.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqRandomJoinRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",User_info: ");
        __sb.Append(User_info);
        __sb.Append(",Search_condition: ");
        __sb.Append(Search_condition);
        __sb.Append(",Room_option: ");
        __sb.Append(Room_option);
        __sb.Append(",Auto_create: ");
        __sb.Append(Auto_create);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Holds only the request key, as field 1, with the same field layout as ReqLogout; only the
  /// class and struct name tell them apart.
  /// </summary>
  [System.Serializable]
  public class ReqLeaveRoom : Thrift.Protocol.TBase
  {
    private long _request_key;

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

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
    }

    public ReqLeaveRoom()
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
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqLeaveRoom");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Without a set key, nothing goes between struct begin and the stop marker.
      if (__isset.request_key) {
        field.Name = "request_key";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Request_key);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqLeaveRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Holds Request_key and Time_stamp as I64 fields 1 and 2, the same layout that Pong reads and
  /// writes.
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
            // A Time_stamp with the wrong wire type is skipped, and the property keeps whatever it
            // held before this Read.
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
      // Time_stamp is written only after its setter has run, or after a matching field was read.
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
  /// Carries one 32-bit Pause_time_sec value as field 1.
  /// </summary>
  [System.Serializable]
  public class NtfPause : Thrift.Protocol.TBase
  {
    /// <summary>
    /// No range is checked, so negative values and zero are stored and written exactly as given.
    /// </summary>
    private int _pause_time_sec;

    public int Pause_time_sec
    {
      get
      {
        return _pause_time_sec;
      }
      set
      {
        __isset.pause_time_sec = true;
        this._pause_time_sec = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool pause_time_sec;
    }

    public NtfPause()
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
              Pause_time_sec = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfPause");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // If the value was never assigned, the message goes out with no fields at all.
      if (__isset.pause_time_sec) {
        field.Name = "pause_time_sec";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Pause_time_sec);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfPause(");
        __sb.Append("Pause_time_sec: ");
        __sb.Append(Pause_time_sec);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Has no fields. Write emits an empty struct, and Read consumes and discards every field up to
  /// Stop.
  /// </summary>
  [System.Serializable]
  public class NtfResume : Thrift.Protocol.TBase
  {
    public NtfResume()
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
        // The switch holds only a default branch, so every incoming field, whatever its ID or
        // type, is skipped.
        switch (field.ID)
        {
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfResume");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Always yields the fixed text "NtfResume()", since there are no values to print.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfResume(");
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
