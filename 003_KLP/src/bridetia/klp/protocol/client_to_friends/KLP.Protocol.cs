/*
 * Defines six Thrift message structs, each pairing a 64-bit request key under field id 1 with
 * either a list of 64-bit Gsns values or a 32-bit count under id 2. Callers fill values through
 * the properties, whose setters also raise the matching flag in the nested Isset struct. Write
 * then emits only the flagged fields, in ascending id order, and always ends with a stop marker.
 * Read walks field headers until that marker, routes each by id and wire type through the same
 * setters, and skips anything it does not recognise, so a Write followed by a Read on a matching
 * protocol reproduces the set fields and their flags.
 */
namespace bridetia.klp.protocol.client_to_friends
{
  /// <summary>
  /// Carries a request key and a Gsns list; a fresh instance has both flags false, so writing it
  /// unchanged produces only an empty struct with its stop marker.
  /// </summary>
  [System.Serializable]
  public class ReqUserLocations : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Holds 0 until assigned, and Write consults the flag rather than this value, so a key of 0
    /// that was explicitly set is still sent.
    /// </summary>
    private long _request_key;
    /// <summary>
    /// Stays null until assigned or read; Write skips a null list even when its flag is set.
    /// </summary>
    private System.Collections.Generic.List<long> _gsns;

    public long Request_key
    {
      get
      {
        return _request_key;
      }
      set
      {
        // Raising the flag here is what makes Write include field 1; any assignment, including 0
        // or one made by Read, counts as set.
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
        // The flag is raised even when null is assigned, yet Write still omits the field because
        // it also checks for null.
        __isset.gsns = true;
        this._gsns = value;
      }
    }

