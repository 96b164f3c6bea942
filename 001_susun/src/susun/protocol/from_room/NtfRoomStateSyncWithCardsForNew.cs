/*
 * Carries the same field layout as NtfRoomStateSyncWithCards: player list at ID 1, card bytes at
 * 2, scalars and ShortGold at 3 to 11, missions at 12 to 14. The player element type here is
 * PlayerForNew. Property setters record presence in __isset. Write sends only present fields in
 * ascending ID order, leaving out null lists and a null ShortGold. Read consumes field headers
 * until Stop, stores matches through the setters and skips anything else. With identical IDs and
 * types, the two classes differ only in how field 1's elements are decoded.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfRoomStateSyncWithCardsForNew : Thrift.Protocol.TBase
  {

    /// <summary>
    /// Elements are decoded by PlayerForNew.Read; the list is null until set or read.
    /// </summary>
    private System.Collections.Generic.List<PlayerForNew> _players;
    /// <summary>
    /// One byte per card in wire order; this class gives the values no interpretation.
    /// </summary>
    private System.Collections.Generic.List<byte> _cards;
    private int _cur_key_state_end_time;
    private ShortGold _short_gold;
    /// <summary>
    /// Level has to fit the 16-bit signed I16 used on the wire.
    /// </summary>
    private short _level;
    private byte _player_index;
    private byte _player_state;
    private byte _game_state;
    private byte _is_hot_time;
    private byte _hot_time_reward_count;
    private byte _hot_time_play_count;
    /// <summary>
    /// Mission bytes at IDs 12 to 14, each limited to 0..255.
    /// </summary>
    private byte _mission_hand;
    private byte _mission_jokbo;
    private byte _mission_multifly;

    /// <summary>
    /// Public per-field presence flags that Write consults; a caller may set or clear them directly
    /// to control which values are sent.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool players;
      public bool cards;
      public bool cur_key_state_end_time;
      public bool short_gold;
      public bool level;
      public bool player_index;
      public bool player_state;
      public bool game_state;
      public bool is_hot_time;
      public bool hot_time_reward_count;
      public bool hot_time_play_count;
      public bool mission_hand;
      public bool mission_jokbo;
      public bool mission_multifly;
    }

    /// <summary>
    /// No flags are raised here, so Write on a new instance writes only the struct header and the
    /// stop marker.
    /// </summary>
    public NtfRoomStateSyncWithCardsForNew() {
    }

    public System.Collections.Generic.List<PlayerForNew> Players {
      get {
        return _players;
      }
      // Raises the flag even when value is null; the null test in Write then keeps field 1 off the
      // wire.
      set {
        __isset.players = true;
        this._players = value;
      }
    }

    public System.Collections.Generic.List<byte> Cards {
      get {
        return _cards;
      }
      // The same holds for cards: a flagged null is omitted, while an empty list is written with
      // count 0.
      set {
        __isset.cards = true;
        this._cards = value;
      }
    }

    public int Cur_key_state_end_time {
      get {
        return _cur_key_state_end_time;
      }
      set {
        // Every scalar setter marks presence, so explicitly storing 0 is distinguishable from
        // never setting the field.
        __isset.cur_key_state_end_time = true;
        this._cur_key_state_end_time = value;
      }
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

    public short Level {
      get {
        return _level;
      }
      set {
        __isset.level = true;
        this._level = value;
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

    public byte Player_state {
      get {
        return _player_state;
      }
      set {
        __isset.player_state = true;
        this._player_state = value;
      }
    }

    public byte Game_state {
      get {
        return _game_state;
      }
      set {
        __isset.game_state = true;
        this._game_state = value;
      }
    }

    public byte Is_hot_time {
      get {
        return _is_hot_time;
      }
      set {
        __isset.is_hot_time = true;
        this._is_hot_time = value;
      }
    }

    public byte Hot_time_reward_count {
      get {
        return _hot_time_reward_count;
      }
      set {
        __isset.hot_time_reward_count = true;
        this._hot_time_reward_count = value;
      }
    }

    public byte Hot_time_play_count {
      get {
        return _hot_time_play_count;
      }
      set {
        __isset.hot_time_play_count = true;
        this._hot_time_play_count = value;
      }
    }

    public byte Mission_hand {
      get {
        return _mission_hand;
      }
      set {
        __isset.mission_hand = true;
        this._mission_hand = value;
      }
    }

    public byte Mission_jokbo {
      get {
        return _mission_jokbo;
      }
      set {
        __isset.mission_jokbo = true;
        this._mission_jokbo = value;
      }
    }

    public byte Mission_multifly {
      get {
        return _mission_multifly;
      }
      set {
        __isset.mission_multifly = true;
        this._mission_multifly = value;
      }
    }

    /// <summary>
    /// Populates this instance from iprot. Field order on the wire does not matter, since each
    /// header's ID selects the target. A mismatched type or an unknown ID is skipped, and fields
    /// missing from the input keep their current values and flags.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct struc = iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // Reaching Stop is the only way out of the loop.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Type guard: a field 1 that is not a list is skipped and leaves Players unchanged.
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Assigning through the property raises the flag before any element is read; a
                // repeat of ID 1 discards the earlier list.
                Players = new System.Collections.Generic.List<PlayerForNew>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                // The loop bound comes from the list header; for example, a header count of 4
                // reads four PlayerForNew structs back to back.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  PlayerForNew _elem2;
                  _elem2 = new PlayerForNew();
                  _elem2.Read(iprot);
                  Players.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list is created for each occurrence of ID 2 and filled byte by byte up to
                // the header count; count 0 leaves an empty, flagged list.
                Cards = new System.Collections.Generic.List<byte>();
                Thrift.Protocol.TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  byte _elem5 = 0;
                  _elem5 = iprot.ReadByte();
                  Cards.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Stored through the setter, which marks the field present.
              Cur_key_state_end_time = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // The nested ShortGold reads its own struct from the same stream, replacing any
              // previous object.
              Short_gold = new ShortGold();
              Short_gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I16) {
              Level = iprot.ReadI16();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // Byte-typed fields 6 through 14 share one pattern: read on a type match, otherwise
            // skip.
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Player_index = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Player_state = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Game_state = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Is_hot_time = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Hot_time_reward_count = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Hot_time_play_count = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Mission_hand = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Mission_jokbo = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Mission_multifly = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // IDs outside 1 to 14 are consumed without effect, keeping the stream aligned for the
            // next field.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes this instance out as the struct header, then each present field by ascending ID, then
    /// stop. It reads the flags but never changes them.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfRoomStateSyncWithCardsForNew");
      oprot.WriteStructBegin(struc);
      // Shared across all fields, so each block must assign Name, Type and ID before
      // WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Requires both a non-null list and a raised flag; either one alone is not enough.
      if (Players != null && __isset.players) {
        field.Name = "players";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // Element type Struct and Players.Count form the header, and exactly Count elements
          // follow, each written by PlayerForNew.Write.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Players.Count));
          foreach (PlayerForNew _iter6 in Players)
          {
            _iter6.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Cards != null && __isset.cards) {
        field.Name = "cards";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The Byte element type declared here must match what Read expects; the loop then writes
          // Cards.Count single bytes.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Byte, Cards.Count));
          foreach (byte _iter7 in Cards)
          {
            oprot.WriteByte(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Only the flag gates value-typed fields, and their value is sent even if it is 0.
      if (__isset.cur_key_state_end_time) {
        field.Name = "cur_key_state_end_time";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cur_key_state_end_time);
        oprot.WriteFieldEnd();
      }
      // A flagged but null ShortGold is left out.
      if (Short_gold != null && __isset.short_gold) {
        field.Name = "short_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Short_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.player_index) {
        field.Name = "player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      if (__isset.player_state) {
        field.Name = "player_state";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_state);
        oprot.WriteFieldEnd();
      }
      if (__isset.game_state) {
        field.Name = "game_state";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Game_state);
        oprot.WriteFieldEnd();
      }
      if (__isset.is_hot_time) {
        field.Name = "is_hot_time";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Is_hot_time);
        oprot.WriteFieldEnd();
      }
      if (__isset.hot_time_reward_count) {
        field.Name = "hot_time_reward_count";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Hot_time_reward_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.hot_time_play_count) {
        field.Name = "hot_time_play_count";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Hot_time_play_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_hand) {
        field.Name = "mission_hand";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_hand);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_jokbo) {
        field.Name = "mission_jokbo";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_jokbo);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_multifly) {
        field.Name = "mission_multifly";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_multifly);
        oprot.WriteFieldEnd();
      }
      // Ends the field sequence so a reader's loop stops here.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Dumps all values regardless of flags; only Short_gold gets a "&lt;null&gt;" placeholder.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfRoomStateSyncWithCardsForNew(");
      __sb.Append("Players: ");
      // Players and Cards go through List's ToString, which yields type names rather than
      // contents, and nothing when null.
      __sb.Append(Players);
      __sb.Append(",Cards: ");
      __sb.Append(Cards);
      __sb.Append(",Cur_key_state_end_time: ");
      __sb.Append(Cur_key_state_end_time);
      __sb.Append(",Short_gold: ");
      __sb.Append(Short_gold== null ? "<null>" : Short_gold.ToString());
      __sb.Append(",Level: ");
      __sb.Append(Level);
      __sb.Append(",Player_index: ");
      __sb.Append(Player_index);
      __sb.Append(",Player_state: ");
      __sb.Append(Player_state);
      __sb.Append(",Game_state: ");
      __sb.Append(Game_state);
      __sb.Append(",Is_hot_time: ");
      __sb.Append(Is_hot_time);
      __sb.Append(",Hot_time_reward_count: ");
      __sb.Append(Hot_time_reward_count);
      __sb.Append(",Hot_time_play_count: ");
      __sb.Append(Hot_time_play_count);
      __sb.Append(",Mission_hand: ");
      __sb.Append(Mission_hand);
      __sb.Append(",Mission_jokbo: ");
      __sb.Append(Mission_jokbo);
      __sb.Append(",Mission_multifly: ");
      __sb.Append(Mission_multifly);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
