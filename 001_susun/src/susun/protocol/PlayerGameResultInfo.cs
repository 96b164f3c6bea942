/*
 * Defines the Thrift struct for one player's result in a hand, under wire ids 1 to 9. It holds the
 * cards, the player index, three ShortGold results for front, middle and back, a bankruptcy byte,
 * the remaining and added gold, and a level. Read fills the properties from a TProtocol stream
 * until the Stop marker. Write sends back only fields whose __isset flag is true and, for lists
 * and structs, whose value is not null. The setters raise the flags, so the flags track
 * assignment, not whether a value differs from its default.
 */
namespace susun.protocol {

  [System.Serializable]
  public class PlayerGameResultInfo : Thrift.Protocol.TBase
  {

    /// <summary>
    /// Hand_cards stays null until it is assigned or read. While it is null, Write leaves field 1
    /// out.
    /// </summary>
    private System.Collections.Generic.List<byte> _hand_cards;
    private byte _player_index;
    private ShortGold _front_result;
    private ShortGold _middle_result;
    private ShortGold _back_result;
    private byte _bankruptcy_hand;
    private ShortGold _remain_gold;
    private ShortGold _add_gold;
    private short _level;

    /// <summary>
    /// Each flag records that its property has been assigned. Clearing a flag by hand keeps the
    /// value but drops it from the next Write.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool hand_cards;
      public bool player_index;
      public bool front_result;
      public bool middle_result;
      public bool back_result;
      public bool bankruptcy_hand;
      public bool remain_gold;
      public bool add_gold;
      public bool level;
    }

    public PlayerGameResultInfo() {
    }

    /// <summary>
    /// The setter stores the list itself, not a copy. Later changes made through the caller's
    /// reference show up here and in the next Write without touching the flag again.
    /// </summary>
    public System.Collections.Generic.List<byte> Hand_cards {
      get {
        return _hand_cards;
      }
      set {
        __isset.hand_cards = true;
        this._hand_cards = value;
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

    public ShortGold Front_result {
      get {
        return _front_result;
      }
      set {
        __isset.front_result = true;
        this._front_result = value;
      }
    }

    public ShortGold Middle_result {
      get {
        return _middle_result;
      }
      set {
        __isset.middle_result = true;
        this._middle_result = value;
      }
    }

    public ShortGold Back_result {
      get {
        return _back_result;
      }
      set {
        __isset.back_result = true;
        this._back_result = value;
      }
    }

    /// <summary>
    /// This is a plain byte, so its flag is the only way to tell an explicit 0 from a field that
    /// never arrived. The same holds for Player_index and Level.
    /// </summary>
    public byte Bankruptcy_hand {
      get {
        return _bankruptcy_hand;
      }
      set {
        __isset.bankruptcy_hand = true;
        this._bankruptcy_hand = value;
      }
    }

    public ShortGold Remain_gold {
      get {
        return _remain_gold;
      }
      set {
        __isset.remain_gold = true;
        this._remain_gold = value;
      }
    }

    public ShortGold Add_gold {
      get {
        return _add_gold;
      }
      set {
        __isset.add_gold = true;
        this._add_gold = value;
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

    /// <summary>
    /// Loops over incoming fields until Stop. Each case accepts its field only with the expected
    /// wire type and skips it otherwise, and any unlisted id is skipped whole.
    /// </summary>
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
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any earlier one, so a repeated field 1 keeps only the last
                // list. A list header with count 0 leaves the property as an empty list, not null,
                // with its flag set.
                Hand_cards = new System.Collections.Generic.List<byte>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                // The loop runs for the count given in the list header, reading one byte per
                // element.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  byte _elem2 = 0;
                  _elem2 = iprot.ReadByte();
                  Hand_cards.Add(_elem2);
                }
                // ReadListEnd closes the list before ReadFieldEnd closes the field, and the two
                // calls have to stay in this order.
                iprot.ReadListEnd();
              }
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
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // Each result struct gets a fresh ShortGold, which reads its own fields, including
              // its own Stop marker.
              Front_result = new ShortGold();
              Front_result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Middle_result = new ShortGold();
              Middle_result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Back_result = new ShortGold();
              Back_result.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Bankruptcy_hand = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Remain_gold = new ShortGold();
              Remain_gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Add_gold = new ShortGold();
              Add_gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.I16) {
              Level = iprot.ReadI16();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Skip consumes the whole unknown value, so the stream stays aligned on the next field
            // header.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the flagged fields in id order and finishes with Stop, which a reader needs to end
    /// its field loop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerGameResultInfo");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // The cards go out as a list header with element type Byte and the current count, then one
      // byte each. A list that is set but empty is still written, with count 0.
      if (Hand_cards != null && __isset.hand_cards) {
        field.Name = "hand_cards";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Byte, Hand_cards.Count));
          // The list is enumerated while it is written, so changing it from elsewhere during Write
          // makes the enumerator throw.
          foreach (byte _iter3 in Hand_cards)
          {
            oprot.WriteByte(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Value fields check only their flag, because they can never be null.
      if (__isset.player_index) {
        field.Name = "player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      // Struct fields need both the flag and a non-null object. A flagged null result is silently
      // left out.
      if (Front_result != null && __isset.front_result) {
        field.Name = "front_result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Front_result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Middle_result != null && __isset.middle_result) {
        field.Name = "middle_result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Middle_result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Back_result != null && __isset.back_result) {
        field.Name = "back_result";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        Back_result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.bankruptcy_hand) {
        field.Name = "bankruptcy_hand";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Bankruptcy_hand);
        oprot.WriteFieldEnd();
      }
      if (Remain_gold != null && __isset.remain_gold) {
        field.Name = "remain_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        Remain_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Add_gold != null && __isset.add_gold) {
        field.Name = "add_gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        Add_gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Level);
        oprot.WriteFieldEnd();
      }
      // Without this Stop marker, a reader would go on reading the next bytes as further fields of
      // this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whether or not it is set. Hand_cards is appended as the list object
    /// itself, so the text shows List's own ToString, not the card bytes. Null results print as
    /// &lt;null&gt;.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerGameResultInfo(");
      __sb.Append("Hand_cards: ");
      __sb.Append(Hand_cards);
      __sb.Append(",Player_index: ");
      __sb.Append(Player_index);
      __sb.Append(",Front_result: ");
      __sb.Append(Front_result== null ? "<null>" : Front_result.ToString());
      __sb.Append(",Middle_result: ");
      __sb.Append(Middle_result== null ? "<null>" : Middle_result.ToString());
      __sb.Append(",Back_result: ");
      __sb.Append(Back_result== null ? "<null>" : Back_result.ToString());
      __sb.Append(",Bankruptcy_hand: ");
      __sb.Append(Bankruptcy_hand);
      __sb.Append(",Remain_gold: ");
      __sb.Append(Remain_gold== null ? "<null>" : Remain_gold.ToString());
      __sb.Append(",Add_gold: ");
      __sb.Append(Add_gold== null ? "<null>" : Add_gold.ToString());
      __sb.Append(",Level: ");
      __sb.Append(Level);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
