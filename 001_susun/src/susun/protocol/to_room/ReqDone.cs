/*
 * Carries a list of card bytes to the room side as a Thrift struct with one optional list field,
 * ID 1. Read and Write both work through a TProtocol that the caller supplies and positions. The
 * Isset flag decides whether Write emits the field, and only the property setter raises it, so the
 * flag and the value stay together.
 */
namespace susun.protocol.to_room {

  [System.Serializable]
  public class ReqDone : Thrift.Protocol.TBase
  {

    /// <summary>
    /// Stays null until the property is assigned or Read meets field 1 with the list wire type.
    /// </summary>
    private System.Collections.Generic.List<byte> _sorted_cards;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool sorted_cards;
    }

    public ReqDone() {
    }

    /// <summary>
    /// Any assignment marks the field as set, even null or an empty list; Write still leaves the
    /// field out while it is null.
    /// </summary>
    public System.Collections.Generic.List<byte> Sorted_cards {
      get {
        return _sorted_cards;
      }
      set {
        __isset.sorted_cards = true;
        this._sorted_cards = value;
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
                // Replaces whatever list was held before, so reading a second message does not
                // append to the first message's cards.
                Sorted_cards = new System.Collections.Generic.List<byte>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                // One ReadByte per element. A count of 0 gives an empty list that is still flagged
                // as set, so it is written back as an empty list.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  byte _elem2 = 0;
                  _elem2 = iprot.ReadByte();
                  Sorted_cards.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              // A field 1 with another wire type is stepped over rather than failing, and the list
              // keeps its previous value.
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqDone");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (Sorted_cards != null && __isset.sorted_cards) {
        field.Name = "sorted_cards";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // Example: the cards {3, 17, 42} go out as a byte-typed list header with count 3,
          // followed by three single bytes.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Byte, Sorted_cards.Count));
          foreach (byte _iter3 in Sorted_cards)
          {
            oprot.WriteByte(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the struct even when no field was written before it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqDone(");
      __sb.Append("Sorted_cards: ");
      __sb.Append(Sorted_cards);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
