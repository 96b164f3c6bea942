/*
 * Defines a Thrift message with no fields. Write emits only the struct framing and a stop marker,
 * and Read discards any fields that arrive.
 */
namespace susun.protocol.from_room
{
  [System.Serializable]
  public class NtfHotTimeStop : Thrift.Protocol.TBase
  {
    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct structBegin = iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField tfield = iprot.ReadFieldBegin();
        if (tfield.Type != Thrift.Protocol.TType.Stop)
        {
          // Each incoming field is skipped by its wire type, so extra fields from a sender are
          // consumed without error and the stream stays aligned.
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          iprot.ReadFieldEnd();
        }
        else
          break;
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot)
    {
      Thrift.Protocol.TStruct tstruct = new Thrift.Protocol.TStruct("NtfHotTimeStop");
      oprot.WriteStructBegin(tstruct);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("NtfHotTimeStop(");
      stringBuilder.Append(")");
      return stringBuilder.ToString();
    }
  }
}
