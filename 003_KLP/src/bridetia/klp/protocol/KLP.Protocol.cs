/*
 * Defines the protocol's shared Thrift structs: a user's location, a room description, a host and
 * port, a room paired with an address, and a session key, plus numeric constants. In every struct,
 * each property setter raises a matching Isset flag. Read loops until the stop marker, assigning
 * fields whose ID and wire type match and skipping the rest. Write emits only flagged fields, and
 * reference fields must also be non-null. RoomInfoWithLocation nests RoomInfo and InternetAddress
 * and delegates their encoding to their own Read and Write.
 */
namespace bridetia.klp.protocol
{
  /// <summary>
  /// These are plain static fields rather than const, so callers read their current values at run
  /// time. The four server kinds take the distinct values 1 to 4.
  /// </summary>
  public class Constants
  {
    public static int kLobbyServer = 1;
    public static int kRoomServer = 2;
    public static int kWebGatewayServer = 3;
    public static int kFriendsServer = 4;
    public static int klp_protocol_version = 1;
  }

  /// <summary>
  /// Where a user is: a category, a location type and a room ID, carried as optional fields 1 to 3.
  /// </summary>
  [System.Serializable]
  public class UserLocation : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The backing fields start at 0, so only the Isset flags show whether a value was actually
    /// received or assigned.
    /// </summary>
    private int _category_id;
    private UserLocationType _type;
    private long _room_id;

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

    public UserLocationType Type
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

    /// <summary>
    /// The flags are public, so code can clear one to keep a field out of Write without changing
    /// its value.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool category_id;
      public bool type;
      public bool room_id;
    }

    public UserLocation()
    {
    }

    /// <summary>
    /// Fields may arrive in any order. Each match assigns through its property, which raises the
    /// flag, and a field missing from the input keeps its old value and flag.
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The enum cast accepts any 32-bit number, so Type can end up holding a value that
              // has no named member.
              Type = (UserLocationType)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Room_id = iprot.ReadI64();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("UserLocation");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        // The enum goes out as its underlying int, matching the I32 that Read expects for field 2.
        oprot.WriteI32((int)Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whether or not it was set, so unset fields show as 0 or as the enum's
    /// zero value.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("UserLocation(");
        __sb.Append("Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Type: ");
        __sb.Append(Type);
        __sb.Append(",Room_id: ");
        __sb.Append(Room_id);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Describes a room with a category, an SSN, a room ID and an opaque byte payload of room
  /// contents.
  /// </summary>
  [System.Serializable]
  public class RoomInfo : Thrift.Protocol.TBase
  {
    private int _category_id;
    private int _ssn;
    private long _room_id;
    private byte[] _room_contents_data;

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

    public byte[] Room_contents_data
    {
      get
      {
        return _room_contents_data;
      }
      set
      {
        __isset.room_contents_data = true;
        this._room_contents_data = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool category_id;
      public bool ssn;
      public bool room_id;
      public bool room_contents_data;
    }

    public RoomInfo()
    {
    }

    /// <summary>
    /// Four fields are known here. Any other ID, such as 5, is skipped, so a sender that adds
    /// fields still decodes.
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              Category_id = iprot.ReadI32();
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
            if (field.Type == Thrift.Protocol.TType.I64) {
              Room_id = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              // Binary data travels under the String wire type and is read here as raw bytes with
              // ReadBinary, not as text.
              Room_contents_data = iprot.ReadBinary();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoomInfo");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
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
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      // Example: a RoomInfo with only Room_id = 7 assigned writes field 3 alone, followed by the
      // stop marker.
      if (Room_contents_data != null && __isset.room_contents_data) {
        field.Name = "room_contents_data";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Room_contents_data);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("RoomInfo(");
        __sb.Append("Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",Room_id: ");
        __sb.Append(Room_id);
        __sb.Append(",Room_contents_data: ");
        __sb.Append(Room_contents_data);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// A host name and a port, carried as optional fields 1 and 2.
  /// </summary>
  [System.Serializable]
  public class InternetAddress : Thrift.Protocol.TBase
  {
    private string _host;
    private int _port;

    public string Host
    {
      get
      {
        return _host;
      }
      set
      {
        __isset.host = true;
        this._host = value;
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

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool host;
      public bool port;
    }

    public InternetAddress()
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
              Host = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Port = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("InternetAddress");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Host needs both the flag and a non-null value, while Port, being a value type, needs only
      // the flag.
      if (Host != null && __isset.host) {
        field.Name = "host";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Host);
        oprot.WriteFieldEnd();
      }
      if (__isset.port) {
        field.Name = "port";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Port);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("InternetAddress(");
        __sb.Append("Host: ");
        __sb.Append(Host);
        __sb.Append(",Port: ");
        __sb.Append(Port);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Pairs a RoomInfo with an InternetAddress named tcp_address, each carried as a nested struct
  /// field.
  /// </summary>
  [System.Serializable]
  public class RoomInfoWithLocation : Thrift.Protocol.TBase
  {
    private RoomInfo _room_info;
    private InternetAddress _tcp_address;

    public RoomInfo Room_info
    {
      get
      {
        return _room_info;
      }
      set
      {
        __isset.room_info = true;
        this._room_info = value;
      }
    }

    public InternetAddress Tcp_address
    {
      get
      {
        return _tcp_address;
      }
      set
      {
        __isset.tcp_address = true;
        this._tcp_address = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool room_info;
      public bool tcp_address;
    }

    public RoomInfoWithLocation()
    {
    }

    /// <summary>
    /// Each nested struct is decoded only when its field arrives with the Struct wire type;
    /// otherwise the whole nested value is skipped and the old one stays.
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
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A fresh RoomInfo is built before decoding, so nothing from a previously held
              // object carries over. The nested Read consumes everything up to and including its
              // own struct end.
              Room_info = new RoomInfo();
              Room_info.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Tcp_address = new InternetAddress();
              Tcp_address.Read(iprot);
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoomInfoWithLocation");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (Room_info != null && __isset.room_info) {
        field.Name = "room_info";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // The nested struct writes its own begin, fields, stop marker and end, all inside this
        // field's begin and end.
        Room_info.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Tcp_address != null && __isset.tcp_address) {
        field.Name = "tcp_address";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Tcp_address.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("RoomInfoWithLocation(");
        __sb.Append("Room_info: ");
        // Either nested struct may be null here, so a fixed marker text is printed instead of
        // calling ToString on it.
        __sb.Append(Room_info == null ? "<null>" : Room_info.ToString());
        __sb.Append(",Tcp_address: ");
        __sb.Append(Tcp_address == null ? "<null>" : Tcp_address.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Holds a session key string as optional field 1.
  /// </summary>
  [System.Serializable]
  public class SessionInfo : Thrift.Protocol.TBase
  {
    private string _session_key;

    public string Session_key
    {
      get
      {
        return _session_key;
      }
      set
      {
        __isset.session_key = true;
        this._session_key = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool session_key;
    }

    public SessionInfo()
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
              Session_key = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SessionInfo");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // A key that is flagged but null is left out, so the receiver sees no field 1 at all.
      if (Session_key != null && __isset.session_key) {
        field.Name = "session_key";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Session_key);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("SessionInfo(");
        __sb.Append("Session_key: ");
        __sb.Append(Session_key);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
