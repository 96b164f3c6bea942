/*
 * Scrambles and restores a byte range in place: each byte is complemented, then rotated right by
 * key mod 8. A predicate returns true for three raw (category, type) pairs: (2,1), (1,1) and
 * (2,15).
 */
namespace KLP
{
	public static class Obfuscation
	{
		public static void Obfuscate(byte[] buffer, int size, int offset, int key)
		{
			// If the range runs past the end, the buffer is left untouched and no error is raised.
			if (size + offset > buffer.Length) return;

			for (int i = 0; i < size; ++i)
			{
				int index = (i + offset);

				buffer[index] = (byte)~(buffer[index] & 0x00ff);
				buffer[index] = Obfuscation.rotateBits(buffer[index], key);
			}
		}

		public static void Deobfuscate(byte[] buffer, int size, int offset, int key)
		{
			if (size + offset > buffer.Length) return;

			// Complement commutes with rotation, so rotating by 8 minus cap undoes the forward
			// step. Example with key 3: 0x01 becomes 0xDF; ~0xDF is 0x20, and rotating it right by
			// 5 gives 0x01.
			int cap = (key % (sizeof(byte) * 8));

			for (int i = 0; i < size; ++i)
			{
				int index = (i + offset);

				buffer[index] = (byte)~(buffer[index] & 0x00ff);
				buffer[index] = Obfuscation.rotateBits(buffer[index], (sizeof(byte) * 8) - cap);
			}
		}

		public static bool IsExceptedObfuscation(short category, short type)
		{
			bool isClientGatewayPMAuthSr = ((category == 2) && (type == 1));
			bool isClientGatewayVersionCheck = ((category == 1) && (type == 1));
			bool isClientWebGatewayBussinessLogicContents = ((category == 2) && (type == 15));

			return isClientGatewayPMAuthSr || isClientGatewayVersionCheck || isClientWebGatewayBussinessLogicContents;
		}

		/// <summary>
		/// Rotates right by n mod 8. The int shifts keep the spilled bits, which the byte cast then
		/// drops. Example: 0x81 rotated by 1 gives 0x40 | 0x80 = 0xC0.
		/// </summary>
		public static byte rotateBits(byte b, int n)
		{
			n = (n % (sizeof(byte) * 8));

			int left = (b >> n);
			int right = (b << ((sizeof(byte) * 8) - n));

			return (byte)(left | right);
		}
	}
}
