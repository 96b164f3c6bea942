/*
 * Carries an error code and message as a Thrift struct, read from and written to a TProtocol. Each
 * property setter turns on a matching flag in __isset. Read assigns through those setters, but
 * only for fields whose ID and wire type both match. Write emits only flagged fields and then a
 * stop marker, so whether a field was set, not its value, decides what goes on the wire.
 */
namespace bridetia.klp.protocol.error
{
  [System.Serializable]
  public class Error : Thrift.Protocol.TBase
  {
    private ErrorCode _error_code;
    private string _error_string;

    public ErrorCode Error_code
    {
      get
      {
        return _error_code;
      }
      set
      {
        __isset.error_code = true;
        this._error_code = value;
      }
    }

    public string Error_string
    {
      get
      {
        return _error_string;
      }
      set
      {
        __isset.error_string = true;
        this._error_string = value;
      }
    }

    /// <summary>
    /// Presence flags, all false after construction; only the setters turn them on, so a property
    /// assigned even its default value is still marked for writing.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset
    {
      public bool error_code;
      public bool error_string;
    }

    public Error()
    {
    }

    /// <summary>
    /// Fields absent from the stream are left as they were, so reading into a reused instance keeps
    /// its earlier values and flags.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The wire int is cast to ErrorCode without a range check, so a number that matches
              // no named member is kept as that raw value.
              Error_code = (ErrorCode)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              Error_string = iprot.ReadString();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Error");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.error_code) {
        field.Name = "error_code";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Error_code);
        oprot.WriteFieldEnd();
      }
      // A string that is flagged but null is left out rather than written.
      if (Error_string != null && __isset.error_string) {
        field.Name = "error_string";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Error_string);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Error(");
        __sb.Append("Error_code: ");
        __sb.Append(Error_code);
        __sb.Append(",Error_string: ");
        __sb.Append(Error_string);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
