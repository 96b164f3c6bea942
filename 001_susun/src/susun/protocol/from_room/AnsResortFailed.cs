/*
 * Moves one reason byte, Thrift field 1 of AnsResortFailed, between the Reason property and a
 * protocol. The Isset flag is what links the two directions: the setter raises it, Read sets
 * Reason through the setter, and Write sends the field only when it is raised.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class AnsResortFailed : Thrift.Protocol.TBase
  {

    private byte _reason;

    /// <summary>
    /// The flag separates a received reason of 0 from a reason that never arrived, both of which
    /// read as 0.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool reason;
    }

    public AnsResortFailed() {
    }

    public byte Reason {
      get {
        return _reason;
      }
      set {
        __isset.reason = true;
        this._reason = value;
      }
    }

    /// <summary>
    /// Existing values are not cleared before reading, so an instance reused across messages can
    /// keep an older Reason when field 1 is missing.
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
          // A mismatched type on field 1 is skipped rather than failing the read.
          case 1:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Reason = iprot.ReadByte();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsResortFailed");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.reason) {
        field.Name = "reason";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Reason);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the reader's loop, whether or not field 1 was written.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsResortFailed(");
      __sb.Append("Reason: ");
      __sb.Append(Reason);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
