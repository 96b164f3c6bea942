/*
 * Carries a list of card bytes and three single-byte mission values (hand, jokbo, multifly) as
 * Thrift fields 1 to 4. Setters raise the matching Isset flags, Read fills the properties through
 * them, and Write emits only flagged fields in ID order, framing the card list with a header that
 * gives element type Byte and the count.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfCards : Thrift.Protocol.TBase
  {

    private System.Collections.Generic.List<byte> _cards;
    private byte _mission_hand;
    private byte _mission_jokbo;
    private byte _mission_multifly;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool cards;
      public bool mission_hand;
      public bool mission_jokbo;
      public bool mission_multifly;
    }

    public NtfCards() {
    }

    public System.Collections.Generic.List<byte> Cards {
      get {
        return _cards;
      }
      // Only the list reference is stored, so changes made to the list after assignment appear in
      // the next Write with no flag change needed.
      set {
        __isset.cards = true;
        this._cards = value;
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
                // Each field 1 received builds a new list, so cards from an earlier Read are
                // replaced rather than appended to.
                Cards = new System.Collections.Generic.List<byte>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                // The count comes from the list header: a header of count 3 followed by bytes 4,
                // 17, 30 gives Cards = [4, 17, 30], and count 0 gives an empty list that is
                // non-null and flagged.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  byte _elem2 = 0;
                  _elem2 = iprot.ReadByte();
                  Cards.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Mission fields of a non-Byte type are skipped, leaving that property and its flag
            // untouched.
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Mission_hand = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Mission_jokbo = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Mission_multifly = iprot.ReadByte();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfCards");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // The null check guards Cards.Count and the loop below; a flagged null list is left out, and
      // a reader then keeps Cards null with its flag false.
      if (Cards != null && __isset.cards) {
        field.Name = "cards";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from Cards.Count before the loop, so the list must not
          // change during Write or the count and the bytes written would disagree.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Byte, Cards.Count));
          foreach (byte _iter3 in Cards)
          {
            oprot.WriteByte(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_hand) {
        field.Name = "mission_hand";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_hand);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_jokbo) {
        field.Name = "mission_jokbo";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_jokbo);
        oprot.WriteFieldEnd();
      }
      if (__isset.mission_multifly) {
        field.Name = "mission_multifly";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Mission_multifly);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfCards(");
      __sb.Append("Cards: ");
      __sb.Append(Cards);
      // Mission values print as plain numbers, and an unset one shows as 0.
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
