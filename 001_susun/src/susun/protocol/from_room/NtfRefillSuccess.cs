/*
 * Carries a notification with a nested ShortGold struct and a one-byte player index, serialized
 * with Thrift. Each setter raises its __isset flag, and Read fills the properties through those
 * setters. Write sends field 1 as a nested struct by handing the protocol to ShortGold.Write, then
 * sends field 2 as a single byte, and closes with the Stop marker. The nested type frames its own
 * contents, so this class only opens and closes field 1 around it.
 */
namespace susun.protocol.from_room {

	/// <summary>
  /// Generated struct NtfRefillSuccess
  /// Package from_room
  /// </summary>
  [System.Serializable]
  public class NtfRefillSuccess : Thrift.Protocol.TBase
  {

    private ShortGold _short_gold;
    private byte _player_index;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool short_gold;
      public bool player_index;
    }

    public NtfRefillSuccess() {
    }

    public ShortGold Short_gold {
      get {
        return _short_gold;
      }
      set {
        __isset.short_gold = true;
        this._short_gold = value;
      }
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
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A fresh ShortGold is built each time field 1 appears, so a repeated field replaces
              // the earlier value rather than merging into it. Its own Read consumes the nested
              // struct through its Stop marker before this loop goes on to ReadFieldEnd.
              Short_gold = new ShortGold();
              Short_gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfRefillSuccess");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Field 1 needs both a non-null reference and its flag. Assigning null through the setter
      // raises the flag, but the field is still kept off the wire.
      if (Short_gold != null && __isset.short_gold) {
        field.Name = "short_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Short_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Player_index is written whenever it has been assigned, so an index of 0 set explicitly is
      // still sent.
      if (Player_index != null && __isset.player_index) {
        field.Name = "player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfRefillSuccess(");
      __sb.Append("Short_gold: ");
      // A missing ShortGold prints as <null> instead of throwing on the ToString call.
      __sb.Append(Short_gold== null ? "<null>" : Short_gold.ToString());
      __sb.Append(",Player_index: ");
      __sb.Append(Player_index);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
