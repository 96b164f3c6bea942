/*
 * Carries one PlayerForNew struct as optional Thrift field 1. The Player setter raises
 * __isset.player, and Write emits the field only when that flag is set and the reference is
 * non-null. Read creates a fresh PlayerForNew and hands it the stream to read its nested fields,
 * and ToString prints <null> in place of a missing player.
 */
namespace susun.protocol.from_room
{
  [System.Serializable]
  public class NtfJoinUserForNew : Thrift.Protocol.TBase
  {
    private PlayerForNew _player;
    public NtfJoinUserForNew.Isset __isset;

    public NtfJoinUserForNew()
    {
    }

    public PlayerForNew Player
    {
      get
      {
        return this._player;
      }
      set
      {
        // Assigning null still marks the field as set, so the flag alone does not promise a usable
        // Player.
        this.__isset.player = true;
        this._player = value;
      }
    }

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
              if (tfield.Type == Thrift.Protocol.TType.Struct)
              {
                // Read replaces Player with a new object rather than filling the existing one, so
                // earlier references keep their old contents.
                this.Player = new PlayerForNew();
                this.Player.Read(iprot);
                break;
              }
              // If field 1 arrives with any type other than Struct, it is skipped, and Player is
              // left unchanged.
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
      Thrift.Protocol.TStruct tstruct = new Thrift.Protocol.TStruct("NtfJoinUserForNew");
      oprot.WriteStructBegin(tstruct);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Requires both a non-null Player and the raised flag. If either is missing, only the stop
      // marker follows the struct header.
      if (this.Player != null && this.__isset.player)
      {
        field.Name = "player";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Player.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("NtfJoinUserForNew(");
      stringBuilder.Append("Player: ");
      string playerText;
      if (this.Player != null)
        playerText = this.Player.ToString();
      else
        playerText = "<null>";
      stringBuilder.Append(playerText);
      stringBuilder.Append(")");
      return stringBuilder.ToString();
    }

    [System.Serializable]
    public struct Isset
    {
      public bool player;
    }
  }
}
