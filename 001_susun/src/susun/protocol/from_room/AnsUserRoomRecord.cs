/*
 * Carries one player's room record as Thrift fields 1 to 7: a double win ratio, a nested ShortGold
 * gain, four short counters and a byte player index. Each property setter raises its Isset flag;
 * Read assigns through the setters and hands field 2 to ShortGold.Read, and Write sends, in ID
 * order, only the fields whose flags are set. The nested ShortGold keeps its own flags, so its
 * inner values travel only if they are flagged there too.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class AnsUserRoomRecord : Thrift.Protocol.TBase
  {

    private double _win_ratio;
    private ShortGold _short_gain_gold;
    private short _win_count;
    private short _all_kill_count;
    private short _bonus_count;
    private short _special_count;
    private byte _player_index;

    /// <summary>
    /// Seven flags, one per field and all false on construction; a field decoded as absent reads as
    /// its default with its flag false.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool win_ratio;
      public bool short_gain_gold;
      public bool win_count;
      public bool all_kill_count;
      public bool bonus_count;
      public bool special_count;
      public bool player_index;
    }

    public AnsUserRoomRecord() {
    }

    public double Win_ratio {
      get {
        return _win_ratio;
      }
      set {
        __isset.win_ratio = true;
        this._win_ratio = value;
      }
    }

    public ShortGold Short_gain_gold {
      get {
        return _short_gain_gold;
      }
      // Assigning null still raises the flag; Write then leaves field 2 out because it also checks
      // for null.
      set {
        __isset.short_gain_gold = true;
        this._short_gain_gold = value;
      }
    }

    public short Win_count {
      get {
        return _win_count;
      }
      set {
        __isset.win_count = true;
        this._win_count = value;
      }
    }

    public short All_kill_count {
      get {
        return _all_kill_count;
      }
      set {
        __isset.all_kill_count = true;
        this._all_kill_count = value;
      }
    }

    public short Bonus_count {
      get {
        return _bonus_count;
      }
      set {
        __isset.bonus_count = true;
        this._bonus_count = value;
      }
    }

    public short Special_count {
      get {
        return _special_count;
      }
      set {
        __isset.special_count = true;
        this._special_count = value;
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
            if (field.Type == Thrift.Protocol.TType.Double) {
              Win_ratio = iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Each field 2 received gets a new ShortGold, so an earlier gain object is replaced,
            // not updated; the nested Read consumes up to the inner stop marker before
            // ReadFieldEnd runs here.
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Short_gain_gold = new ShortGold();
              Short_gain_gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Fields 3 to 6 must arrive as I16; a win count sent as I32, for example, is skipped
            // and Win_count keeps its earlier value.
            if (field.Type == Thrift.Protocol.TType.I16) {
              Win_count = iprot.ReadI16();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I16) {
              All_kill_count = iprot.ReadI16();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I16) {
              Bonus_count = iprot.ReadI16();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.I16) {
              Special_count = iprot.ReadI16();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnsUserRoomRecord");
      oprot.WriteStructBegin(struc);
      // One TField object is reused for every field, its name, type and ID overwritten before each
      // WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // With Win_ratio 0.5, Win_count 12 and Player_index 2 set, the output is field 1 Double 0.5,
      // field 3 I16 12, field 7 Byte 2, then the stop marker; fields 2, 4, 5 and 6 are left out.
      if (__isset.win_ratio) {
        field.Name = "win_ratio";
        field.Type = Thrift.Protocol.TType.Double;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Win_ratio);
        oprot.WriteFieldEnd();
      }
      // Both checks are needed: with the flag up but no object, Short_gain_gold.Write would be
      // called on null.
      if (Short_gain_gold != null && __isset.short_gain_gold) {
        field.Name = "short_gain_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Short_gain_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.win_count) {
        field.Name = "win_count";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Win_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.all_kill_count) {
        field.Name = "all_kill_count";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(All_kill_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.bonus_count) {
        field.Name = "bonus_count";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Bonus_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.special_count) {
        field.Name = "special_count";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Special_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.player_index) {
        field.Name = "player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AnsUserRoomRecord(");
      __sb.Append("Win_ratio: ");
      // Append(double) formats with the current culture, so the decimal separator in this text can
      // differ between machines.
      __sb.Append(Win_ratio);
      __sb.Append(",Short_gain_gold: ");
      // The null check avoids calling ToString on a missing gain and prints <null> instead.
      __sb.Append(Short_gain_gold== null ? "<null>" : Short_gain_gold.ToString());
      __sb.Append(",Win_count: ");
      __sb.Append(Win_count);
      __sb.Append(",All_kill_count: ");
      __sb.Append(All_kill_count);
      __sb.Append(",Bonus_count: ");
      __sb.Append(Bonus_count);
      __sb.Append(",Special_count: ");
      __sb.Append(Special_count);
      __sb.Append(",Player_index: ");
      __sb.Append(Player_index);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
