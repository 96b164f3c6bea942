/*
 * Carries one 16-bit signed value, point_add, as field 1 of a Thrift struct. The setter marks
 * __isset.point_add, Read assigns through that setter, and Write emits the value only when
 * flagged. The value therefore has the range -32768 to 32767, and a flagged 0 is still sent.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfGOC2Point : Thrift.Protocol.TBase
  {

    private short _point_add;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool point_add;
    }

    public NtfGOC2Point() {
    }

    public short Point_add {
      get {
        return _point_add;
      }
      set {
        __isset.point_add = true;
        this._point_add = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct struc = iprot.ReadStructBegin();
      // Reads until Stop, storing field 1 and skipping everything else so the stream stays
      // aligned.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Only an I16 field 1 is accepted. A field 1 sent with another integer width is
            // skipped rather than converted, leaving Point_add unset.
            if (field.Type == Thrift.Protocol.TType.I16) {
              Point_add = iprot.ReadI16();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfGOC2Point");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // An unflagged value is not written, so the receiving side keeps its default of 0 with the
      // flag off.
      if (__isset.point_add) {
        field.Name = "point_add";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Point_add);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints the value even when unset, showing 0 in that case.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfGOC2Point(");
      __sb.Append("Point_add: ");
      __sb.Append(Point_add);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
