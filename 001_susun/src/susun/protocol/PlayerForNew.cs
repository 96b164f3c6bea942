/*
 * Defines the Thrift struct for one player in a room, with eight wire fields numbered 1 to 8, and
 * reads and writes it through a TProtocol. Every property setter also sets the matching __isset
 * flag, and Write sends only flagged fields. A value left at its default, or put only into the
 * private field, is therefore not written. Read assigns through the properties, so after a read
 * the flags show exactly which fields arrived. Gold is a nested ShortGold struct that reads and
 * writes itself.
 */
namespace susun.protocol {

  [System.Serializable]
  public class PlayerForNew : Thrift.Protocol.TBase
  {

    /// <summary>
    /// These private fields hold the values; only the properties set the __isset flags.
    /// </summary>
    private byte _player_index;
    private long _player_gsn;
    private string _nick;
    private string _img_url;
    private short _level;
    private ShortGold _gold;
    private int _emblem_channel_id;
    private byte _player_state;

    /// <summary>
    /// The flags are public, so they can be read or cleared directly. Clearing one drops that field
    /// from the next Write without changing its stored value.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool player_index;
      public bool player_gsn;
      public bool nick;
      public bool img_url;
      public bool level;
      public bool gold;
      public bool emblem_channel_id;
      public bool player_state;
    }

    /// <summary>
    /// Every flag starts false, so Write on a fresh instance sends only the struct framing and the
    /// Stop marker.
    /// </summary>
    public PlayerForNew() {
    }

    public byte Player_index {
      get {
        return _player_index;
      }
      set {
        // The flag is set even when the value is 0, so an explicit 0 is sent while a
        // never-assigned index is not.
        __isset.player_index = true;
        this._player_index = value;
      }
    }

    public long Player_gsn {
      get {
        return _player_gsn;
      }
      set {
        __isset.player_gsn = true;
        this._player_gsn = value;
      }
    }

    public string Nick {
      get {
        return _nick;
      }
      set {
        __isset.nick = true;
        this._nick = value;
      }
    }

    public string Img_url {
      get {
        return _img_url;
      }
      set {
        __isset.img_url = true;
        this._img_url = value;
      }
    }

    public short Level {
      get {
        return _level;
      }
      set {
        __isset.level = true;
        this._level = value;
      }
    }

    public ShortGold Gold {
      get {
        return _gold;
      }
      set {
        __isset.gold = true;
        this._gold = value;
      }
    }

    public int Emblem_channel_id {
      get {
        return _emblem_channel_id;
      }
      set {
        __isset.emblem_channel_id = true;
        this._emblem_channel_id = value;
      }
    }

    public byte Player_state {
      get {
        return _player_state;
      }
      set {
        __isset.player_state = true;
        this._player_state = value;
      }
    }

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order they arrive. A field is kept only if
    /// both its id and its wire type match; anything else is skipped, so unexpected ids do not stop
    /// the read.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      Thrift.Protocol.TStruct struc = iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // Stop ends the struct; no field id comes with it.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Player_index = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I64) {
              Player_gsn = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Nick = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Img_url = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I16) {
              Level = iprot.ReadI16();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // Each Gold field read creates a fresh ShortGold, so a repeated field 6 replaces the
              // earlier object instead of merging into it.
              Gold = new ShortGold();
              Gold.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Emblem_channel_id = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              Player_state = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Skip consumes the whole value, including nested structs and lists, so the next
            // ReadFieldBegin starts at a field boundary.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, kept or skipped, to pair with ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the flagged fields in id order and ends with a Stop marker, which Read relies on to
    /// end its loop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerForNew");
      oprot.WriteStructBegin(struc);
      // One TField object is reused for every field; its name, type and id are overwritten before
      // each WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.player_index) {
        field.Name = "player_index";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_index);
        oprot.WriteFieldEnd();
      }
      if (__isset.player_gsn) {
        field.Name = "player_gsn";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Player_gsn);
        oprot.WriteFieldEnd();
      }
      // A reference field also needs a non-null value: a flagged but null Nick, Img_url or Gold is
      // left out instead of being written.
      if (Nick != null && __isset.nick) {
        field.Name = "nick";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Nick);
        oprot.WriteFieldEnd();
      }
      if (Img_url != null && __isset.img_url) {
        field.Name = "img_url";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Img_url);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = Thrift.Protocol.TType.I16;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(Level);
        oprot.WriteFieldEnd();
      }
      if (Gold != null && __isset.gold) {
        field.Name = "gold";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        Gold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.emblem_channel_id) {
        field.Name = "emblem_channel_id";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Emblem_channel_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.player_state) {
        field.Name = "player_state";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Player_state);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whether or not it is set. A null Nick or Img_url prints as nothing, while
    /// a null Gold prints &lt;null&gt;.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerForNew(");
      __sb.Append("Player_index: ");
      __sb.Append(Player_index);
      __sb.Append(",Player_gsn: ");
      __sb.Append(Player_gsn);
      __sb.Append(",Nick: ");
      __sb.Append(Nick);
      __sb.Append(",Img_url: ");
      __sb.Append(Img_url);
      __sb.Append(",Level: ");
      __sb.Append(Level);
      __sb.Append(",Gold: ");
      __sb.Append(Gold== null ? "<null>" : Gold.ToString());
      __sb.Append(",Emblem_channel_id: ");
      __sb.Append(Emblem_channel_id);
      __sb.Append(",Player_state: ");
      __sb.Append(Player_state);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
