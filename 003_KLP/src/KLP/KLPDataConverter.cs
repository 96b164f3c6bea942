using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

using bridetia.klp.protocol;
using bridetia.klp.protocol.lobby_to_client;
using bridetia.klp.protocol.client_to_room;
using bridetia.klp.protocol.contents_to_contents;

namespace KLP
{
	/// <summary>
	/// Static helpers that map the client's own record types to the generated Thrift protocol types
	/// and back; every conversion builds a new object and leaves its input unchanged.
	/// </summary>
	public class KLPDataConverter
	{
		/// <summary>
		/// UserLocation형의 값를 converting
		/// </summary>
		/// <param name="value">value</param>
		/// <returns>UserLocation</returns>
		public static UserLocation Convert(bridetia.klp.protocol.UserLocation value)
		{
			// Enum-backed IDs are plain casts, so an unknown category or room number passes
			// through unchanged; only Type goes through EnumConverter.
			return new UserLocation()
			{
				CategoryID = (CategoryID)value.Category_id,
				Type = EnumConverter.GetEnum<UserLocationType>(value.Type),
				RoomID = (RoomID)value.Room_id,
			};
		}

		/// <summary>
		/// UserLocation형의 값을 converting
		/// </summary>
		/// <param name="value">value</param>
		/// <returns>UserLocation</returns>
		public static bridetia.klp.protocol.UserLocation Convert(UserLocation value)
		{
			var t = new bridetia.klp.protocol.UserLocation();
			t.Category_id = (int)value.CategoryID;
			t.Room_id = (long)value.RoomID;
			// Type is mapped through EnumConverter rather than cast, so the two enums are matched
			// by EnumConverter's rule, not by numeric position.
			t.Type = EnumConverter.GetEnum<bridetia.klp.protocol.UserLocationType>(value.Type);
			return t;
		}

		/// <summary>
		/// UserLocation형과 bridetia.klp.protocol.UserLocation형의 값을 비교
		/// </summary>
		/// <param name="klpSession">klpSession</param>
		/// <param name="thriftSession">thriftSession</param>
		/// <returns>같으면 true</returns>
		public static bool Compare(UserLocation klpSession, bridetia.klp.protocol.UserLocation thriftSession)
		{
			bool equlty1, equlty2, equlty3;
			
			equlty1 = (int)klpSession.CategoryID == thriftSession.Category_id;
			equlty2 = (long)klpSession.RoomID == thriftSession.Room_id;

			// The type fields are compared through EnumConverter.CanParse, not by cast, so they
			// count as equal under EnumConverter's rule even where the underlying numbers differ.
			equlty3 = EnumConverter.CanParse<UserLocationType, bridetia.klp.protocol.UserLocationType>(klpSession.Type, thriftSession.Type);
			
			// All three fields are evaluated before combining, so there is no short-circuit; the
			// result is true only when category, room and type all match.
			return equlty1 && equlty2 && equlty3;
		}

		/// <summary>
		/// bridetia.klp.protocol.UserLocation형과 UserLocation형의 값를 비교
		/// </summary>
		/// <param name="thriftSession">thriftSession</param>
		/// <param name="klpSession">klpSession</param>
		/// <returns>같으면 true</returns>
		public static bool Compare(bridetia.klp.protocol.UserLocation thriftSession, UserLocation klpSession)
		{
			// Argument-order overload so callers can compare in either direction with the same
			// result.
			return Compare(klpSession, thriftSession);
		}

		#region backendServer

		/// <summary>
		/// CategoryInfo 리스트형의 값을 converting
		/// </summary>
		/// <param name="value">value</param>
		/// <returns>CategoryInfo 리스트</returns>
		public static List<CategoryInfo> Convert(List<bridetia.klp.protocol.lobby_to_client.CategoryInfo> value)
		{
			// List안 구조체 변환이므로 ConvertAll 함수를 이용
			return value.ConvertAll(new Converter<bridetia.klp.protocol.lobby_to_client.CategoryInfo, CategoryInfo>(KLPDataConverter.Convert));
		}

		/// <summary>
		/// CategoryInfo 리스트형의 값을 converting
		/// </summary>
		/// <param name="value">value</param>
		/// <returns>CategoryInfo 리스트</returns>
		public static List<bridetia.klp.protocol.lobby_to_client.CategoryInfo> Convert(List<CategoryInfo> value)
		{
			// List안 구조체 변환이므로 ConvertAll 함수를 이용
			return value.ConvertAll(new Converter<CategoryInfo, bridetia.klp.protocol.lobby_to_client.CategoryInfo>(KLPDataConverter.Convert));
		}

