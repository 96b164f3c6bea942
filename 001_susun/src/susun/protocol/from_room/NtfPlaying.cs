/*
 * Defines a Thrift message with no payload. Write emits a struct header and a stop marker only,
 * and Read consumes and discards any fields until Stop.
 */
namespace susun.protocol.from_room {
	[System.Serializable]
	public class NtfPlaying : Thrift.Protocol.TBase {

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
				// Every field falls through to default and is skipped, so data added by a sender
				// is read past without changing this object.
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
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NtfPlaying");
			oprot.WriteStructBegin(struc);
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("NtfPlaying(");
			__sb.Append(")");
			return __sb.ToString();
		}


	}
}
