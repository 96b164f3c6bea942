/*
 * Holds one opaque byte payload and moves it to and from an Apache Thrift protocol stream as field
 * 1. Assigning the property marks the field present. Read fills it only when field 1 arrives with
 * the String wire type. Write emits it only when it is both marked and non-null, so an instance
 * read from the wire and written again carries the same payload.
 */
namespace bridetia.klp.protocol.client_to_room
{
  [System.Serializable]
  public class ForwardToRoomContents : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Stays null until assigned or read; ToString then appends nothing after the label.
    /// </summary>
    private byte[] _contents_message;

    public byte[] Contents_message
    {
      get
      {
        return _contents_message;
      }
      set
      {
        // Any assignment raises the flag, null included, and no shown code ever lowers it again.
        __isset.contents_message = true;
        this._contents_message = value;
      }
    }

    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool contents_message;
    }

    public ForwardToRoomContents()
    {
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // Stop ends the field list; any other field ID is skipped, so extra fields from a peer do
        // not break parsing.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              Contents_message = iprot.ReadBinary();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ForwardToRoomContents");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Both checks are required: assigning null raises the flag yet writes nothing, leaving only
      // the stop marker.
      if (Contents_message != null && __isset.contents_message) {
        field.Name = "contents_message";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Contents_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ForwardToRoomContents(");
        __sb.Append("Contents_message: ");
        __sb.Append(Contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
