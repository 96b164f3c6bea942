/*
 * Defines four Thrift structs in the client_to_lobby namespace: a bare request key, a room search
 * with count, category and text condition, a list of room ids, and an opaque byte payload. All of
 * them follow the same pattern, with property setters that raise flags in a nested Isset struct.
 * Write emits only the flagged, non-null fields in id order and closes with a stop marker, and
 * Read loops over field headers until that marker, dispatching on id and wire type. Every struct
 * keeps its 64-bit request key under field id 1.
 */
namespace bridetia.klp.protocol.client_to_lobby
{
  /// <summary>
  /// Holds nothing but the request key; an instance whose key was never assigned writes an empty
  /// struct.
  /// </summary>
  [System.Serializable]
  public class ReqCategoryList : Thrift.Protocol.TBase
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

    public ReqCategoryList()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      // Any field other than id 1 with type I64 is skipped below, so a struct carrying additional
      // fields still reads without error.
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqCategoryList");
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

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqCategoryList(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Each of the four fields is written independently, so a caller can send, for example, only the
  /// key and Category_id, and a reader then sees Max_room_count and Search_condition as unset.
  /// </summary>
  [System.Serializable]
  public class ReqSearchRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private int _max_room_count;
    private int _category_id;
    /// <summary>
    /// Null until assigned; a null string is never written, even if its flag is set.
    /// </summary>
    private string _search_condition;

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

    public int Max_room_count
    {
      get
      {
        return _max_room_count;
      }
      set
      {
        __isset.max_room_count = true;
        this._max_room_count = value;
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

    /// <summary>
    /// One flag per field, matching field ids 1 through 4 in order.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool max_room_count;
      public bool category_id;
      public bool search_condition;
    }

    public ReqSearchRoom()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      // Fields are matched by id, not by position, so they are accepted in whatever order the
      // writer used.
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
              Max_room_count = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Only a field that arrives with the String wire type is read as text; any other type
            // under id 4 is skipped.
            if (field.Type == Thrift.Protocol.TType.String) {
              Search_condition = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqSearchRoom");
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
      // Checked only by flag, since an int cannot be null; an explicitly set 0 is sent.
      if (__isset.max_room_count) {
        field.Name = "max_room_count";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Max_room_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      // Worked case: with Search_condition assigned null, Write emits whichever of fields 1 to 3
      // are flagged and then the stop marker, with no field 4.
      if (Search_condition != null && __isset.search_condition) {
        field.Name = "search_condition";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Search_condition);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqSearchRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Max_room_count: ");
        __sb.Append(Max_room_count);
        __sb.Append(",Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Search_condition: ");
        __sb.Append(Search_condition);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Pairs the request key with a list of 64-bit room ids under field 2, read and written with the
  /// same list rules as Gsns in the client_to_friends structs.
  /// </summary>
  [System.Serializable]
  public class ReqRoomInfoList : Thrift.Protocol.TBase
  {
    private long _request_key;
    private System.Collections.Generic.List<long> _room_ids;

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

    public System.Collections.Generic.List<long> Room_ids
    {
      get
      {
        return _room_ids;
      }
      set
      {
        __isset.room_ids = true;
        this._room_ids = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool room_ids;
    }

    public ReqRoomInfoList()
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
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Replaced on every read, so a list received earlier is discarded rather than
                // merged.
                Room_ids = new System.Collections.Generic.List<long>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  long _elem2 = 0;
                  _elem2 = iprot.ReadI64();
                  Room_ids.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqRoomInfoList");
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
      if (Room_ids != null && __isset.room_ids) {
        field.Name = "room_ids";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // For Room_ids = [3, 4, 5] the header carries type I64 and count 3, followed by the
          // three values in list order.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I64, Room_ids.Count));
          foreach (long _iter3 in Room_ids)
          {
            oprot.WriteI64(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqRoomInfoList(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Room_ids: ");
        __sb.Append(Room_ids);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Wraps a byte payload with the request key; the bytes are not interpreted here, only carried as
  /// field 2.
  /// </summary>
  [System.Serializable]
  public class ForwardToLobbyContents : Thrift.Protocol.TBase
  {
    private long _request_key;
    /// <summary>
    /// The setter stores the array reference as given, so changes the caller makes to the array
    /// after assigning it are seen by a later Write.
    /// </summary>
    private byte[] _contents_message;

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

    public byte[] Contents_message
    {
      get
      {
        return _contents_message;
      }
      set
      {
        __isset.contents_message = true;
        this._contents_message = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool contents_message;
    }

    public ForwardToLobbyContents()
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
            // Binary data travels under Thrift's String wire type, which is why the check is for
            // String while the value is read with ReadBinary.
            if (field.Type == Thrift.Protocol.TType.String) {
              Contents_message = iprot.ReadBinary();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ForwardToLobbyContents");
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
      // A zero-length non-null array is still written as an empty field; only null, or an unset
      // flag, leaves field 2 out.
      if (Contents_message != null && __isset.contents_message) {
        field.Name = "contents_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Contents_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ForwardToLobbyContents(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Contents_message: ");
        __sb.Append(Contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
