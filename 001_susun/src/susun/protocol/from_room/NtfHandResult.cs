/*
 * Carries one hand's result as a Thrift struct with nine optional fields: a list of per-player
 * result entries, an int, a short, two bytes and four ShortGold structs. Each property setter
 * raises the matching flag in __isset. Write checks those flags to decide which fields go on the
 * wire; the list and ShortGold fields must also be non-null. Read fills the object through the
 * same setters, so a decoded field is flagged just as if code had assigned it. ToString prints
 * every field, flagged or not.
 */
namespace susun.protocol.from_room
{
  [System.Serializable]
  public class NtfHandResult : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The backing fields hold values only, and presence is tracked separately in __isset, so a
    /// zero or null here does not by itself mean the field is absent.
    /// </summary>
    private System.Collections.Generic.List<PlayerGameResultInfo> _other_results;
    private int _cur_key_state_end_time;
    private ShortGold _remain_gold;
    private short _level;
    private ShortGold _front_result;
    private ShortGold _middle_result;
    private ShortGold _back_result;
    private byte _all_kill_player_index;
    private byte _bankruptcy_hand;
    /// <summary>
    /// Public, so callers can inspect or clear presence flags directly. A new NtfHandResult has
    /// every flag false, so Write emits an empty struct until properties are assigned.
    /// </summary>
    public NtfHandResult.Isset __isset;

    public NtfHandResult()
    {
    }

    public System.Collections.Generic.List<PlayerGameResultInfo> Other_results
    {
      get
      {
        return this._other_results;
      }
      set
      {
        // The flag is raised even when value is null, so Other_results = null still marks the
        // field as set; only Write's separate null check keeps that field off the wire.
        this.__isset.other_results = true;
        this._other_results = value;
      }
    }

    public int Cur_key_state_end_time
    {
      get
      {
        return this._cur_key_state_end_time;
      }
      set
      {
        this.__isset.cur_key_state_end_time = true;
        this._cur_key_state_end_time = value;
      }
    }

    public ShortGold Remain_gold
    {
      get
      {
        return this._remain_gold;
      }
      set
      {
        this.__isset.remain_gold = true;
        this._remain_gold = value;
      }
    }

    public short Level
    {
      get
      {
        return this._level;
      }
      set
      {
        this.__isset.level = true;
        this._level = value;
      }
    }

    public ShortGold Front_result
    {
      get
      {
        return this._front_result;
      }
      set
      {
        this.__isset.front_result = true;
        this._front_result = value;
      }
    }

    public ShortGold Middle_result
    {
      get
      {
        return this._middle_result;
      }
      set
      {
        this.__isset.middle_result = true;
        this._middle_result = value;
      }
    }

    public ShortGold Back_result
    {
      get
      {
        return this._back_result;
      }
      set
      {
        this.__isset.back_result = true;
        this._back_result = value;
      }
    }

    public byte All_kill_player_index
    {
      get
      {
        return this._all_kill_player_index;
      }
      set
      {
        this.__isset.all_kill_player_index = true;
        this._all_kill_player_index = value;
      }
    }

    public byte Bankruptcy_hand
    {
      get
      {
        return this._bankruptcy_hand;
      }
      set
      {
        this.__isset.bankruptcy_hand = true;
        this._bankruptcy_hand = value;
      }
    }

