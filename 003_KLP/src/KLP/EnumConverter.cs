/*
 * Converts between numbers and enums, and between the Thrift and KLP enum families. The numeric
 * overloads cast through Enum.ToObject. The Enum overload maps by name: a type whose full name
 * starts with "bridetia" counts as Thrift, and its member names carry a leading "k".
 */
using System;
namespace KLP
{
	public class EnumConverter
	{
		public static Int16 ConvertToInt16(Enum origin)
		{
			return Convert.ToInt16(origin);
		}

		/// <summary>
		/// Maps a client-to-server category code to the matching Thrift server constant; every
		/// other code, defined or not, gives -1.
		/// </summary>
		public static int ToThriftServer(short category)
		{
			try
			{
				bridetia.klp.protocol.MessageCategory cast = (bridetia.klp.protocol.MessageCategory)Enum.ToObject(typeof(bridetia.klp.protocol.MessageCategory), category);

				if(category.Equals(typeof(bridetia.klp.protocol.MessageCategory)))
					return -1;

				switch(cast)
				{
				case bridetia.klp.protocol.MessageCategory.kClientToLobby:
					return bridetia.klp.protocol.Constants.kLobbyServer;

				case bridetia.klp.protocol.MessageCategory.kClientToRoom:
					return bridetia.klp.protocol.Constants.kRoomServer;

				case bridetia.klp.protocol.MessageCategory.kClientToWebGateway:
					return bridetia.klp.protocol.Constants.kWebGatewayServer;

				case bridetia.klp.protocol.MessageCategory.kClientToFriends:
					return bridetia.klp.protocol.Constants.kFriendsServer;

				default:
					return -1;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		public static T GetEnum<T>(Int16 value)
		{
			return (T)Enum.ToObject(typeof(T), value);
		}

		public static T GetEnum<T>(Int32 value)
		{
			return (T)Enum.ToObject(typeof(T), value);
		}

		/// <summary>
		/// Example: KLP ErrorCode.Internal becomes the name "kInternal" for a Thrift target, and
		/// Thrift "kInternal" becomes "Internal". A name absent from T makes Enum.Parse throw
		/// ArgumentException.
		/// </summary>
		public static T GetEnum<T>(Enum value)
		{
			string convertedName = ConvertedEnumString(value, typeof(T));
			return (T)Enum.Parse(typeof(T), convertedName);
		}

		/// <summary>
		/// Converts value2 to T1 and value1 to T2. A failed name lookup throws out of the method
		/// instead of returning false.
		/// </summary>
		public static bool CanParse<T1, T2>(Enum value1, Enum value2)
		{
			try
			{
				object tmp = GetEnum<T1>(value2);
				if(null == tmp)
					return false;

				tmp = GetEnum<T2>(value1);
				if(null == tmp)
					return false;
			}
			
			catch(Exception e)
			{
				throw e;
			}

			return true;
		}

		static string ConvertedEnumString(Enum origin, Type type)
		{
			string enumString = origin.ToString();
			// When both types belong to the same family, the name is used unchanged.
			bool needToKLP = IsThriftType(origin.GetType()) && !IsThriftType(type);
			bool needToThrift = !IsThriftType(origin.GetType()) && IsThriftType(type);

			if(needToKLP)
				return ToKLPName(enumString);
			else if(needToThrift)
				return ToThriftName(enumString);

			return enumString;
		}

		static bool IsThriftType(Type valueType)
		{
			string typeName = valueType.ToString();
			return typeName.StartsWith("bridetia");
		}

		static object ToObject(string name, Type type)
		{
			return Enum.ToObject(type, Enum.Parse(type, name));
		}

		static object ToObject(Int16 value, Type type)
		{
			return Enum.ToObject(type, value);
		}
		
		static string ToThriftName(string origin)
		{
			return "k" + origin;
		}

		static string ToKLPName(string origin)
		{
			return origin.Substring(1);
		}
	}
}
