/*
 * Wraps one optional byte, Reason, as Thrift field 1; its presence flag is declared ahead of the
 * property. Read sets Reason through the property when field 1 arrives as a Byte and skips
 * everything else. Write emits field 1 only when the flag is set.
 */
namespace susun.protocol.from_room {
	[System.Serializable]
	public class NtfKickOutInfomation : Thrift.Protocol.TBase {
		private byte _reason;

		public Isset __isset;
		[System.Serializable]
		public struct Isset {
			public bool reason;
		}

		public byte Reason {
			get {
				return this._reason;
			}
			set {
				this.__isset.reason = true;
				this._reason = value;
			}
		}

		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			Thrift.Protocol.TField field;
			iprot.ReadStructBegin();
			while (true)
			{
				field = iprot.ReadFieldBegin();
				// The Stop check comes before the switch, so ReadFieldEnd is never called for the
				// terminating marker.
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.Byte) {
							Reason = iprot.ReadByte();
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
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfKickOutInfomation");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			// When flagged, a Reason of 0 is sent; when unflagged, it is omitted. Both cases print
			// as 0 in ToString.
			if (__isset.reason) {
				field.Name = "reason";
				field.Type = Thrift.Protocol.TType.Byte;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteByte(Reason);
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfKickOutInfomation(");
			__sb.Append("Reason: ");
			__sb.Append(Reason);
			__sb.Append(")");
			return __sb.ToString();
		}


	}
}
