/*
 * Holds a message of seven optional fields under Thrift IDs 1 to 7: two per-player maps keyed by
 * byte (ShortGold values and short values), a byte list of cards, an int end time, a ShortGold and
 * two single bytes. Each property setter raises its matching __isset flag. Write sends only
 * flagged fields, and for reference types only non-null ones, so an untouched field is left off
 * the wire. Read loops until the stop marker, routes each field by ID through those same setters,
 * and skips any unknown ID or any field whose wire type differs from the expected one.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfSpecialHandResult : Thrift.Protocol.TBase
  {

    /// <summary>
    /// Sent under ID 1 as a Thrift map from Byte to Struct; each value serializes itself through
    /// its own Read and Write.
    /// </summary>
    private System.Collections.Generic.Dictionary<byte, ShortGold> _player_remain_golds;
    private System.Collections.Generic.Dictionary<byte, short> _player_levels;
    private System.Collections.Generic.List<byte> _cards;
    private int _cur_key_state_end_time;
    private ShortGold _winner_add_gold;
    private byte _jokbo_type;
    private byte _winner_index;

    /// <summary>
    /// Flags for which fields hold a value. Only the property setters raise them, including when
    /// called from Read, and nothing here clears them. Assigning 0 to a byte through its setter
    /// therefore still sends it, while never assigning it leaves it out.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool player_remain_golds;
      public bool player_levels;
      public bool cards;
      public bool cur_key_state_end_time;
      public bool winner_add_gold;
      public bool jokbo_type;
      public bool winner_index;
    }

    public NtfSpecialHandResult() {
    }

    public System.Collections.Generic.Dictionary<byte, ShortGold> Player_remain_golds {
      get {
        return _player_remain_golds;
      }
      set {
        // Assigning null still raises the flag. Write then drops the field anyway, because it
        // tests for null as well as for the flag.
        __isset.player_remain_golds = true;
        this._player_remain_golds = value;
      }
    }

    public System.Collections.Generic.Dictionary<byte, short> Player_levels {
      get {
        return _player_levels;
      }
      set {
        __isset.player_levels = true;
        this._player_levels = value;
      }
    }

    public System.Collections.Generic.List<byte> Cards {
      get {
        return _cards;
      }
      set {
        __isset.cards = true;
        this._cards = value;
      }
    }

    /// <summary>
    /// Value-type properties have no null case, so in Write the flag alone decides; once set, even
    /// a zero end time is written.
    /// </summary>
    public int Cur_key_state_end_time {
      get {
        return _cur_key_state_end_time;
      }
      set {
        __isset.cur_key_state_end_time = true;
        this._cur_key_state_end_time = value;
      }
    }

    public ShortGold Winner_add_gold {
      get {
        return _winner_add_gold;
      }
      set {
        __isset.winner_add_gold = true;
        this._winner_add_gold = value;
      }
    }

    public byte Jokbo_type {
      get {
        return _jokbo_type;
      }
      set {
        __isset.jokbo_type = true;
        this._jokbo_type = value;
      }
    }

    public byte Winner_index {
      get {
        return _winner_index;
      }
      set {
        __isset.winner_index = true;
        this._winner_index = value;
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
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A fresh dictionary replaces any earlier one, so if ID 1 appears twice only the
                // last map survives. Inside one map a repeated key overwrites through the indexer
                // rather than throwing as Add would.
                Player_remain_golds = new System.Collections.Generic.Dictionary<byte, ShortGold>();
                Thrift.Protocol.TMap _map0 = iprot.ReadMapBegin();
                // The count comes from the map header on the wire. A count of 0 leaves an empty
                // dictionary whose flag is nevertheless set.
                for( int _i1 = 0; _i1 < _map0.Count; ++_i1)
                {
                  byte _key2;
                  ShortGold _val3;
                  _key2 = iprot.ReadByte();
                  // Each value is a new ShortGold that reads its own fields from the same stream,
                  // so the stream position advances past the whole nested struct.
                  _val3 = new ShortGold();
                  _val3.Read(iprot);
                  Player_remain_golds[_key2] = _val3;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              // A matching ID with the wrong wire type is skipped whole, leaving the property and
              // its flag as they were.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                Player_levels = new System.Collections.Generic.Dictionary<byte, short>();
                Thrift.Protocol.TMap _map4 = iprot.ReadMapBegin();
                for( int _i5 = 0; _i5 < _map4.Count; ++_i5)
                {
                  byte _key6;
                  short _val7;
                  _key6 = iprot.ReadByte();
                  _val7 = iprot.ReadI16();
                  Player_levels[_key6] = _val7;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Bytes are appended in wire order, so card order is preserved and duplicate
                // values are kept.
                Cards = new System.Collections.Generic.List<byte>();
                Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  byte _elem10 = 0;
                  _elem10 = iprot.ReadByte();
                  Cards.Add(_elem10);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Cur_key_state_end_time = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new instance is created before reading, replacing any ShortGold assigned earlier
              // instead of filling it in.
              Winner_add_gold = new ShortGold();
              Winner_add_gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Jokbo_type = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Winner_index = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped by wire type, so extra fields from a peer with a wider schema
          // are tolerated.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfSpecialHandResult");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block sets Name, Type and ID before
      // WriteFieldBegin, so a block that left one out would carry the previous field's value.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (Player_remain_golds != null && __isset.player_remain_golds) {
        field.Name = "player_remain_golds";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header fixes key type, value type and entry count before any entry is written. The
          // loop must then write exactly Count pairs, which holds as long as the dictionary isn't
          // changed while Write runs.
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.Byte, Thrift.Protocol.TType.Struct, Player_remain_golds.Count));
          // Entries go out in the dictionary's enumeration order, not necessarily the order Read
          // inserted them.
          foreach (byte _iter11 in Player_remain_golds.Keys)
          {
            oprot.WriteByte(_iter11);
            Player_remain_golds[_iter11].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Player_levels != null && __isset.player_levels) {
        field.Name = "player_levels";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.Byte, Thrift.Protocol.TType.I16, Player_levels.Count));
          foreach (byte _iter12 in Player_levels.Keys)
          {
            oprot.WriteByte(_iter12);
            oprot.WriteI16(Player_levels[_iter12]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Cards != null && __isset.cards) {
        field.Name = "cards";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Byte, Cards.Count));
          foreach (byte _iter13 in Cards)
          {
            oprot.WriteByte(_iter13);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // An int needs no null test, so the flag alone decides whether ID 4 is written.
      if (__isset.cur_key_state_end_time) {
        field.Name = "cur_key_state_end_time";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cur_key_state_end_time);
        oprot.WriteFieldEnd();
      }
      if (Winner_add_gold != null && __isset.winner_add_gold) {
        field.Name = "winner_add_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        Winner_add_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.jokbo_type) {
        field.Name = "jokbo_type";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Jokbo_type);
        oprot.WriteFieldEnd();
      }
      if (__isset.winner_index) {
        field.Name = "winner_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Winner_index);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the field loop on the reading side. Without it the reader would treat
      // the bytes that follow as more fields of this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfSpecialHandResult(");
      __sb.Append("Player_remain_golds: ");
      __sb.Append(Player_remain_golds);
      __sb.Append(",Player_levels: ");
      __sb.Append(Player_levels);
      __sb.Append(",Cards: ");
      __sb.Append(Cards);
      __sb.Append(",Cur_key_state_end_time: ");
      __sb.Append(Cur_key_state_end_time);
      __sb.Append(",Winner_add_gold: ");
      // Only Winner_add_gold is guarded with "<null>". The collections go straight to
      // Append(object), which prints their type name rather than their contents, or nothing when
      // they are null.
      __sb.Append(Winner_add_gold== null ? "<null>" : Winner_add_gold.ToString());
      __sb.Append(",Jokbo_type: ");
      __sb.Append(Jokbo_type);
      __sb.Append(",Winner_index: ");
      __sb.Append(Winner_index);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
