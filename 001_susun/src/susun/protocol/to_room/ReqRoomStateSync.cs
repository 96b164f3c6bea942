/*
 * Sends a single byte named state to the room side as a Thrift struct whose only optional field
 * has ID 1. The State setter raises the Isset flag, and Write looks only at that flag, so an
 * instance that was never assigned encodes as an empty struct.
 */
namespace susun.protocol.to_room {

  [System.Serializable]
  public class ReqRoomStateSync : Thrift.Protocol.TBase
  {

    private byte _state;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool state;
    }

    public ReqRoomStateSync() {
    }

    /// <summary>
    /// A byte cannot be null, so the flag alone tells an explicit 0 from the default. After State =
    /// 0, Write sends the field; on a fresh instance it sends nothing.
    /// </summary>
    public byte State {
      get {
        return _state;
      }
      set {
        __isset.state = true;
        this._state = value;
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
            if (field.Type == Thrift.Protocol.TType.Byte) {
              State = iprot.ReadByte();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqRoomStateSync");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.state) {
        field.Name = "state";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(State);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints State even when it was never set, which then shows as 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqRoomStateSync(");
      __sb.Append("State: ");
      __sb.Append(State);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
