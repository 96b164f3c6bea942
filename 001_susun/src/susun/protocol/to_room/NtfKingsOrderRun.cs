/*
 * Sends a signal message with no fields, framed as an empty Thrift struct. Write outputs only the
 * struct frame and the stop marker, Read skips every field it meets until the stop, and ToString
 * gives just the type name.
 */
namespace susun.protocol.to_room {

  [System.Serializable]
  public class NtfKingsOrderRun : Thrift.Protocol.TBase
  {

    public NtfKingsOrderRun() {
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
          // No IDs are recognized, so all incoming fields are skipped by wire type and the read
          // still ends cleanly at the stop marker.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfKingsOrderRun");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfKingsOrderRun(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
