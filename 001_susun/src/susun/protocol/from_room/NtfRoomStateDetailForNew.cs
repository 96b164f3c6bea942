/*
 * Describes a room's state in fourteen fields and converts them to and from a Thrift protocol
 * stream. The fields are a list of PlayerForNew entries, three 32-bit values, a nested ShortGold
 * struct, a 16-bit level and eight single-byte values. Read dispatches on field ID and hands each
 * players element, and short_gold, to its own Read. Write mirrors this in ID order 1 to 14,
 * calling each element's Write. Presence is tracked in __isset through the property setters. Only
 * flagged fields reach the stream, and the two reference fields must also be non-null.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfRoomStateDetailForNew : Thrift.Protocol.TBase
  {

    /// <summary>
    /// Null until assigned or read. The getter exposes this instance directly, so edits made by
    /// callers change what Write sends.
    /// </summary>
    private System.Collections.Generic.List<PlayerForNew> _players;
    /// <summary>
    /// Both time values are plain 32-bit integers carried as I32; this class fixes neither their
    /// unit nor their starting point.
    /// </summary>
    private int _cur_key_state_end_time;
    private int _cur_server_time;
    private int _room_number;
    /// <summary>
    /// A reference field like _players. It stays null when the stream carries no struct-typed field
    /// 5.
    /// </summary>
    private ShortGold _short_gold;
    private short _level;
    private byte _player_index;
    private byte _player_state;
    private byte _game_state;
    private byte _max_user;
    private byte _is_hot_time;
    private byte _hot_time_reward_count;
    private byte _hot_time_play_count;
    private byte _is_mission;

    /// <summary>
    /// One flag per field, set by each setter and by Read through those setters. Because the struct
    /// is public, a caller can clear a flag to keep a field out of Write without changing its
    /// value.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool players;
      public bool cur_key_state_end_time;
      public bool cur_server_time;
      public bool room_number;
      public bool short_gold;
      public bool level;
      public bool player_index;
      public bool player_state;
      public bool game_state;
      public bool max_user;
      public bool is_hot_time;
      public bool hot_time_reward_count;
      public bool hot_time_play_count;
      public bool is_mission;
    }

    public NtfRoomStateDetailForNew() {
    }

    public System.Collections.Generic.List<PlayerForNew> Players {
      get {
        return _players;
      }
      set {
        __isset.players = true;
        this._players = value;
      }
    }

    public int Cur_key_state_end_time {
      get {
        return _cur_key_state_end_time;
      }
      set {
        __isset.cur_key_state_end_time = true;
        this._cur_key_state_end_time = value;
      }
    }

    public int Cur_server_time {
      get {
        return _cur_server_time;
      }
      set {
        __isset.cur_server_time = true;
        this._cur_server_time = value;
      }
    }

    public int Room_number {
      get {
        return _room_number;
      }
      set {
        __isset.room_number = true;
        this._room_number = value;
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

    public byte Max_user {
      get {
        return _max_user;
      }
      set {
        __isset.max_user = true;
        this._max_user = value;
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

    public byte Is_mission {
      get {
        return _is_mission;
      }
      set {
        __isset.is_mission = true;
        this._is_mission = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct struc = iprot.ReadStructBegin();
      // Reads until Stop, accepting fields in any order and any subset. A field absent from the
      // stream keeps whatever value and flag this instance already had.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Only a List-typed field 1 builds Players. The new list replaces any earlier one, so
            // if field 1 is repeated only its last copy is kept.
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                Players = new System.Collections.Generic.List<PlayerForNew>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                // For a header count of 2 this creates and reads two PlayerForNew entries in turn.
                // Each entry consumes its own nested struct before the next one starts.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  PlayerForNew _elem2;
                  // Each element is a fresh instance, so entries share no state.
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
            // Fields 2 to 4 all require I32. Each goes straight through its setter, so a later
            // occurrence of the same ID overwrites an earlier one.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Cur_key_state_end_time = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Cur_server_time = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Room_number = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // A struct-typed field 5 always gets a new ShortGold. Its Read must consume the whole
            // nested struct, so that the outer loop resumes at the next field header.
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Short_gold = new ShortGold();
              Short_gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // Level arrives only as I16. A field 6 of another width is skipped, not converted.
            if (field.Type == Thrift.Protocol.TType.I16) {
              Level = iprot.ReadI16();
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
          case 8:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Player_state = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Game_state = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Max_user = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Is_hot_time = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Hot_time_reward_count = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Hot_time_play_count = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Is_mission = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs, including any above 14, are skipped, so a sender with extra fields does
          // not break this reader.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfRoomStateDetailForNew");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Players needs both a non-null list and its flag. Setting Players to null still raises the
      // flag, and this guard then leaves field 1 out.
      if (Players != null && __isset.players) {
        field.Name = "players";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header states Struct elements and the current count, then each element writes
          // itself. The count must match the number of Write calls, so the list must not change
          // during this loop.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Players.Count));
          foreach (PlayerForNew _iter3 in Players)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Value fields are gated by their flag alone. A flagged 0 is written; an unflagged value of
      // any size is not.
      if (__isset.cur_key_state_end_time) {
        field.Name = "cur_key_state_end_time";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cur_key_state_end_time);
        oprot.WriteFieldEnd();
      }
      if (__isset.cur_server_time) {
        field.Name = "cur_server_time";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cur_server_time);
        oprot.WriteFieldEnd();
      }
      if (__isset.room_number) {
        field.Name = "room_number";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Room_number);
        oprot.WriteFieldEnd();
      }
      // Same two-part test as Players. A null Short_gold with its flag on is left out rather than
      // written.
      if (Short_gold != null && __isset.short_gold) {
        field.Name = "short_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        Short_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Level);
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
      if (__isset.player_state) {
        field.Name = "player_state";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_state);
        oprot.WriteFieldEnd();
      }
      if (__isset.game_state) {
        field.Name = "game_state";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Game_state);
        oprot.WriteFieldEnd();
      }
      if (__isset.max_user) {
        field.Name = "max_user";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Max_user);
        oprot.WriteFieldEnd();
      }
      if (__isset.is_hot_time) {
        field.Name = "is_hot_time";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Is_hot_time);
        oprot.WriteFieldEnd();
      }
      if (__isset.hot_time_reward_count) {
        field.Name = "hot_time_reward_count";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Hot_time_reward_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.hot_time_play_count) {
        field.Name = "hot_time_play_count";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Hot_time_play_count);
        oprot.WriteFieldEnd();
      }
      // Field 14 is the last one written. WriteFieldStop below then closes the field list, which
      // is what ends the reading loop on the other side.
      if (__isset.is_mission) {
        field.Name = "is_mission";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Is_mission);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field regardless of its flag, so unset values show as 0. Short_gold is
    /// null-checked and shows as &lt;null&gt;, while Players is appended as an object, not element
    /// by element.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfRoomStateDetailForNew(");
      __sb.Append("Players: ");
      __sb.Append(Players);
      __sb.Append(",Cur_key_state_end_time: ");
      __sb.Append(Cur_key_state_end_time);
      __sb.Append(",Cur_server_time: ");
      __sb.Append(Cur_server_time);
      __sb.Append(",Room_number: ");
      __sb.Append(Room_number);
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
      __sb.Append(",Max_user: ");
      __sb.Append(Max_user);
      __sb.Append(",Is_hot_time: ");
      __sb.Append(Is_hot_time);
      __sb.Append(",Hot_time_reward_count: ");
      __sb.Append(Hot_time_reward_count);
      __sb.Append(",Hot_time_play_count: ");
      __sb.Append(Hot_time_play_count);
      __sb.Append(",Is_mission: ");
      __sb.Append(Is_mission);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
