/*
 * Sends one string, tan_tool_data, as optional field 1 of a Thrift struct. The setter raises the
 * Isset flag, and Write needs both that flag and a non-null string before it emits the field.
 * Nothing in this struct interprets the string's contents.
 */
namespace susun.protocol.to_room {

  [System.Serializable]
  public class ReqTanTool : Thrift.Protocol.TBase
  {

    private string _tan_tool_data;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool tan_tool_data;
    }

    public ReqTanTool() {
    }

    /// <summary>
    /// Assigning null still raises the flag, but Write then omits the field, so the receiver sees
    /// no field 1 rather than an empty string.
    /// </summary>
    public string Tan_tool_data {
      get {
        return _tan_tool_data;
      }
      set {
        __isset.tan_tool_data = true;
        this._tan_tool_data = value;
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
            if (field.Type == Thrift.Protocol.TType.String) {
              Tan_tool_data = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ReqTanTool");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Both conditions are needed: the flag alone would pass null to WriteString, and a non-null
      // value alone could come from nothing but the setter, which already sets the flag.
      if (Tan_tool_data != null && __isset.tan_tool_data) {
        field.Name = "tan_tool_data";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Tan_tool_data);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ReqTanTool(");
      __sb.Append("Tan_tool_data: ");
      __sb.Append(Tan_tool_data);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
