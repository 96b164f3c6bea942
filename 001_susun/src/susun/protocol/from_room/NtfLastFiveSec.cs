/*
 * Defines an empty Thrift message. Write emits only the struct framing and a stop marker, and Read
 * skips every field it meets.
 */
namespace susun.protocol.from_room {
	[System.Serializable]
	public class NtfLastFiveSec : Thrift.Protocol.TBase {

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
				// The switch has only a default branch, so every field ID is skipped by its wire
				// type and the reader stays positioned at the next header.
				switch (field.ID)
				{
					default: 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfLastFiveSec");
			oprot.WriteStructBegin(struc);
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfLastFiveSec(");
			__sb.Append(")");
			return __sb.ToString();
		}


	}
}
