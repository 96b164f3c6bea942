/*
 * Carries two optional bytes, Condition_cnt as Thrift field 1 and State as field 2, each with its
 * own flag in __isset. The setters raise those flags, and Read assigns through the setters. Write
 * checks each flag independently, so either field can be sent without the other.
 */
namespace susun.protocol.from_room {
	[System.Serializable]
	public class NtfKingsOrderInfo : Thrift.Protocol.TBase {
		private byte _condition_cnt;
		private byte _state;

		public Isset __isset;
		[System.Serializable]
		public struct Isset {
			public bool condition_cnt;
			public bool state;
		}

		public byte Condition_cnt {
			get {
				return this._condition_cnt;
			}
			set {
				this.__isset.condition_cnt = true;
				this._condition_cnt = value;
			}
		}

		public byte State {
			get {
				return this._state;
			}
			set {
				this.__isset.state = true;
				this._state = value;
			}
		}

		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			Thrift.Protocol.TField field;
			iprot.ReadStructBegin();
			while (true)
			{
				field = iprot.ReadFieldBegin();
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				// Fields may arrive in either order and are matched by ID and type; a duplicate ID
				// overwrites the earlier value.
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.Byte) {
							Condition_cnt = iprot.ReadByte();
						}
						else
						{ 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == Thrift.Protocol.TType.Byte) {
							State = iprot.ReadByte();
						}
						else
						{ 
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
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfKingsOrderInfo");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			// Example: with only State assigned, this block is skipped, so the output is field 2
			// followed by the stop marker.
			if (__isset.condition_cnt) {
				field.Name = "condition_cnt";
				field.Type = Thrift.Protocol.TType.Byte;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteByte(Condition_cnt);
				oprot.WriteFieldEnd();
			}
			if (__isset.state) {
				field.Name = "state";
				field.Type = Thrift.Protocol.TType.Byte;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteByte(State);
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		/// <summary>
		/// Both values print even when unflagged, showing 0, so this output cannot tell an absent
		/// field from an explicit zero.
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfKingsOrderInfo(");
			__sb.Append("Condition_cnt: ");
			__sb.Append(Condition_cnt);
			__sb.Append(",State: ");
			__sb.Append(State);
			__sb.Append(")");
			return __sb.ToString();
		}


	}
}
