/*
 * Holds an int gold value and a byte gold expression and moves them over a Thrift protocol,
 * tracking through the Isset flags which of them were given. The property setters raise the flags,
 * Read assigns through those setters, and Write sends only flagged fields, so a value travels only
 * if it was assigned locally or received.
 */
namespace susun.protocol {

  [System.Serializable]
  public class ShortGold : Thrift.Protocol.TBase
  {

    private int _gold_value;
    private byte _gold_expression;

    /// <summary>
    /// Flags start false and only the setters raise them; nothing here lowers them, so clearing one
    /// means assigning this public struct directly.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool gold_value;
      public bool gold_expression;
    }

    public ShortGold() {
    }

    public int Gold_value {
      get {
        return _gold_value;
      }
      set {
        __isset.gold_value = true;
        this._gold_value = value;
      }
    }

    public byte Gold_expression {
      get {
        return _gold_expression;
      }
      set {
        __isset.gold_expression = true;
        this._gold_expression = value;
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
            // A field 1 that arrives with another wire type is skipped rather than read, leaving
            // Gold_value and its flag as they were.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Gold_value = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Gold_expression = iprot.ReadByte();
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ShortGold");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // With only Gold_value = 500 assigned, the output is field 1 as I32 500 followed by the stop
      // marker; a reader then has Gold_expression 0 with its flag false.
      if (__isset.gold_value) {
        field.Name = "gold_value";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Gold_value);
        oprot.WriteFieldEnd();
      }
      if (__isset.gold_expression) {
        field.Name = "gold_expression";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Gold_expression);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Both values print whether or not their flags are set, so an unset field shows as 0, the
      // same as a real 0.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ShortGold(");
      __sb.Append("Gold_value: ");
      __sb.Append(Gold_value);
      __sb.Append(",Gold_expression: ");
      __sb.Append(Gold_expression);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