    /// <summary>
    /// Reads fields in any order until the Stop marker, matching each one by ID and expected wire
    /// type. A field with an unknown ID or a different type is skipped, which leaves its property
    /// and flag untouched. Read never clears earlier values, so a reused instance keeps whatever
    /// the incoming data does not overwrite.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct structBegin = iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField tfield = iprot.ReadFieldBegin();
        if (tfield.Type != Thrift.Protocol.TType.Stop)
        {
          switch (tfield.ID)
          {
            case 1:
              // A fresh list replaces any previous one before the elements are read, so a repeated
              // field 1 keeps only the last list's items. A list header with count 0 still yields
              // an empty, non-null list and a raised flag.
              if (tfield.Type == Thrift.Protocol.TType.List)
              {
                this.Other_results = new System.Collections.Generic.List<PlayerGameResultInfo>();
                Thrift.Protocol.TList tlist = iprot.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  PlayerGameResultInfo playerGameResultInfo = new PlayerGameResultInfo();
                  // Each element reads its own nested struct from the stream, and the loop runs
                  // exactly tlist.Count times, so the header's count decides how many entries are
                  // consumed.
                  playerGameResultInfo.Read(iprot);
                  this.Other_results.Add(playerGameResultInfo);
                }
                iprot.ReadListEnd();
                break;
              }
              // Example: if field 1 arrives typed I32, it is skipped whole, so Other_results stays
              // null and its flag stays false.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 2:
              if (tfield.Type == Thrift.Protocol.TType.I32)
              {
                this.Cur_key_state_end_time = iprot.ReadI32();
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 3:
              if (tfield.Type == Thrift.Protocol.TType.Struct)
              {
                // A new ShortGold is created for each occurrence, so any reference obtained
                // earlier from Remain_gold is not the one filled here.
                this.Remain_gold = new ShortGold();
                this.Remain_gold.Read(iprot);
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 4:
              if (tfield.Type == Thrift.Protocol.TType.I16)
              {
                this.Level = iprot.ReadI16();
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 5:
              if (tfield.Type == Thrift.Protocol.TType.Struct)
              {
                this.Front_result = new ShortGold();
                this.Front_result.Read(iprot);
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 6:
              if (tfield.Type == Thrift.Protocol.TType.Struct)
              {
                this.Middle_result = new ShortGold();
                this.Middle_result.Read(iprot);
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 7:
              if (tfield.Type == Thrift.Protocol.TType.Struct)
              {
                this.Back_result = new ShortGold();
                this.Back_result.Read(iprot);
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 8:
              if (tfield.Type == Thrift.Protocol.TType.Byte)
              {
                // ReadByte's result is assigned straight to a byte property, so the value ranges
                // from 0 to 255.
                this.All_kill_player_index = iprot.ReadByte();
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            case 9:
              if (tfield.Type == Thrift.Protocol.TType.Byte)
              {
                this.Bankruptcy_hand = iprot.ReadByte();
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            // Unknown field IDs are skipped by type, so fields added by a sender do not break this
            // reader.
            default:
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
          }
          // ReadFieldEnd runs after every handled or skipped field, which keeps the protocol
          // aligned for the next field header.
          iprot.ReadFieldEnd();
        }
        else
          break;
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes only flagged fields, in ID order 1 to 9. One TField instance is reused, with its
    /// name, type and ID overwritten before each header.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot)
    {
      Thrift.Protocol.TStruct tstruct = new Thrift.Protocol.TStruct("NtfHandResult");
      oprot.WriteStructBegin(tstruct);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Example: with only Level = 3 assigned, every block except the ID 4 one is skipped, so the
      // output is one I16 field followed by the stop marker.
      if (this.Other_results != null && this.__isset.other_results)
      {
        field.Name = "other_results";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // The list header declares Struct elements and the current Count, so the list must not
        // change while the loop below writes it.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, this.Other_results.Count));
        foreach (PlayerGameResultInfo playerGameResultInfo in this.Other_results)
          playerGameResultInfo.Write(oprot);
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // Flagged value fields are written even when they are zero, so the reader can tell a
      // deliberate 0 from an absent field.
      if (this.__isset.cur_key_state_end_time)
      {
        field.Name = "cur_key_state_end_time";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.Cur_key_state_end_time);
        oprot.WriteFieldEnd();
      }
      if (this.Remain_gold != null && this.__isset.remain_gold)
      {
        field.Name = "remain_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        this.Remain_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.level)
      {
        field.Name = "level";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(this.Level);
        oprot.WriteFieldEnd();
      }
      if (this.Front_result != null && this.__isset.front_result)
      {
        field.Name = "front_result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        this.Front_result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (this.Middle_result != null && this.__isset.middle_result)
      {
        field.Name = "middle_result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        this.Middle_result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (this.Back_result != null && this.__isset.back_result)
      {
        field.Name = "back_result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        this.Back_result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.all_kill_player_index)
      {
        field.Name = "all_kill_player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(this.All_kill_player_index);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.bankruptcy_hand)
      {
        field.Name = "bankruptcy_hand";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(this.Bankruptcy_hand);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the struct, and Read's loop relies on it to exit.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field regardless of __isset, so an unset int, short or byte shows as 0 and an
    /// unset ShortGold as &lt;null&gt;.
    /// </summary>
    public override string ToString()
    {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("NtfHandResult(");
      stringBuilder.Append("Other_results: ");
      // Append(object) uses List's own ToString, which gives the type name rather than the
      // elements. When the list is null, nothing is appended.
      stringBuilder.Append((object) this.Other_results);
      stringBuilder.Append(",Cur_key_state_end_time: ");
      stringBuilder.Append(this.Cur_key_state_end_time);
      stringBuilder.Append(",Remain_gold: ");
      string remainGoldText;
      if (this.Remain_gold != null)
        remainGoldText = this.Remain_gold.ToString();
      else
        remainGoldText = "<null>";
      stringBuilder.Append(remainGoldText);
      stringBuilder.Append(",Level: ");
      stringBuilder.Append(this.Level);
      stringBuilder.Append(",Front_result: ");
      string frontResultText;
      if (this.Front_result != null)
        frontResultText = this.Front_result.ToString();
      else
        frontResultText = "<null>";
      stringBuilder.Append(frontResultText);
      stringBuilder.Append(",Middle_result: ");
      string middleResultText;
      if (this.Middle_result != null)
        middleResultText = this.Middle_result.ToString();
      else
        middleResultText = "<null>";
      stringBuilder.Append(middleResultText);
      stringBuilder.Append(",Back_result: ");
      string backResultText;
      if (this.Back_result != null)
        backResultText = this.Back_result.ToString();
      else
        backResultText = "<null>";
      stringBuilder.Append(backResultText);
      stringBuilder.Append(",All_kill_player_index: ");
      stringBuilder.Append(this.All_kill_player_index);
      stringBuilder.Append(",Bankruptcy_hand: ");
      stringBuilder.Append(this.Bankruptcy_hand);
      stringBuilder.Append(")");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Holds one flag per wire field. Write relies on these flags rather than comparing values to
    /// defaults.
    /// </summary>
    [System.Serializable]
    public struct Isset
    {
      public bool other_results;
      public bool cur_key_state_end_time;
      public bool remain_gold;
      public bool level;
      public bool front_result;
      public bool middle_result;
      public bool back_result;
      public bool all_kill_player_index;
      public bool bankruptcy_hand;
    }
  }
}