    /// <summary>
    /// Public and mutable, so a caller can clear a flag directly to leave a field out of the next
    /// Write without touching its stored value.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool gsns;
    }

    public ReqUserLocations()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      // Read does not reset earlier values or flags, so fields missing from the incoming struct
      // keep whatever this instance held before.
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // The stop marker written by Write ends the loop; without it the loop would keep reading
        // field headers past the end of the struct.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A field with the expected id but a different wire type is skipped, leaving
            // Request_key and its flag as they were.
            if (field.Type == Thrift.Protocol.TType.I64) {
              Request_key = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any previous one, so reading into a reused instance does not
                // append to old entries; assigning through the property also sets the gsns flag.
                Gsns = new System.Collections.Generic.List<long>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                // The element count comes from the list header; a header with count 3 consumes
                // exactly three I64 values, so 10, 20, 30 on the wire become Gsns = [10, 20, 30].
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  long _elem2 = 0;
                  _elem2 = iprot.ReadI64();
                  Gsns.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown field ids are consumed and discarded, so a struct carrying extra fields can
            // still be read.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqUserLocations");
      oprot.WriteStructBegin(struc);
      // One TField object serves every field; its Name, Type and ID are overwritten before each
      // WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.request_key) {
        field.Name = "request_key";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Request_key);
        oprot.WriteFieldEnd();
      }
      // Worked case: Request_key = 7 and Gsns = [10, 20] produce field 1 carrying 7, then field 2
      // with a list header of type I64 and count 2 followed by 10 and 20, then the stop marker.
      if (Gsns != null && __isset.gsns) {
        field.Name = "gsns";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from Gsns.Count at this moment, so the list must not change
          // while the foreach below writes it.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I64, Gsns.Count));
          foreach (long _iter3 in Gsns)
          {
            oprot.WriteI64(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Written even when no field was, because Read relies on it to leave its field loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Prints the stored values regardless of the isset flags, so an unset key shows as 0.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqUserLocations(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Gsns: ");
        __sb.Append(Gsns);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Carries only the request key; Read skips every other id, and Write emits at most one field
  /// before the stop marker.
  /// </summary>
  [System.Serializable]
  public class ReqFriendLocations : Thrift.Protocol.TBase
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

    public ReqFriendLocations()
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqFriendLocations");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // With the flag unset, the struct is written as just its begin, the stop marker and its end.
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqFriendLocations(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Same fields, ids and wire types as ReqUserLocations, differing only in the struct name given
  /// to WriteStructBegin.
  /// </summary>
  [System.Serializable]
  public class ReqUpdateFriends : Thrift.Protocol.TBase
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

    public ReqUpdateFriends()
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
                // Assigned before ReadListBegin, so even a zero-count list leaves Gsns as an empty
                // list with its flag set rather than null.
                Gsns = new System.Collections.Generic.List<long>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  long _elem6 = 0;
                  _elem6 = iprot.ReadI64();
                  Gsns.Add(_elem6);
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqUpdateFriends");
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
      // Requires both a non-null list and a raised flag; a list that was never assigned or was set
      // to null leaves field 2 out.
      if (Gsns != null && __isset.gsns) {
        field.Name = "gsns";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I64, Gsns.Count));
          foreach (long _iter7 in Gsns)
          {
            oprot.WriteI64(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqUpdateFriends(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Gsns: ");
        __sb.Append(Gsns);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Carries the request key and a Gsns list under ids 1 and 2, following the same read and write
  /// rules as the other list-bearing structs in this namespace.
  /// </summary>
  [System.Serializable]
  public class ReqAddFriends : Thrift.Protocol.TBase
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

    public ReqAddFriends()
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
                Gsns = new System.Collections.Generic.List<long>();
                Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
                // If the header reports a count of 0 the loop body never runs and ReadListEnd
                // follows at once.
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  long _elem10 = 0;
                  _elem10 = iprot.ReadI64();
                  Gsns.Add(_elem10);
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqAddFriends");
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
      // An empty but non-null list is still written, as a list header with count 0 and no
      // elements.
      if (Gsns != null && __isset.gsns) {
        field.Name = "gsns";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I64, Gsns.Count));
          foreach (long _iter11 in Gsns)
          {
            oprot.WriteI64(_iter11);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqAddFriends(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Gsns: ");
        __sb.Append(Gsns);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Carries the request key and a Gsns list under ids 1 and 2; its encoding matches ReqAddFriends
  /// apart from the struct name.
  /// </summary>
  [System.Serializable]
  public class ReqRemoveFriends : Thrift.Protocol.TBase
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

    public ReqRemoveFriends()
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
                Gsns = new System.Collections.Generic.List<long>();
                Thrift.Protocol.TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  long _elem14 = 0;
                  _elem14 = iprot.ReadI64();
                  Gsns.Add(_elem14);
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
        // Called for every field, whether it was read or skipped, so each ReadFieldBegin is paired
        // with an end.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqRemoveFriends");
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
      if (Gsns != null && __isset.gsns) {
        field.Name = "gsns";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I64, Gsns.Count));
          foreach (long _iter15 in Gsns)
          {
            oprot.WriteI64(_iter15);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Closes the field sequence so that the Read loop above stops at the right place.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqRemoveFriends(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Gsns: ");
        __sb.Append(Gsns);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

  /// <summary>
  /// Pairs the request key with a 32-bit Req_cnt in field 2, which is written and read as I32
  /// rather than I64.
  /// </summary>
  [System.Serializable]
  public class ReqLobbyUserList : Thrift.Protocol.TBase
  {
    private long _request_key;
    /// <summary>
    /// Defaults to 0; like the key, it is sent only once its flag has been raised.
    /// </summary>
    private int _req_cnt;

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

    public int Req_cnt
    {
      get
      {
        return _req_cnt;
      }
      set
      {
        __isset.req_cnt = true;
        this._req_cnt = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool request_key;
      public bool req_cnt;
    }

    public ReqLobbyUserList()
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
            // A count arriving as I64 or any other type is skipped, so Req_cnt keeps its previous
            // value and flag.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Req_cnt = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqLobbyUserList");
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
      // A value type has no null check, so a set Req_cnt is written even when it is 0 or negative.
      if (__isset.req_cnt) {
        field.Name = "req_cnt";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Req_cnt);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqLobbyUserList(");
        __sb.Append("Request_key: ");
        __sb.Append(Request_key);
        __sb.Append(",Req_cnt: ");
        __sb.Append(Req_cnt);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
