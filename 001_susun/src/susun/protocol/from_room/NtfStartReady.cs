/*
 * Carries one optional int, curr_server_time, under Thrift ID 1. Setting the property raises the
 * __isset flag that Write checks, so the field is sent only after an assignment. Read fills it
 * through the same setter when an I32 arrives under ID 1, and skips anything else.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfStartReady : Thrift.Protocol.TBase
  {

    private int _curr_server_time;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool curr_server_time;
    }

    public NtfStartReady() {
    }

    public int Curr_server_time {
      get {
        return _curr_server_time;
      }
      set {
        // Raising the flag here is what makes Write emit the field. A value left at its default of
        // 0 without an assignment is never sent.
        __isset.curr_server_time = true;
        this._curr_server_time = value;
      }
    }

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
            // If ID 1 arrives with a type other than I32, it is skipped and the property stays
            // unset.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Curr_server_time = iprot.ReadI32();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfStartReady");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Only the flag is tested. A set value of 0 is written, while an unset one is omitted rather
      // than sent as 0.
      if (__isset.curr_server_time) {
        field.Name = "curr_server_time";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Curr_server_time);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfStartReady(");
      __sb.Append("Curr_server_time: ");
      __sb.Append(Curr_server_time);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
