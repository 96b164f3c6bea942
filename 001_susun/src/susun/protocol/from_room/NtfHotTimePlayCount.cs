/*
 * Wraps a single optional byte, Play_count, as Thrift field 1. The setter raises
 * __isset.play_count, and Read assigns through that setter when field 1 arrives typed Byte. Write
 * emits the field only when the flag is up, so a new instance serializes as an empty struct.
 */
namespace susun.protocol.from_room
{
  [System.Serializable]
  public class NtfHotTimePlayCount : Thrift.Protocol.TBase
  {
    private byte _play_count;
    public NtfHotTimePlayCount.Isset __isset;

    public NtfHotTimePlayCount()
    {
    }

    public byte Play_count
    {
      get
      {
        return this._play_count;
      }
      set
      {
        this.__isset.play_count = true;
        this._play_count = value;
      }
    }

    /// <summary>
    /// Consumes fields until Stop. Anything other than a Byte-typed field 1 is skipped, which
    /// leaves Play_count at its previous value and its flag unchanged.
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
                this.Play_count = iprot.ReadByte();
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
      Thrift.Protocol.TStruct tstruct = new Thrift.Protocol.TStruct("NtfHotTimePlayCount");
      oprot.WriteStructBegin(tstruct);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // A flagged 0 is still written, so the reader can tell an explicit zero from a missing
      // field.
      if (this.__isset.play_count)
      {
        field.Name = "play_count";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(this.Play_count);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows Play_count even when it is unset, in which case it reads as 0.
    /// </summary>
    public override string ToString()
    {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("NtfHotTimePlayCount(");
      stringBuilder.Append("Play_count: ");
      stringBuilder.Append(this.Play_count);
      stringBuilder.Append(")");
      return stringBuilder.ToString();
    }

    [System.Serializable]
    public struct Isset
    {
      public bool play_count;
    }
  }
}
