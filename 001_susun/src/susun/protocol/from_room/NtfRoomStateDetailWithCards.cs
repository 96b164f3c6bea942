/*
 * Holds one room-state message (a player list, card bytes, timers, room settings and mission
 * values) and converts it to and from the Thrift wire format. Every property setter stores its
 * value in a private backing field and also raises the matching flag in __isset. Read walks the
 * incoming fields by numeric ID and fills the properties, so fields that arrive are flagged. Write
 * sends only flagged fields, in ID order 1 to 18, and then a stop marker. ToString prints every
 * value whether or not it is flagged, for logging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace susun.protocol.from_room
{
  /// <summary>
  /// Implements TBase through Read and Write. [Serializable] lets .NET binary serialization copy
  /// the backing fields and the __isset flags together.
  /// </summary>
  [Serializable]
  public class NtfRoomStateDetailWithCards : TBase
  {
    /// <summary>
    /// Both lists, like _short_gold, stay null until a setter or Read assigns them. The numeric
    /// fields start at zero.
    /// </summary>
    private List<PlayerInfo> _players;
    private List<byte> _cards;
    private int _cur_key_state_end_time;
    private int _cur_server_time;
    private int _room_number;
    private ShortGold _short_gold;
    private short _level;
    private byte _player_index;
    private byte _player_state;
    private byte _game_state;
    private byte _max_user;
    private byte _is_hot_time;
    private byte _hot_time_reward_count;
    private byte _hot_time_play_count;
    private byte _mission_hand;
    private byte _mission_jokbo;
    private byte _mission_multifly;
    private byte _is_mission;

    /// <summary>
    /// Tracks which fields were assigned through their property setters. It is a struct, so every
    /// flag starts false. Write consults only these flags, plus a null check for reference fields.
    /// A value written straight into a backing field is therefore never sent, and a field set to 0
    /// is sent while an unset one is omitted.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool players;
      public bool cards;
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
      public bool mission_hand;
      public bool mission_jokbo;
      public bool mission_multifly;
      public bool is_mission;
    }

    /// <summary>
    /// Leaves every flag false, so a freshly built instance writes an empty struct: just the stop
    /// marker.
    /// </summary>
    public NtfRoomStateDetailWithCards() {
    }

    public List<PlayerInfo> Players {
      get {
        return _players;
      }
      // The flag is raised even when the value is null. Write still skips a null list, so setting
      // Players to null sends nothing rather than an empty list.
      set {
        __isset.players = true;
        this._players = value;
      }
    }

    public List<byte> Cards {
      get {
        return _cards;
      }
      set {
        __isset.cards = true;
        this._cards = value;
      }
    }

    public int Cur_key_state_end_time {
      get {
        return _cur_key_state_end_time;
      }
      // This setter and all the ones below follow the same pattern. Any assignment, including 0,
      // marks the field as present for Write.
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

    public byte Is_mission {
      get {
        return _is_mission;
      }
      set {
        __isset.is_mission = true;
        this._is_mission = value;
      }
    }

    /// <summary>
    /// Reads field headers until a Stop header. A known ID is accepted only when its wire type
    /// matches the expected type. A wrong type or an unknown ID is passed to TProtocolUtil.Skip, so
    /// extra or changed fields from the other side do not break parsing. Nothing is reset first.
    /// When Read runs on a reused instance, fields missing from the stream keep their old values
    /// and flags.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TStruct struc = iprot.ReadStructBegin();
      while (true)
      {
        TField field = iprot.ReadFieldBegin();
        // Stop ends the struct. This is the marker Write emits through WriteFieldStop.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Only a list header is accepted here. The element type stated in the list header is
            // not checked against PlayerInfo.
            if (field.Type == TType.List) {
              {
                // Assigning through the property replaces any earlier list and raises the flag
                // before the elements are added. A zero-count list yields an empty, non-null,
                // flagged list.
                Players = new List<PlayerInfo>();
                TList _list83 = iprot.ReadListBegin();
                for( int _i84 = 0; _i84 < _list83.Count; ++_i84)
                {
                  PlayerInfo _elem85;
                  _elem85 = new PlayerInfo();
                  // Each element consumes its own nested struct from the same protocol, up to that
                  // struct's end, before the next element begins.
                  _elem85.Read(iprot);
                  Players.Add(_elem85);
                }
                // ReadListEnd must pair with ReadListBegin so the protocol's position stays
                // consistent for the next field header.
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // Card values are taken as raw bytes in wire order. The loop runs for the count
                // stated in the list header.
                Cards = new List<byte>();
                TList _list86 = iprot.ReadListBegin();
                for( int _i87 = 0; _i87 < _list86.Count; ++_i87)
                {
                  byte _elem88 = 0;
                  _elem88 = iprot.ReadByte();
                  Cards.Add(_elem88);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Cur_key_state_end_time = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Cur_server_time = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              Room_number = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // A fresh ShortGold is created on every read, and it parses its own nested struct.
            if (field.Type == TType.Struct) {
              Short_gold = new ShortGold();
              Short_gold.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I16) {
              Level = iprot.ReadI16();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Byte) {
              Player_index = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Byte) {
              Player_state = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Byte) {
              Game_state = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Byte) {
              Max_user = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Byte) {
              Is_hot_time = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Byte) {
              Hot_time_reward_count = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Byte) {
              Hot_time_play_count = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.Byte) {
              Mission_hand = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Byte) {
              Mission_jokbo = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.Byte) {
              Mission_multifly = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.Byte) {
              Is_mission = iprot.ReadByte();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped using their wire type, so whole nested structs or lists are
          // stepped over intact.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes each field header so the next ReadFieldBegin starts at the right position.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ascending ID order. One TField object is reused, and its name, type and ID
    /// are overwritten before each WriteFieldBegin. The ID and type must match the cases in Read.
    /// For example, Room_number goes out as ID 5 with type I32 and is read back by case 5.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("NtfRoomStateDetailWithCards");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Players and Cards must be both non-null and flagged to be written. Short_gold follows the
      // same rule below.
      if (Players != null) {
        if (__isset.players) {
          field.Name = "players";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The list header declares Struct elements with Players.Count. Exactly that many
            // elements must follow, and each element must be non-null because its own Write is
            // called. Changing the list during the foreach throws InvalidOperationException.
            oprot.WriteListBegin(new TList(TType.Struct, Players.Count));
            foreach (PlayerInfo _iter89 in Players)
            {
              _iter89.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
      }
      if (Cards != null && __isset.cards) {
        field.Name = "cards";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // Bytes are written one by one after a header that gives the Byte type and the count.
          // This is the layout case 2 of Read expects.
          oprot.WriteListBegin(new TList(TType.Byte, Cards.Count));
          foreach (byte _iter90 in Cards)
          {
            oprot.WriteByte(_iter90);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Value-type fields are gated only by their flag. If Room_number is 0 and was never set, it
      // is omitted. If it was set to 0, ID 5 is written with value 0.
      if (__isset.cur_key_state_end_time) {
        field.Name = "cur_key_state_end_time";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cur_key_state_end_time);
        oprot.WriteFieldEnd();
      }
      if (__isset.cur_server_time) {
        field.Name = "cur_server_time";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Cur_server_time);
        oprot.WriteFieldEnd();
      }
      if (__isset.room_number) {
        field.Name = "room_number";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Room_number);
        oprot.WriteFieldEnd();
      }
      // The nested struct writes its own field list and stop marker between WriteFieldBegin and
      // WriteFieldEnd.
      if (Short_gold != null && __isset.short_gold) {
        field.Name = "short_gold";
        field.Type = TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        Short_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I16;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        // Level is the only 16-bit field. It must go out as I16 because Read's case 7 skips any
        // other type.
        oprot.WriteI16(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.player_index) {
        field.Name = "player_index";
        field.Type = TType.Byte;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      if (__isset.player_state) {
        field.Name = "player_state";
        field.Type = TType.Byte;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_state);
        oprot.WriteFieldEnd();
      }
      if (__isset.game_state) {
        field.Name = "game_state";
        field.Type = TType.Byte;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Game_state);
        oprot.WriteFieldEnd();
      }
      if (__isset.max_user) {
        field.Name = "max_user";
        field.Type = TType.Byte;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Max_user);
        oprot.WriteFieldEnd();
      }
      if (__isset.is_hot_time) {
        field.Name = "is_hot_time";
        field.Type = TType.Byte;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Is_hot_time);
        oprot.WriteFieldEnd();
      }
      if (__isset.hot_time_reward_count) {
        field.Name = "hot_time_reward_count";
        field.Type = TType.Byte;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Hot_time_reward_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.hot_time_play_count) {
        field.Name = "hot_time_play_count";
        field.Type = TType.Byte;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Hot_time_play_count);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_hand) {
        field.Name = "mission_hand";
        field.Type = TType.Byte;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_hand);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_jokbo) {
        field.Name = "mission_jokbo";
        field.Type = TType.Byte;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_jokbo);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_multifly) {
        field.Name = "mission_multifly";
        field.Type = TType.Byte;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_multifly);
        oprot.WriteFieldEnd();
      }
      if (__isset.is_mission) {
        field.Name = "is_mission";
        field.Type = TType.Byte;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Is_mission);
        oprot.WriteFieldEnd();
      }
      // The stop marker is required. Without it a reader would treat the struct end as the start
      // of another field header.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints all eighteen values regardless of their flags, so zeros from unset fields look the
    /// same as zeros that were sent.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("NtfRoomStateDetailWithCards(");
      __sb.Append("Players: ");
      // StringBuilder.Append(object) appends nothing for null. For a non-null List it appends the
      // List's ToString, which is its type name, not the elements.
      __sb.Append(Players);
      __sb.Append(",Cards: ");
      __sb.Append(Cards);
      __sb.Append(",Cur_key_state_end_time: ");
      __sb.Append(Cur_key_state_end_time);
      __sb.Append(",Cur_server_time: ");
      __sb.Append(Cur_server_time);
      __sb.Append(",Room_number: ");
      __sb.Append(Room_number);
      __sb.Append(",Short_gold: ");
      // Short_gold is the only value with an explicit "<null>" marker. The nested struct formats
      // itself otherwise.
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
      __sb.Append(",Mission_hand: ");
      __sb.Append(Mission_hand);
      __sb.Append(",Mission_jokbo: ");
      __sb.Append(Mission_jokbo);
      __sb.Append(",Mission_multifly: ");
      __sb.Append(Mission_multifly);
      __sb.Append(",Is_mission: ");
      __sb.Append(Is_mission);
      // The closing parenthesis pairs with the one opened in the StringBuilder constructor, giving
      // the form Name(Field: value, ...).
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
