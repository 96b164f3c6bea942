/*
 * Holds one optional byte, Reward_play_count, sent as Thrift field 1. Assigning the property
 * raises its flag. Write sends the field only when that flag is set, and Read fills it through the
 * property, so a decoded value is flagged just like one set by code.
 */
namespace susun.protocol.from_room
{
  [System.Serializable]
  public class NtfHotTimeStart : Thrift.Protocol.TBase
  {
    private byte _reward_play_count;
    public NtfHotTimeStart.Isset __isset;

    public NtfHotTimeStart()
    {
    }

    public byte Reward_play_count
    {
      get
      {
        return this._reward_play_count;
      }
      set
      {
        this.__isset.reward_play_count = true;
        this._reward_play_count = value;
      }
    }

    /// <summary>
    /// Loops until the Stop marker. A Byte-typed field 1 is assigned, and a mistyped field 1 or any
    /// other ID is skipped, so Reward_play_count keeps its earlier value and flag.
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
              if (tfield.Type == Thrift.Protocol.TType.Byte)
              {
                this.Reward_play_count = iprot.ReadByte();
                break;
              }
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
            default:
              Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        else
          break;
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot)
    {
      Thrift.Protocol.TStruct tstruct = new Thrift.Protocol.TStruct("NtfHotTimeStart");
      oprot.WriteStructBegin(tstruct);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Without the flag, nothing but the stop marker is written, even if Reward_play_count
      // happens to be non-zero.
      if (this.__isset.reward_play_count)
      {
        field.Name = "reward_play_count";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(this.Reward_play_count);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Ignores __isset, so an absent value prints as 0.
    /// </summary>
    public override string ToString()
    {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("NtfHotTimeStart(");
      stringBuilder.Append("Reward_play_count: ");
      stringBuilder.Append(this.Reward_play_count);
      stringBuilder.Append(")");
      return stringBuilder.ToString();
    }

    [System.Serializable]
    public struct Isset
    {
      public bool reward_play_count;
    }
  }
}
