/*
 * Models a request with no arguments as an empty Thrift struct. Write emits the frame and the stop
 * marker, Read consumes and skips any fields until the stop, and ToString prints the type name
 * followed by empty parentheses.
 */
namespace susun.protocol.to_room {

  [System.Serializable]
  public class ReqCards : Thrift.Protocol.TBase
  {

    public ReqCards() {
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
          // The only branch skips whatever field arrives, keeping the stream positioned for the
          // next struct.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqCards");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqCards(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
