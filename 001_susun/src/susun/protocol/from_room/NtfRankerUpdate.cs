/*
 * Carries a notification holding a 64-bit Gsn and a one-byte Rank, and converts it to and from the
 * Thrift wire form. Each property setter raises the matching __isset flag. Read assigns fields
 * through those setters, so every field decoded from the wire is flagged. Write emits only flagged
 * fields, so a decoded message serializes again with the same fields present.
 */
namespace susun.protocol.from_room {

	/// <summary>
  /// Generated struct NtfRankerUpdate
  /// Package from_room
  /// </summary>
  [System.Serializable]
  public class NtfRankerUpdate : Thrift.Protocol.TBase
  {

    private long _gsn;
    private byte _rank;

    /// <summary>
    /// Records which properties have been assigned. No code here clears a flag, so once a field is
    /// set it appears in every later Write.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool gsn;
      public bool rank;
    }

    public NtfRankerUpdate() {
    }

    public long Gsn {
      get {
        return _gsn;
      }
      set {
        __isset.gsn = true;
        this._gsn = value;
      }
    }

    public byte Rank {
      get {
        return _rank;
      }
      set {
        __isset.rank = true;
        this._rank = value;
      }
    }

    /// <summary>
    /// Reads fields until the Stop marker. An unknown field ID, or a known ID carrying an
    /// unexpected wire type, is skipped instead of failing. A message from a mismatched schema
    /// still yields the fields this class recognises, and a skipped field keeps its default of 0
    /// with its flag false.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct struc = iprot.ReadStructBegin();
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
              Gsn = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Rank = iprot.ReadByte();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfRankerUpdate");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // A field is written only once its flag is set. A Gsn of 0 assigned through the setter is
      // still sent, while a Gsn never assigned is left out and a reader keeps its own default.
      if (Gsn != null && __isset.gsn) {
        field.Name = "gsn";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Gsn);
        oprot.WriteFieldEnd();
      }
      if (Rank != null && __isset.rank) {
        field.Name = "rank";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Rank);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfRankerUpdate(");
      __sb.Append("Gsn: ");
      __sb.Append(Gsn);
      __sb.Append(",Rank: ");
      __sb.Append(Rank);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
