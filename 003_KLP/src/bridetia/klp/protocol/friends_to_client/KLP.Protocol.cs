/*
 * Message structs serialized with Thrift, each carrying a 64-bit Request_key as field 1 and one
 * payload as field 2: a map of UserLocation by long key, an Error result, or a list of longs.
 * Property setters mark __isset flags. Write emits only flagged, non-null fields and then a stop
 * marker. Read walks field headers until that marker, filling fields whose ID and wire type match
 * and skipping the rest. Nested UserLocation and Error values are read and written by their own
 * Read and Write, inside the outer field's framing.
 */
namespace bridetia.klp.protocol.friends_to_client
{
  /// <summary>
  /// Answer whose payload is locations keyed by a long; field 2 travels as a Thrift map of I64 keys
  /// to UserLocation structs.
  /// </summary>
  [System.Serializable]
  public class AnsUserLocations : Thrift.Protocol.TBase
  {
    private long _request_key;
    private System.Collections.Generic.Dictionary<long, UserLocation> _locations;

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

    public System.Collections.Generic.Dictionary<long, UserLocation> Locations
    {
      get
      {
        return _locations;
      }
      set
      {
        __isset.locations = true;
        this._locations = value;
      }
    }

    /// <summary>
    /// Presence flags, all false after construction; the property setters are the only code here
    /// that sets them and Write consults them, so a default-looking value that was assigned is
    /// still sent.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool locations;
    }

