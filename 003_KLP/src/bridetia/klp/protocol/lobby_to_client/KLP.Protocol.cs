/*
 * Message structs serialized with Thrift. CategoryInfo describes one category by id, title and two
 * user counts. AnsCategoryList, AnsSearchRoom and AnsRoomInfoList pair a Request_key and an Error
 * result with a list of nested structs, and ForwardFromLobbyContents carries a byte payload it
 * does not interpret. Setters record presence in __isset, and Write sends only present, non-null
 * fields in ascending ID order, ending with a stop marker. Read loops until that marker, filling
 * fields whose ID and wire type match and skipping the rest, while list elements are handled by
 * each element type's own Read and Write.
 */
namespace bridetia.klp.protocol.lobby_to_client
{
  /// <summary>
  /// One category entry with four fields, IDs 1 to 4; the three ints are value types, so only
  /// __isset decides whether each one is written.
  /// </summary>
  [System.Serializable]
  public class CategoryInfo : Thrift.Protocol.TBase
  {
    private int _category_id;
    private string _title;
    private int _max_user_count;
    private int _current_user_count;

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

    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        __isset.title = true;
        this._title = value;
      }
    }

    public int Max_user_count
    {
      get
      {
        return _max_user_count;
      }
      set
      {
        __isset.max_user_count = true;
        this._max_user_count = value;
      }
    }

    public int Current_user_count
    {
      get
      {
        return _current_user_count;
      }
      set
      {
        __isset.current_user_count = true;
        this._current_user_count = value;
      }
    }

    /// <summary>
    /// Four presence flags, one per field, all false until the matching setter runs.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool category_id;
      public bool title;
      public bool max_user_count;
      public bool current_user_count;
    }

    public CategoryInfo()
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
        // IDs 1, 3 and 4 expect I32 and ID 2 expects String; a field 3 sent as I64, for example,
        // is skipped, leaving Max_user_count at 0 and unflagged on a fresh instance.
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
            if (field.Type == Thrift.Protocol.TType.String) {
              // ReadString returns text, unlike the ReadBinary used for ForwardFromLobbyContents,
              // which keeps raw bytes.
              Title = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Max_user_count = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Current_user_count = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Must follow every handled or skipped field so the protocol's framing stays in step
        // before the next header is read.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("CategoryInfo");
      oprot.WriteStructBegin(struc);
      // The one TField is reused for all four fields; each block resets Name, Type and ID before
      // writing its header.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // A Category_id of 0 is written if it was assigned, since only the flag is tested.
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      // Title is the only reference field here, so it alone is null-checked; a flagged null Title
      // is left out.
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      // Fields go out in ascending ID order, but Read does not depend on that, as it dispatches by
      // ID.
      if (__isset.max_user_count) {
        field.Name = "max_user_count";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Max_user_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.current_user_count) {
        field.Name = "current_user_count";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Current_user_count);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Prints all four values whether or not they were set, so an unset count shows as 0 and a
      // null Title appends nothing.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("CategoryInfo(");
        __sb.Append("Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Title: ");
        __sb.Append(Title);
        __sb.Append(",Max_user_count: ");
        __sb.Append(Max_user_count);
        __sb.Append(",Current_user_count: ");
        __sb.Append(Current_user_count);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Answer carrying Request_key in field 1, an Error result in field 2 and a list of CategoryInfo
  /// in field 3.
  /// </summary>
  [System.Serializable]
  public class AnsCategoryList : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private System.Collections.Generic.List<CategoryInfo> _categories;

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

    public System.Collections.Generic.List<CategoryInfo> Categories
    {
      get
      {
        return _categories;
      }
      set
      {
        __isset.categories = true;
        this._categories = value;
      }
    }

    /// <summary>
    /// Three flags, one per field, set only by the property setters.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool categories;
    }

    public AnsCategoryList()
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
            // A non-Struct field 2 is skipped, so Result stays null and unflagged on a fresh
            // instance.
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Categories is replaced, not appended to, whenever field 3 arrives.
                Categories = new System.Collections.Generic.List<CategoryInfo>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                // Runs the count from the list header; a count of 0 leaves an empty but flagged
                // list.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  CategoryInfo _elem2;
                  // Each element is a new CategoryInfo filled by its own Read, so list entries
                  // never share an instance.
                  _elem2 = new CategoryInfo();
                  _elem2.Read(iprot);
                  Categories.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any other ID is skipped whole by its wire type, keeping the stream aligned for the
          // next header.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsCategoryList");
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
      // Result is written only when flagged and non-null; the nested Error writes its own fields
      // inside this field's framing.
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // A flagged null list is omitted entirely rather than sent as an empty list.
      if (Categories != null && __isset.categories) {
        field.Name = "categories";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header states element type Struct and the current count: for two categories that
          // is Struct and 2, followed by two nested CategoryInfo structs.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Categories.Count));
          foreach (CategoryInfo _iter3 in Categories)
          {
            // Elements must be non-null, since Write is called on each one directly.
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsCategoryList(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        // A null Result prints as <null>, whereas a null list appends nothing.
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Categories: ");
        __sb.Append(Categories);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same three fields as AnsRoomInfoList: Request_key, an Error result and a list of RoomInfo in
  /// field 3; only the struct name written differs.
  /// </summary>
  [System.Serializable]
  public class AnsSearchRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private System.Collections.Generic.List<RoomInfo> _room_infos;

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

    public System.Collections.Generic.List<RoomInfo> Room_infos
    {
      get
      {
        return _room_infos;
      }
      set
      {
        __isset.room_infos = true;
        this._room_infos = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool room_infos;
    }

    public AnsSearchRoom()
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
        // Fields are matched by ID, so the result and list may come before the request key in the
        // stream.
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
              // A fresh Error is created for each field 2 before reading, so the result flag is
              // set even if the nested struct is empty.
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any earlier Room_infos each time field 3 is read.
                Room_infos = new System.Collections.Generic.List<RoomInfo>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                // One RoomInfo struct is read per counted element; a header count of 3 reads
                // exactly three nested structs.
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  RoomInfo _elem6;
                  _elem6 = new RoomInfo();
                  // RoomInfo reads its own fields; this loop needs each call to consume one whole
                  // struct.
                  _elem6.Read(iprot);
                  Room_infos.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any ID other than 1 to 3 is skipped by its wire type, so the rest of the struct still
          // parses.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsSearchRoom");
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
      // Room_infos goes out only when flagged and non-null; a flagged empty list is still sent as
      // a zero-count list.
      if (Room_infos != null && __isset.room_infos) {
        field.Name = "room_infos";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The count written comes from Room_infos.Count at this moment, so the list must not
          // change until the loop below ends.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Room_infos.Count));
          foreach (RoomInfo _iter7 in Room_infos)
          {
            _iter7.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsSearchRoom(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Room_infos: ");
        // A null Room_infos appends nothing after its label.
        __sb.Append(Room_infos);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same wire shape as AnsSearchRoom, with Request_key, an Error result and a list of RoomInfo;
  /// only the struct name passed to WriteStructBegin differs.
  /// </summary>
  [System.Serializable]
  public class AnsRoomInfoList : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private System.Collections.Generic.List<RoomInfo> _room_infos;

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

    public System.Collections.Generic.List<RoomInfo> Room_infos
    {
      get
      {
        return _room_infos;
      }
      set
      {
        __isset.room_infos = true;
        this._room_infos = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool room_infos;
    }

    public AnsRoomInfoList()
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
              // Result always points to a new Error after field 2, so an Error object assigned
              // earlier is not overwritten.
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Replaced rather than merged: two field 3 entries in one stream leave only the
                // second list.
                Room_infos = new System.Collections.Generic.List<RoomInfo>();
                Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  RoomInfo _elem10;
                  _elem10 = new RoomInfo();
                  _elem10.Read(iprot);
                  // Elements are kept in stream order, duplicates included.
                  Room_infos.Add(_elem10);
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
        // Closes each field, whether it was read or skipped, before the next header.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsRoomInfoList");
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
      // Both the flag and the reference are checked, as for the other reference fields.
      if (Room_infos != null && __isset.room_infos) {
        field.Name = "room_infos";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // For three rooms the header is Struct with count 3, followed by three nested RoomInfo
          // structs written in list order.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Room_infos.Count));
          foreach (RoomInfo _iter11 in Room_infos)
          {
            // Each element must be non-null, as its Write is called directly.
            _iter11.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the struct, and Read stops its field loop on it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsRoomInfoList(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Room_infos: ");
        __sb.Append(Room_infos);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Wraps a byte payload in field 1 that is carried as Thrift binary and not interpreted here.
  /// </summary>
  [System.Serializable]
  public class ForwardFromLobbyContents : Thrift.Protocol.TBase
  {
    private byte[] _contents_message;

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

    /// <summary>
    /// A single flag for the payload, set only through the Contents_message setter.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool contents_message;
    }

    public ForwardFromLobbyContents()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // The stop marker ends the loop; any field other than ID 1 is skipped.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Binary shares the String wire type, so the check is against String, while ReadBinary
            // returns the raw bytes without text decoding.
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ForwardFromLobbyContents");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // A null array is skipped even when flagged; an empty array is written as zero-length
      // binary.
      if (Contents_message != null && __isset.contents_message) {
        field.Name = "contents_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // WriteBinary sends the bytes as given, tagged with the String type that Read checks for.
        oprot.WriteBinary(Contents_message);
        oprot.WriteFieldEnd();
      }
      // A fresh instance with no payload encodes as an empty struct: begin, stop marker, end.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ForwardFromLobbyContents(");
        __sb.Append("Contents_message: ");
        __sb.Append(Contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
