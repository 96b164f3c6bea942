/*
 * Defines Thrift message structs in three namespaces: a Pong carrying one timestamp, a wrapper
 * carrying an opaque byte payload, and several answer messages that pair a request key and an
 * Error result with addresses, room lists or per-key counts. Two Constants classes tag their
 * namespaces with a MessageCategory. Every struct follows one pattern: property setters record
 * presence in a public Isset struct, and Read walks field headers until Stop, assigning through
 * those setters. Write emits only fields whose flag is set (and, for references, whose value is
 * non-null), in ascending field-ID order. Nested structs are read and written by delegating to
 * their own Read and Write on the same protocol object.
 */
namespace bridetia.klp.protocol.room_to_user_gateway
{
  [System.Serializable]
  public class Pong : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing value for field ID 1; it stays 0 until set, and Write sends it only once the setter
    /// has run.
    /// </summary>
    private long _time_stamp;

    public long Time_stamp
    {
      get
      {
        return _time_stamp;
      }
      // Setting through the property, including from Read, is what marks the field present;
      // assigning _time_stamp directly would leave the flag false and Write would drop the value.
      set
      {
        __isset.time_stamp = true;
        this._time_stamp = value;
      }
    }

    /// <summary>
    /// Public presence flags, one per field, consulted by Write, so a caller can exclude a field by
    /// setting its flag to false. Isset is a struct held in a field, so flags must be changed
    /// through __isset itself; changing a copied Isset has no effect here.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool time_stamp;
    }

    /// <summary>
    /// A new instance has its flag false, so Write on it emits only the struct header and the Stop
    /// marker.
    /// </summary>
    public Pong()
    {
    }

    /// <summary>
    /// Fills this instance from iprot by looping over field headers until a Stop header; a field
    /// the input omits keeps whatever value and flag this instance already had.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // Stop marks the end of the struct's fields, so the loop ends here and ReadStructEnd
        // closes the struct.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The ID alone is not enough: a field 1 arriving with any type other than I64 is
            // skipped instead of read, leaving Time_stamp unchanged.
            if (field.Type == Thrift.Protocol.TType.I64) {
              Time_stamp = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown IDs are skipped by their wire type so the stream stays aligned; without Skip
            // the value bytes would be parsed as the next field header.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Serializes as a struct header, the flagged fields, then a Stop marker, which Read's loop
    /// relies on to terminate.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Pong");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field written, with name, type and ID overwritten before
      // each WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // For a value-type field only the flag is checked. For example, after Time_stamp = 0 the
      // field is written as ID 1 with value 0, while an unset 0 is left out entirely.
      if (__isset.time_stamp) {
        field.Name = "time_stamp";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time_stamp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Prints Time_stamp even when its flag is false, so an unset value shows as 0 and looks the
      // same as an explicit 0.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Pong(");
        __sb.Append("Time_stamp: ");
        __sb.Append(Time_stamp);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}

namespace bridetia.klp.protocol.room_to_client
{
  /// <summary>
  /// Code in this namespace sees Constants.kMessageCategory as kRoomToClient; the same unqualified
  /// name inside room_manager_to resolves to that namespace's own Constants instead.
  /// </summary>
  public class Constants
  {
    public static MessageCategory kMessageCategory = MessageCategory.kRoomToClient;
  }

  [System.Serializable]
  public class ForwardFromRoomContents : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Opaque payload sent under the Thrift String wire type as binary; nothing in this struct
    /// inspects the bytes.
    /// </summary>
    private byte[] _contents_message;

    public byte[] Contents_message
    {
      get
      {
        return _contents_message;
      }
      set
      {
        // The flag is set even when value is null; Write still leaves the field out then, because
        // it also checks for null.
        __isset.contents_message = true;
        this._contents_message = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool contents_message;
    }

    public ForwardFromRoomContents()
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
            // Binary data travels under the String wire type, so that is the type accepted here,
            // and it is read with ReadBinary so no text decoding happens.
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ForwardFromRoomContents");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Both conditions are needed: a flagged null has nothing to write, and an unflagged array is
      // treated as absent.
      if (Contents_message != null && __isset.contents_message) {
        field.Name = "contents_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Contents_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ForwardFromRoomContents(");
        __sb.Append("Contents_message: ");
        __sb.Append(Contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}

namespace bridetia.klp.protocol.room_manager_to
{
  /// <summary>
  /// Read accepts any subset of the five fields, so a receiver should check __isset before relying
  /// on one; an absent field reads as 0 or null.
  /// </summary>
  [System.Serializable]
  public class AnsRoomCreateInfo : Thrift.Protocol.TBase
  {
    private long _request_key;
    /// <summary>
    /// Nested struct serialized by its own Read and Write; it is null until set or read.
    /// </summary>
    private global::bridetia.klp.protocol.error.Error _result;
    private InternetAddress _tcp_address;
    private string _pmb_address;
    private int _ssn;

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

    public string Pmb_address
    {
      get
      {
        return _pmb_address;
      }
      set
      {
        __isset.pmb_address = true;
        this._pmb_address = value;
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

    /// <summary>
    /// Five flags, one for each of field IDs 1 to 5; Write checks each one before emitting its
    /// field.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool tcp_address;
      public bool pmb_address;
      public bool ssn;
    }

    public AnsRoomCreateInfo()
    {
    }

    /// <summary>
    /// Follows the same loop as Pong.Read. Each case checks the wire type before reading, so a type
    /// mismatch skips the field and leaves its current value and flag unchanged.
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
              // A fresh Error is created and assigned before its Read runs. The setter therefore
              // marks Result present even if the nested Read throws partway, which leaves a partly
              // filled Error.
              Result = new global::bridetia.klp.protocol.error.Error();
              Result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // The nested struct consumes its own fields and Stop marker, leaving the stream at
              // this struct's next field header.
              Tcp_address = new InternetAddress();
              Tcp_address.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              // ReadString decodes the value as text, unlike the binary read used for byte
              // payloads, although both share the String wire type.
              Pmb_address = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Field 5 must arrive as I32; a value sent as I64 is skipped rather than narrowed.
              Ssn = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsRoomCreateInfo");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Fields are written in ID order 1 to 5; Read does not depend on that order because it
      // dispatches on each header's ID.
      if (__isset.request_key) {
        field.Name = "request_key";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Request_key);
        oprot.WriteFieldEnd();
      }
      // Reference fields need both a non-null value and a set flag, while value fields 1 and 5
      // need only the flag.
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        // The nested struct writes its own header, fields and Stop inside this field's begin and
        // end pair.
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Tcp_address != null && __isset.tcp_address) {
        field.Name = "tcp_address";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Tcp_address.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Pmb_address != null && __isset.pmb_address) {
        field.Name = "pmb_address";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Pmb_address);
        oprot.WriteFieldEnd();
      }
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsRoomCreateInfo(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        // Nested structs print through their own ToString, with <null> shown for missing
        // references; value fields print even when unset.
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Tcp_address: ");
        __sb.Append(Tcp_address == null ? "<null>" : Tcp_address.ToString());
        __sb.Append(",Pmb_address: ");
        __sb.Append(Pmb_address);
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Carries the same request key and result as the create answer, plus Ssn at ID 3 and a list of
  /// RoomInfoWithLocation at ID 4.
  /// </summary>
  [System.Serializable]
  public class AnsRoomInfoList : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private int _ssn;
    /// <summary>
    /// Null until set or read; Read replaces it with a new list rather than appending to an
    /// existing one.
    /// </summary>
    private System.Collections.Generic.List<RoomInfoWithLocation> _room_infos;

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

    public System.Collections.Generic.List<RoomInfoWithLocation> Room_infos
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
      public bool ssn;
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
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // The list is created and assigned, which flags it present, before any element is
                // read. A list header with count 0 therefore yields an empty, flagged list, and
                // Write sends it back out as an empty list.
                Room_infos = new System.Collections.Generic.List<RoomInfoWithLocation>();
                // The element type in the list header is not checked; every element is read as a
                // RoomInfoWithLocation struct.
                Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
                // The header's count is the loop bound, and each element is a full struct read in
                // place. For example, a header with count 2 gives two RoomInfoWithLocation reads
                // and Room_infos.Count of 2.
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  RoomInfoWithLocation _elem10;
                  _elem10 = new RoomInfoWithLocation();
                  _elem10.Read(iprot);
                  Room_infos.Add(_elem10);
                }
                // ReadListEnd closes the list before ReadFieldEnd closes the field, mirroring the
                // nesting on the write side.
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
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      if (Room_infos != null && __isset.room_infos) {
        field.Name = "room_infos";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The count written in this header must match the number of elements that follow,
          // because the reader loops exactly that many times.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Room_infos.Count));
          foreach (RoomInfoWithLocation _iter11 in Room_infos)
          {
            // Each element writes its own complete struct; a null element would throw
            // NullReferenceException here.
            _iter11.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsRoomInfoList(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",Room_infos: ");
        __sb.Append(Room_infos);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Like the room list answer, but with an int Category_id at ID 4, which moves the room list to
  /// ID 5. Readers and writers match fields by these IDs, not by names.
  /// </summary>
  [System.Serializable]
  public class AnsSearchRoom : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private int _ssn;
    private int _category_id;
    private System.Collections.Generic.List<RoomInfoWithLocation> _room_infos;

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

    public System.Collections.Generic.List<RoomInfoWithLocation> Room_infos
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
      public bool ssn;
      public bool category_id;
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              Ssn = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Category_id has the same I32 type as Ssn; only the field ID, 4 versus 3, tells them
            // apart on the wire.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // List handling is the same as in AnsRoomInfoList: the list is created and flagged
                // first, then filled element by element, here under field ID 5.
                Room_infos = new System.Collections.Generic.List<RoomInfoWithLocation>();
                Thrift.Protocol.TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  RoomInfoWithLocation _elem14;
                  _elem14 = new RoomInfoWithLocation();
                  _elem14.Read(iprot);
                  Room_infos.Add(_elem14);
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
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      // Category_id is written whenever its flag is set, including when its value is 0.
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      if (Room_infos != null && __isset.room_infos) {
        field.Name = "room_infos";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Room_infos.Count));
          foreach (RoomInfoWithLocation _iter15 in Room_infos)
          {
            _iter15.Write(oprot);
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
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",Category_id: ");
        __sb.Append(Category_id);
        __sb.Append(",Room_infos: ");
        __sb.Append(Room_infos);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Carries per-key integer counts in a map at ID 4, alongside the request key, result and Ssn
  /// used by the other answers.
  /// </summary>
  [System.Serializable]
  public class AnsUserCount : Thrift.Protocol.TBase
  {
    private long _request_key;
    private global::bridetia.klp.protocol.error.Error _result;
    private int _ssn;
    /// <summary>
    /// Int-to-int map; Read builds a new Dictionary each time, replacing any previous one.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _user_counts;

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

    public System.Collections.Generic.Dictionary<int, int> User_counts
    {
      get
      {
        return _user_counts;
      }
      set
      {
        __isset.user_counts = true;
        this._user_counts = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool result;
      public bool ssn;
      public bool user_counts;
    }

    public AnsUserCount()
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              Ssn = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // The dictionary is created and flagged before entries are read, so a map header
                // with count 0 leaves an empty but present dictionary.
                User_counts = new System.Collections.Generic.Dictionary<int, int>();
                Thrift.Protocol.TMap _map16 = iprot.ReadMapBegin();
                // Each entry is a key followed by a value, both read as I32; the key and value
                // types declared in the map header are not checked.
                for( int _i17 = 0; _i17 < _map16.Count; ++_i17)
                {
                  int _key18;
                  int _val19;
                  _key18 = iprot.ReadI32();
                  _val19 = iprot.ReadI32();
                  // Indexer assignment rather than Add, so a key repeated in the input overwrites
                  // the earlier value instead of throwing. For example, entries (7,3) then (7,5)
                  // leave one entry, 7 mapped to 5, and Count is 1 although the header said 2.
                  User_counts[_key18] = _val19;
                }
                iprot.ReadMapEnd();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsUserCount");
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
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      if (User_counts != null && __isset.user_counts) {
        field.Name = "user_counts";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares I32 keys and values plus the entry count, which the reader uses as
          // its loop bound.
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.I32, User_counts.Count));
          // Entries go out in the Dictionary's enumeration order, and each key is written
          // immediately before its value, matching the key-then-value reads in Read.
          foreach (int _iter20 in User_counts.Keys)
          {
            oprot.WriteI32(_iter20);
            oprot.WriteI32(User_counts[_iter20]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsUserCount(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
        __sb.Append(",Ssn: ");
        __sb.Append(Ssn);
        __sb.Append(",User_counts: ");
        __sb.Append(User_counts);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// In room_manager_to, Constants.kMessageCategory resolves to this class and reads
  /// kRoomManagerTo.
  /// </summary>
  public class Constants
  {
    public static MessageCategory kMessageCategory = MessageCategory.kRoomManagerTo;
  }

  /// <summary>
  /// Single-field message whose only content is a string at ID 1; with the field absent it still
  /// serializes as an empty struct followed by Stop.
  /// </summary>
  [System.Serializable]
  public class NtfRoomManagerServerStart : Thrift.Protocol.TBase
  {
    private string _pmb_address;

    public string Pmb_address
    {
      get
      {
        return _pmb_address;
      }
      set
      {
        __isset.pmb_address = true;
        this._pmb_address = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool pmb_address;
    }

    public NtfRoomManagerServerStart()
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
              // Read with ReadString, so the bytes are decoded as text; a non-String field 1 is
              // skipped.
              Pmb_address = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfRoomManagerServerStart");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Left out when null or unflagged, so the receiver sees no field 1 at all rather than an
      // empty string.
      if (Pmb_address != null && __isset.pmb_address) {
        field.Name = "pmb_address";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Pmb_address);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfRoomManagerServerStart(");
        __sb.Append("Pmb_address: ");
        __sb.Append(Pmb_address);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