    public AnsUserLocations()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      // Reads field headers until the stop marker; fields may arrive in any order, since each is
      // dispatched by its ID rather than by position.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Each case checks the wire type before reading; a known ID with an unexpected type is
        // skipped, leaving that property and its flag as they were.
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
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A fresh dictionary replaces any earlier one, so a repeated field 2 in the stream
                // discards the first map instead of merging with it.
                Locations = new System.Collections.Generic.Dictionary<long, UserLocation>();
                Thrift.Protocol.TMap _map0 = iprot.ReadMapBegin();
                // Runs exactly the count from the map header: a count of 2 reads key, value, key,
                // value, and a count of 0 leaves an empty but flagged dictionary.
                for( int _i1 = 0; _i1 < _map0.Count; ++_i1)
                {
                  long _key2;
                  UserLocation _val3;
                  // Each entry is a raw I64 key followed by a full UserLocation struct read by its
                  // own Read; this order matches the one Write uses.
                  _key2 = iprot.ReadI64();
                  _val3 = new UserLocation();
                  _val3.Read(iprot);
                  // Indexer assignment lets a repeated key overwrite instead of throwing: keys 7
                  // and 7 with values A then B leave one entry, 7 mapped to B.
                  Locations[_key2] = _val3;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown IDs are skipped by their wire type, so a stream carrying extra fields still
            // parses.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsUserLocations");
      oprot.WriteStructBegin(struc);
      // One field descriptor is reused for every field, so each block must set Name, Type and ID
      // before calling WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Request_key is a value type, so only the flag decides whether it is sent; a key of 0
      // assigned through the property is still written.
      if (__isset.request_key) {
        field.Name = "request_key";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Request_key);
        oprot.WriteFieldEnd();
      }
      // Both the reference and the flag must hold; a flagged but null dictionary is omitted, so a
      // reader sees no field 2 at all rather than an empty map.
      if (Locations != null && __isset.locations) {
        field.Name = "locations";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The header records key type I64, value type Struct and Locations.Count, which must
          // equal the number of entries that follow, so the dictionary must not change while this
          // loop runs.
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I64, Thrift.Protocol.TType.Struct, Locations.Count));
          foreach (long _iter4 in Locations.Keys)
          {
            oprot.WriteI64(_iter4);
            // Each value is written by its own Write right after its key, matching the
            // key-then-struct order that Read expects.
            Locations[_iter4].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the field list; Read's loop ends only when it sees it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Renders values regardless of the flags, so unset fields show defaults such as 0; a null
      // Locations appends nothing.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsUserLocations(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Locations: ");
        __sb.Append(Locations);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same wire shape as AnsUserLocations, with field 1 an I64 Request_key and field 2 a map of I64
  /// to UserLocation; only the struct name passed to WriteStructBegin differs.
  /// </summary>
  [System.Serializable]
  public class AnsFriendLocations : Thrift.Protocol.TBase
  {
    private long _request_key;
    private System.Collections.Generic.Dictionary<long, UserLocation> _locations;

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

    public System.Collections.Generic.Dictionary<long, UserLocation> Locations
    {
      get
      {
        return _locations;
      }
      set
      {
        __isset.locations = true;
        this._locations = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool locations;
    }

    public AnsFriendLocations()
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
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // Replaced rather than merged on each field 2, as in AnsUserLocations.
                Locations = new System.Collections.Generic.Dictionary<long, UserLocation>();
                Thrift.Protocol.TMap _map5 = iprot.ReadMapBegin();
                // An empty map header yields an empty dictionary with the locations flag set,
                // which Write would then send back as a zero-count map.
                for( int _i6 = 0; _i6 < _map5.Count; ++_i6)
                {
                  long _key7;
                  UserLocation _val8;
                  _key7 = iprot.ReadI64();
                  _val8 = new UserLocation();
                  _val8.Read(iprot);
                  // Later duplicates of a key win, since assignment goes through the indexer.
                  Locations[_key7] = _val8;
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsFriendLocations");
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
      // A null map is dropped even when flagged, so setting Locations to null and then writing
      // sends only field 1.
      if (Locations != null && __isset.locations) {
        field.Name = "locations";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I64, Thrift.Protocol.TType.Struct, Locations.Count));
          // Iterates Keys and looks each value up again, writing pairs in the dictionary's
          // enumeration order, which carries no sort guarantee.
          foreach (long _iter9 in Locations.Keys)
          {
            oprot.WriteI64(_iter9);
            Locations[_iter9].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsFriendLocations(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Locations: ");
        __sb.Append(Locations);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Answer pairing Request_key with an Error struct in field 2; AnsAddFriends and AnsRemoveFriends
  /// share this exact wire shape and differ only in the struct name.
  /// </summary>
  [System.Serializable]
  public class AnsUpdateFriends : Thrift.Protocol.TBase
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

    public AnsUpdateFriends()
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
            // A field 2 of any type other than Struct is skipped, leaving Result null on a fresh
            // instance.
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // Result is assigned a new Error before its contents are read, so the result flag is
              // set even when the nested struct carries no fields.
              Result = new global::bridetia.klp.protocol.error.Error();
              // The nested Read consumes the Error struct up to its own stop marker and struct
              // end, leaving the stream at this field's end for ReadFieldEnd.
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsUpdateFriends");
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
      // The nested Error is written between this field's begin and end; an Error with all flags
      // false still produces a struct holding only its stop marker.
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsUpdateFriends(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        // A null Result prints as <null>; otherwise the Error's own ToString output is embedded
        // here.
        __sb.Append(Result == null ? "<null>" : Result.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same two fields as AnsUpdateFriends, Request_key and an Error result; only the struct name
  /// written differs.
  /// </summary>
  [System.Serializable]
  public class AnsAddFriends : Thrift.Protocol.TBase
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

    public AnsAddFriends()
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
        // Dispatch by ID lets fields 1 and 2 arrive in either order.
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
              // Each field 2 replaces Result with a new Error, so a repeated field keeps only the
              // last one read.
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsAddFriends");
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
      // Result is sent only when it is both flagged and non-null; assigning null through the
      // property flags it but still leaves field 2 out.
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsAddFriends(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Again Request_key plus an Error result; the struct name is the only difference from
  /// AnsAddFriends.
  /// </summary>
  [System.Serializable]
  public class AnsRemoveFriends : Thrift.Protocol.TBase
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

    public AnsRemoveFriends()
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
              // The read goes into a freshly created Error, so an earlier Result object still held
              // by another reference is left unchanged.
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsRemoveFriends");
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
      // Written even when no fields were, so a fresh instance encodes as an empty struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsRemoveFriends(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Result: ");
        __sb.Append(Result == null ? "<null>" : Result.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Answer pairing Request_key with Gsns, a list of longs in field 2, in place of a map or an
  /// Error.
  /// </summary>
  [System.Serializable]
  public class AnsLobbyUserList : Thrift.Protocol.TBase
  {
    private long _request_key;
    private System.Collections.Generic.List<long> _gsns;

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

    public System.Collections.Generic.List<long> Gsns
    {
      get
      {
        return _gsns;
      }
      set
      {
        __isset.gsns = true;
        this._gsns = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool gsns;
    }

    public AnsLobbyUserList()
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
                // A new list replaces any earlier Gsns; items are not appended to an existing
                // list.
                Gsns = new System.Collections.Generic.List<long>();
                Thrift.Protocol.TList _list10 = iprot.ReadListBegin();
                // The count from the list header bounds the loop; for a count of 3, exactly three
                // I64 values are read.
                for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                {
                  long _elem12 = 0;
                  _elem12 = iprot.ReadI64();
                  // Order and duplicates are kept as received, unlike the map answers, where a
                  // repeated key collapses to one entry.
                  Gsns.Add(_elem12);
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsLobbyUserList");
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
      // A flagged but null list is omitted, while an empty list is sent as a zero-count list.
      if (Gsns != null && __isset.gsns) {
        field.Name = "gsns";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The header carries element type I64 and Gsns.Count; for [10, 20] that is count 2
          // followed by two I64 values, and the list must not change during the loop.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I64, Gsns.Count));
          foreach (long _iter13 in Gsns)
          {
            oprot.WriteI64(_iter13);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // A null Gsns appends nothing after the label.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsLobbyUserList(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Gsns: ");
        __sb.Append(Gsns);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
