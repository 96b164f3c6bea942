/*
 * Carries one PlayerInfo struct as optional Thrift field 1. Assigning Player raises
 * __isset.player. Write sends the field only when that flag is set and Player is non-null. Read
 * builds a new PlayerInfo and lets it parse its own nested struct, and ToString shows <null> when
 * there is no player.
 */
namespace susun.protocol.from_room
{
  [System.Serializable]
  public class NtfJoinUser : Thrift.Protocol.TBase
  {
    private PlayerInfo _player;
    public NtfJoinUser.Isset __isset;

    public NtfJoinUser()
    {
    }

    public PlayerInfo Player
    {
      get
      {
        return this._player;
      }
      set
      {
        // The flag is raised even for a null assignment; Write's null check is what keeps such a
        // player from being written.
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
                // A new instance is created for each field 1 that is read, so an object obtained
                // from Player before this call is not modified.
                this.Player = new PlayerInfo();
                this.Player.Read(iprot);
                break;
              }
              // A field 1 whose type is not Struct is skipped whole, which leaves Player and its
              // flag as they were.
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
      Thrift.Protocol.TStruct tstruct = new Thrift.Protocol.TStruct("NtfJoinUser");
      oprot.WriteStructBegin(tstruct);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      // Both conditions must hold. A flagged null is omitted, and so is a non-null player that was
      // never flagged, for example after __isset is cleared.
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
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("NtfJoinUser(");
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
