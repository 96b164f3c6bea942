/*
 * Reads and writes one byte, player_index, as field 1 of a Thrift struct. Property assignment and
 * Read both set __isset.player_index, and Write depends on that flag alone. A freshly constructed
 * instance therefore writes only the struct framing and the Stop marker.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfExitUser : Thrift.Protocol.TBase
  {

    private byte _player_index;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool player_index;
    }

    public NtfExitUser() {
    }

    public byte Player_index {
      get {
        return _player_index;
      }
      set {
        __isset.player_index = true;
        this._player_index = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct struc = iprot.ReadStructBegin();
      // Reads until Stop. Only a Byte-typed field 1 is stored; mismatched or unknown fields are
      // skipped so the next field header lines up.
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
              Player_index = iprot.ReadByte();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfExitUser");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // When the flag is off the field is omitted rather than written as 0, so a reader cannot
      // tell it from a field it never received.
      if (__isset.player_index) {
        field.Name = "player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints the stored byte regardless of the flag, so an unset index reads as 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfExitUser(");
      __sb.Append("Player_index: ");
      __sb.Append(Player_index);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