		/// <summary>
		/// CategoryInfo 변환
		/// </summary>
		/// <param name="value">값</param>
		/// <returns>KLP1.0형의 item</returns>
		private static CategoryInfo Convert(bridetia.klp.protocol.lobby_to_client.CategoryInfo value)
		{
			// Title is assigned by reference, and the counts are copied as they are with no range
			// check.
			var t = new CategoryInfo()
				{
					CategoryID = (CategoryID)value.Category_id,
					Title = value.Title,
					MaxUserCount = value.Max_user_count,
					CurrentUserCount = value.Current_user_count,
				};
			return t;
		}

		/// <summary>
		/// CategoryInfo 변환
		/// </summary>
		/// <param name="value">값</param>
		/// <returns>KLP1.1형의 item</returns>
		private static bridetia.klp.protocol.lobby_to_client.CategoryInfo Convert(CategoryInfo value)
		{
			var t = new bridetia.klp.protocol.lobby_to_client.CategoryInfo()
			{
				Category_id = (int)value.CategoryID,
				Title = value.Title,
				Max_user_count = value.MaxUserCount,
				Current_user_count = value.CurrentUserCount,
			};

			return t;
		}

		/// <summary>
		/// RoomInfo 리스트형의 값을 converting
		/// </summary>
		/// <param name="value">value</param>
		/// <returns>RoomInfo 리스트</returns>
		public static List<RoomInfo> Convert(List<bridetia.klp.protocol.RoomInfo> value)
		{
			// List안 구조체 변환이므로 ConvertAll 함수를 이용
			return value.ConvertAll(new Converter<bridetia.klp.protocol.RoomInfo, RoomInfo>(KLPDataConverter.Convert));
		}

		/// <summary>
		/// RoomInfo 리스트형의 값을 converting
		/// </summary>
		/// <param name="value">value</param>
		/// <returns>RoomInfo 리스트</returns>
		public static List<bridetia.klp.protocol.RoomInfo> Convert(List<RoomInfo> value)
		{
			// List안 구조체 변환이므로 ConvertAll 함수를 이용
			return value.ConvertAll(new Converter<RoomInfo, bridetia.klp.protocol.RoomInfo>(KLPDataConverter.Convert));
		}

		/// <summary>
		/// RoomInfo 변환
		/// </summary>
		/// <param name="value">값</param>
		/// <returns>KLP1.0형의 item</returns>
		private static RoomInfo Convert(bridetia.klp.protocol.RoomInfo value)
		{
			// RoomContentsData goes through the Buffer conversion operator; what it does with the
			// byte array decides whether the room data is shared or copied.
			var t = new RoomInfo()
			{
				CategoryID = (CategoryID)value.Category_id,
				SSN = (SSN)value.Ssn,
				RoomID = (RoomID)value.Room_id,
				RoomContentsData = (Buffer)value.Room_contents_data,
			};
			return t;
		}

		/// <summary>
		/// RoomInfo 변환
		/// </summary>
		/// <param name="value">값</param>
		/// <returns>KLP1.1형의 item</returns>
		private static bridetia.klp.protocol.RoomInfo Convert(RoomInfo value)
		{
			var t = new bridetia.klp.protocol.RoomInfo()
			{
				Category_id = (int)value.CategoryID,
				Ssn = (int)value.SSN,
				Room_id = (long)value.RoomID,
				Room_contents_data = (byte[])value.RoomContentsData,
			};

			return t;
		}

		#endregion

		#region friendserver

		#region roomserver

		/// <summary>
		/// ObjectId 변환
		/// </summary>
		/// <param name="value">값</param>
		/// <returns>KLP형의 구조체</returns>
		public static ObjectId Convert(bridetia.klp.protocol.contents_to_contents.ObjectId value)
		{
			// Serial is copied as it is, so a serial of -1 passes through and means the same thing
			// in both types.
			return new ObjectId()
				{
					type = EnumConverter.GetEnum<ObjectType>(value.Type),
					serial = value.Serial,
				};
		}

		/// <summary>
		/// ObjectId 변환
		/// </summary>
		/// <param name="value">값</param>
		/// <returns>KLP형의 구조체</returns>
		public static bridetia.klp.protocol.contents_to_contents.ObjectId Convert(ObjectId value)
		{
			var t = new bridetia.klp.protocol.contents_to_contents.ObjectId()
			{
				Type = EnumConverter.GetEnum<bridetia.klp.protocol.contents_to_contents.ObjectType>(value.type),
				Serial = value.serial,
			};

			return t;
		}

		#endregion

		#endregion
	}
}
