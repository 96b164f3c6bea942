/*
 * Carries two single-byte values, player_index and emoticon_type, and moves them to and from a
 * Thrift protocol stream. Setting either property also raises its flag in __isset. Write sends
 * only flagged values, in field-ID order. Read assigns through the setters, so each value it finds
 * comes back flagged, and presence survives a read-then-write round trip.
 */
namespace susun.protocol.from_room {

  [System.Serializable]
  public class NtfChatEmoticon : Thrift.Protocol.TBase
  {

    private byte _player_index;
    private byte _emoticon_type;

    /// <summary>
    /// These are public presence flags. A property setter turns one on and nothing here turns it
    /// off, so a value once assigned, even 0, is written every time until the flag is cleared by
    /// hand.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool player_index;
      public bool emoticon_type;
    }

    public NtfChatEmoticon() {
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

    public byte Emoticon_type {
      get {
        return _emoticon_type;
      }
      set {
        __isset.emoticon_type = true;
        this._emoticon_type = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct struc = iprot.ReadStructBegin();
      // Reads field by field until the Stop marker. A field with an unknown ID, or a known ID with
      // an unexpected type, is skipped so the stream stays aligned, and the matching property
      // keeps its earlier value and flag.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Player_index = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Emoticon_type = iprot.ReadByte();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfChatEmoticon");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // An unset field is left out entirely rather than sent as 0, so a receiving Read keeps that
      // property at its default with the flag off.
      if (__isset.player_index) {
        field.Name = "player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      if (__isset.emoticon_type) {
        field.Name = "emoticon_type";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Emoticon_type);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints both properties whether or not they are set, so an unset value shows as 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfChatEmoticon(");
      __sb.Append("Player_index: ");
      __sb.Append(Player_index);
      __sb.Append(",Emoticon_type: ");
      __sb.Append(Emoticon_type);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
