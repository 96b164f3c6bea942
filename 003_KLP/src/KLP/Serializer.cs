/*
 * Moves Thrift structs into and out of Datagram bodies, using the binary protocol over an
 * in-memory stream.
 */
using System;
using System.Runtime;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using Thrift;
namespace KLP
{
	public class Serializer
	{
		public static Datagram Serialize(short category, short type, TBase message)
		{
			if(null == message)
				return null;

			MemoryStream stream = new MemoryStream();
			TStreamTransport transport = new TStreamTransport(null, stream);
			TBinaryProtocol binProto = new TBinaryProtocol(transport);


			message.Write(binProto);

			// A null message or empty output yields null instead of a datagram.
			if(0 >= stream.Length)
				return null;

			return new Datagram(category, type, stream.ToArray());
		}

		public static TBase Deserialize(Datagram datagram)
		{
			MemoryStream stream = new MemoryStream(datagram.GetBody());
			TStreamTransport transport = new TStreamTransport(stream, null);
			TBinaryProtocol binProto = new TBinaryProtocol(transport);

			// ThriftFactory supplies an empty struct for the datagram's category and type; an
			// unknown pair returns null before any bytes are read.
			TBase message = ThriftFactory.AnswerThriftMessage(datagram.Category, datagram.Type);
			if(null == message)
				return null;

			message.Read(binProto);

			return message;
		}

		static int ReadWroteMessage(MemoryStream stream, out byte[] bytesBuffer)
		{
			// The buffer is always MaxMessageSize long; the return value tells how many bytes from
			// the start of the stream are valid.
			bytesBuffer = new byte[KLPAttributes.MaxMessageSize];

			stream.Position = 0;
			return stream.Read(bytesBuffer, 0, KLPAttributes.MaxMessageSize);
		}
	}
}
