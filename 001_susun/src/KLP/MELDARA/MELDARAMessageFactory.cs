/*
 * Converts room game messages between Thrift packet classes and byte frames, in both directions.
 * Outgoing, each Send_ overload builds or takes a to_room packet, and Send hands it to Serialize.
 * Serialize writes the category and packet type ahead of the Thrift binary body, and Send wraps
 * the frame in a ForwardToRoomContents request for the send delegate. Incoming,
 * DeserializeAndRunCallBack strips the same header and creates an empty from_room packet by
 * category and type. It reads the body into it, and RunCallBack lets the before-callback veto the
 * message, then unpacks the fields into the matching receiver method. The receiver and both
 * delegates are static state set by Initialize and cleared by Release. Until Initialize runs,
 * sends return false and decoded messages are not dispatched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;
using susun.protocol;
using to_room = susun.protocol.to_room;
using from_room = susun.protocol.from_room;

namespace KLP.MELDARA
{
	// Inside namespace KLP the bare name would be KLP.MessageCategory.
	using MessageCategory = susun.protocol.MessageCategory;

	/// <summary>
	/// Every member is static, so all callers share one receiver, one send delegate and one
	/// before-callback. The class works only as a namespace for the send, serialize and dispatch
	/// routines.
	/// </summary>
	public class MELDARAMessageFactory
	{
		/// <summary>
		/// Called by RunCallBack after a packet is decoded and before it reaches the receiver.
		/// Setting _IsContinue to false skips the receiver for that message, yet RunCallBack still
		/// reports success.
		/// </summary>
		public delegate void BeforeRunCallBack(
				susun.protocol.MessageCategory _MELDARACategory, short _FromRoomMsgTy, out bool _IsContinue);
		/// <summary>
		/// Receives the request that Send builds: a ForwardToRoomContents whose ContentsMessage
		/// holds the complete frame, header included.
		/// </summary>
		public delegate void SendKLP(IRequest _iReq);

		/// <summary>
		/// Capacity of the buffer that DeserializeAndRunCallBack copies the body into, after the 4
		/// header bytes. At most this many body bytes are read per frame, and the unused tail of
		/// the buffer stays zero.
		/// </summary>
		private const int ResponceMessageSize	= 512000;
		/// <summary>
		/// Initial capacity of both MemoryStreams in Serialize. Streams created with a capacity are
		/// expandable, so larger bodies still fit and are not cut off at this size.
		/// </summary>
		private const int RequestMessageSize	= 102400;

		/// <summary>
		/// Null until Initialize runs and again after Release. While it is null, every Send_ call
		/// returns false and nothing leaves the client.
		/// </summary>
		private static SendKLP	sSendKLPFunc = null;

		/// <summary>
		/// Target of every dispatched from_room message. While it is null, RunCallBack returns true
		/// after the before-callback without calling anything, so messages are silently dropped.
		/// </summary>
		private static MELDARARecvInterface	sReceiver				= null;
		/// <summary>
		/// Optional. When it is null, RunCallBack goes straight to the receiver check, and no veto
		/// is possible.
		/// </summary>
		private static BeforeRunCallBack sBeforeRunCallBackFunc	= null;



		/// <summary>
		/// Instances hold no state, and every operation is reached through the static members.
		/// </summary>
		public MELDARAMessageFactory()
		{
		}


		/// <summary>
		/// Must run before sending or dispatch works. Calling it again overwrites all three
		/// references, and passing null for any of them disables that part as described at the
		/// fields.
		/// </summary>
		public static void Initialize(
				MELDARARecvInterface	_Interface
				, SendKLP			_SendFunc
				, BeforeRunCallBack	_BeforeRunCallBackFunc
				)
		{
			sReceiver				= _Interface;
			sSendKLPFunc			= _SendFunc;
			sBeforeRunCallBackFunc	= _BeforeRunCallBackFunc;
		}

		/// <summary>
		/// Clears all three references together. After this, sends return false and incoming frames
		/// are still decoded but reach no receiver.
		/// </summary>
		public static void Release()
		{
			sReceiver				= null;
			sSendKLPFunc			= null;
			sBeforeRunCallBackFunc	= null;
		}

		/** Send start*/
		public static	bool	Send_NtfClientStartReady()
		{
			// NtfClientStartReady has no fields set here, so a default-constructed packet is
			// serialized.
			susun.protocol.to_room.NtfClientStartReady lPacket = new susun.protocol.to_room.NtfClientStartReady();

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kNtfClientStartReady)
					, lPacket);
		}
		/// <summary>
		/// Overload taking a ready packet: it is serialized as the caller filled it. A null packet
		/// makes Send return false without sending anything.
		/// </summary>
		public static	bool	Send_NtfClientStartReady(
						susun.protocol.to_room.NtfClientStartReady _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kNtfClientStartReady)
					, _Packet);
		}

		public static	bool	Send_NtfCorrection(
						List<byte> _Cards
						)
		{
			// Every one-field Send_ overload follows this pattern: build a packet, copy the
			// argument into its field, then pass it to Send.
			susun.protocol.to_room.NtfCorrection lPacket = new susun.protocol.to_room.NtfCorrection();

			// Only the list reference is stored, not a copy. Send serializes it before returning,
			// so later changes to the caller's list do not alter the bytes already handed to the
			// send delegate.
			lPacket.Cards =  _Cards;

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kNtfCorrection)
					, lPacket);
		}
		public static	bool	Send_NtfCorrection(
						susun.protocol.to_room.NtfCorrection _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kNtfCorrection)
					, _Packet);
		}

		public static	bool	Send_NtfKingsOrderRun()
		{
			// Parameterless form; the packet goes out with default field values.
			susun.protocol.to_room.NtfKingsOrderRun lPacket = new susun.protocol.to_room.NtfKingsOrderRun();

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kNtfKingsOrderRun)
					, lPacket);
		}
		public static	bool	Send_NtfKingsOrderRun(
						susun.protocol.to_room.NtfKingsOrderRun _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kNtfKingsOrderRun)
					, _Packet);
		}

		public static	bool	Send_ReqCards()
		{
			// The card request carries no arguments. Only the header's type value and the empty
			// body tell the two request kinds apart.
			susun.protocol.to_room.ReqCards lPacket = new susun.protocol.to_room.ReqCards();

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqCards)
					, lPacket);
		}
		public static	bool	Send_ReqCards(
						susun.protocol.to_room.ReqCards _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqCards)
					, _Packet);
		}

		public static	bool	Send_ReqChatEmoticon(
						byte _Emoticon_type
						)
		{
			// The byte is stored unchanged; no range check is made on the emoticon value here.
			susun.protocol.to_room.ReqChatEmoticon lPacket = new susun.protocol.to_room.ReqChatEmoticon();

			lPacket.Emoticon_type =  _Emoticon_type;

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqChatEmoticon)
					, lPacket);
		}
		public static	bool	Send_ReqChatEmoticon(
						susun.protocol.to_room.ReqChatEmoticon _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqChatEmoticon)
					, _Packet);
		}

		public static	bool	Send_ReqDone(
						List<byte> _Sorted_cards
						)
		{
			susun.protocol.to_room.ReqDone lPacket = new susun.protocol.to_room.ReqDone();

			// As with NtfCorrection, the list is serialized during this call. An empty list is
			// still sent, while a null list is left to the Thrift write code.
			lPacket.Sorted_cards =  _Sorted_cards;

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqDone)
					, lPacket);
		}
		public static	bool	Send_ReqDone(
						susun.protocol.to_room.ReqDone _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqDone)
					, _Packet);
		}

		public static	bool	Send_ReqExitCancel()
		{
			// The paired exit requests (cancel and reserve) both send empty packets, differing
			// only in the type value in the header.
			susun.protocol.to_room.ReqExitCancel lPacket = new susun.protocol.to_room.ReqExitCancel();

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqExitCancel)
					, lPacket);
		}
		public static	bool	Send_ReqExitCancel(
						susun.protocol.to_room.ReqExitCancel _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqExitCancel)
					, _Packet);
		}

		public static	bool	Send_ReqExitReserve()
		{
			susun.protocol.to_room.ReqExitReserve lPacket = new susun.protocol.to_room.ReqExitReserve();

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqExitReserve)
					, lPacket);
		}
		public static	bool	Send_ReqExitReserve(
						susun.protocol.to_room.ReqExitReserve _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqExitReserve)
					, _Packet);
		}

		public static	bool	Send_ReqResort()
		{
			// No fields are set, so only the header type identifies the request.
			susun.protocol.to_room.ReqResort lPacket = new susun.protocol.to_room.ReqResort();

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqResort)
					, lPacket);
		}
		public static	bool	Send_ReqResort(
						susun.protocol.to_room.ReqResort _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqResort)
					, _Packet);
		}

		public static	bool	Send_ReqRoomStateDetail()
		{
			// Sent with no fields. The reply is decoded by the kNtfRoomStateDetail family of cases
			// in RunCallBack.
			susun.protocol.to_room.ReqRoomStateDetail lPacket = new susun.protocol.to_room.ReqRoomStateDetail();

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqRoomStateDetail)
					, lPacket);
		}
		public static	bool	Send_ReqRoomStateDetail(
						susun.protocol.to_room.ReqRoomStateDetail _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqRoomStateDetail)
					, _Packet);
		}

		public static	bool	Send_ReqRoomStateSync(
						byte _State
						)
		{
			susun.protocol.to_room.ReqRoomStateSync lPacket = new susun.protocol.to_room.ReqRoomStateSync();

			// The state byte is passed through unchanged; its meaning is set by the to_room
			// protocol, not checked here.
			lPacket.State =  _State;

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqRoomStateSync)
					, lPacket);
		}
		public static	bool	Send_ReqRoomStateSync(
						susun.protocol.to_room.ReqRoomStateSync _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqRoomStateSync)
					, _Packet);
		}

		public static	bool	Send_ReqRynkDone(
						byte _Type
						)
		{
			susun.protocol.to_room.ReqRynkDone lPacket = new susun.protocol.to_room.ReqRynkDone();

			// The byte goes into the packet's Type field without validation.
			lPacket.Type =  _Type;

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqRynkDone)
					, lPacket);
		}
		public static	bool	Send_ReqRynkDone(
						susun.protocol.to_room.ReqRynkDone _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqRynkDone)
					, _Packet);
		}

		public static	bool	Send_ReqTanTool(
						string _Tan_tool_data
						)
		{
			susun.protocol.to_room.ReqTanTool lPacket = new susun.protocol.to_room.ReqTanTool();

			// The string reference is stored as given and written by the Thrift binary protocol
			// inside Send.
			lPacket.Tan_tool_data =  _Tan_tool_data;

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqTanTool)
					, lPacket);
		}
		public static	bool	Send_ReqTanTool(
						susun.protocol.to_room.ReqTanTool _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqTanTool)
					, _Packet);
		}

		public static	bool	Send_ReqUserRoomRecord(
						byte _Player_index
						)
		{
			susun.protocol.to_room.ReqUserRoomRecord lPacket = new susun.protocol.to_room.ReqUserRoomRecord();

			// The player index byte is forwarded unchanged. The matching reply, AnsUserRoomRecord,
			// echoes a Player_index back to the receiver.
			lPacket.Player_index =  _Player_index;

			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqUserRoomRecord)
					, lPacket);
		}
		public static	bool	Send_ReqUserRoomRecord(
						susun.protocol.to_room.ReqUserRoomRecord _Packet
						)
		{
			return	Send((short)(MessageCategory.kToRoom)
					,  (short)(to_room.ToRoomType.kReqUserRoomRecord)
					, _Packet);
		}


		/** Send finish*/

		public static bool	DeserializeAndRunCallBack(byte[] buffer)
		{
			// Frame layout read here: two bytes of category, two bytes of packet type, then the
			// Thrift binary body. It returns false when the stream is already at its end before
			// any of the three reads, or when the category and type name no known packet.
			short lMELDARACategory	= 0;
			short lPacketType	= 0;
			TBase lPacket		= null;

			MemoryStream lReceiveStream = new MemoryStream(buffer);
			lReceiveStream.Position = 0;

			byte[] lBytes = new byte[sizeof(short)];
			// A zero-length buffer ends here with false.
			if (0 == lReceiveStream.Read(lBytes, 0, sizeof(short)))
			{
				return false;
			}
			// Decodes the header field with the host-order counterpart of the GetNetworkBytes call
			// that Serialize uses to write it.
			lMELDARACategory = BytesConversion.GetHostInt16 (lBytes);

			byte[] lType = new byte[sizeof(short)];
			if (0 == lReceiveStream.Read(lType, 0, sizeof(short)))
			{
				return false;
			}
			lPacketType = BytesConversion.GetHostInt16 (lType);

			byte[] lMessage = new byte[ResponceMessageSize];
			// Worked case: a 4-byte buffer holding only the header makes this read return 0, so
			// the method returns false before any packet is created.
			if (0 == lReceiveStream.Read(lMessage, 0, lMessage.Length))
			{
				return false;
			}

			// The fixed-size buffer is wrapped, so the Thrift reader sees the body followed by
			// zero padding up to ResponceMessageSize bytes.
			MemoryStream lStream = new MemoryStream(lMessage);

			// Input-only transport; the output side is null because this path only reads.
			TStreamTransport	lStreamTransport = new TStreamTransport(lStream, null);
			TBinaryProtocol		lProtcol = new TBinaryProtocol(lStreamTransport);

			// Chooses the concrete packet class from the header. Unknown combinations return null
			// and end the call with false before any body parsing.
			lPacket = GetPacketType(lMELDARACategory, lPacketType);

			if (null	==	lPacket)
			{
				return false;
			}

			// Fills the empty packet's fields from the Thrift binary encoding in the body buffer.
			lPacket.Read(lProtcol);

			// The result is RunCallBack's: true when the message was vetoed, had no receiver or
			// was dispatched, and false when it was logged as unknown.
			return	RunCallBack(
					(susun.protocol.MessageCategory)(lMELDARACategory)
					, lPacketType, lPacket);
		}


		/// <summary>
		/// Only the kFromRoom category yields a packet. Frames with any other category, including
		/// to_room frames, return null and are rejected by the caller.
		/// </summary>
		private static	TBase	GetPacketType(short _MsgCategory, short _PacketType)
		{
			switch ((susun.protocol.MessageCategory)(_MsgCategory))
			{
				case MessageCategory.kFromRoom:
					return	GetPacketType_FromRoom((from_room.FromRoomType)_PacketType);
			}
			return null;
		}

		/** Deserialize start*/
		private static bool	RunCallBack(
						susun.protocol.MessageCategory _MsgCategory
						, short _PacketType, TBase _Packet)
		{
			if (null != sBeforeRunCallBackFunc)
			{
				bool lIsContinue = true; ;

				// The callback sees only the category and raw type value, not the decoded packet.
				sBeforeRunCallBackFunc(_MsgCategory, _PacketType, out lIsContinue);
				if (false == lIsContinue)
				{
					// A veto counts as handled, so the caller sees success even though the
					// receiver was not called.
					return	true;
				}
			}
			if (null == sReceiver)
			{
				// Receiver absent: the message is decoded but dropped, and true is still returned.
				return	true;
			}

			switch (_MsgCategory)
			{
				case MessageCategory.kFromRoom:
					{
						switch ((from_room.FromRoomType)(_PacketType))
						{
							case from_room.FromRoomType.kAnsCardsFailed:
								{
									// The cast relies on GetPacketType_FromRoom having created the
									// class that matches the same type value. Every case below
									// uses this pairing.
									from_room.AnsCardsFailed lPacket = _Packet as from_room.AnsCardsFailed;
									sReceiver.OnMELDARA_AnsCardsFailed(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kAnsChatEmoticonFialed:
								{
									from_room.AnsChatEmoticonFialed lPacket = _Packet as from_room.AnsChatEmoticonFialed;
									sReceiver.OnMELDARA_AnsChatEmoticonFialed(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kAnsDoneFailed:
								{
									from_room.AnsDoneFailed lPacket = _Packet as from_room.AnsDoneFailed;
									sReceiver.OnMELDARA_AnsDoneFailed(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kAnsExitCancelFailed:
								{
									from_room.AnsExitCancelFailed lPacket = _Packet as from_room.AnsExitCancelFailed;
									sReceiver.OnMELDARA_AnsExitCancelFailed(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kAnsExitReservFailed:
								{
									from_room.AnsExitReservFailed lPacket = _Packet as from_room.AnsExitReservFailed;
									sReceiver.OnMELDARA_AnsExitReservFailed(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kAnsResortFailed:
								{
									from_room.AnsResortFailed lPacket = _Packet as from_room.AnsResortFailed;
									sReceiver.OnMELDARA_AnsResortFailed(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kAnsTanTool:
								{
									from_room.AnsTanTool lPacket = _Packet as from_room.AnsTanTool;
									sReceiver.OnMELDARA_AnsTanTool(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kAnsUserRoomRecord:
								{
									from_room.AnsUserRoomRecord lPacket = _Packet as from_room.AnsUserRoomRecord;
									// This is the only Ans case that forwards more than a Reason:
									// the record fields plus the Player_index the request named.
									sReceiver.OnMELDARA_AnsUserRoomRecord(
										lPacket.Win_ratio
										, lPacket.Short_gain_gold
										, lPacket.Win_count
										, lPacket.All_kill_count
										, lPacket.Bonus_count
										, lPacket.Special_count
										, lPacket.Player_index);
								}
								break;
							case from_room.FromRoomType.kAnsUserRoomRecordFailed:
								{
									from_room.AnsUserRoomRecordFailed lPacket = _Packet as from_room.AnsUserRoomRecordFailed;
									sReceiver.OnMELDARA_AnsUserRoomRecordFailed(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kNtfCards:
								{
									from_room.NtfCards lPacket = _Packet as from_room.NtfCards;
									sReceiver.OnMELDARA_NtfCards(
										lPacket.Cards
										, lPacket.Mission_hand
										, lPacket.Mission_jokbo
										, lPacket.Mission_multifly);
								}
								break;
							case from_room.FromRoomType.kNtfChatEmoticon:
								{
									from_room.NtfChatEmoticon lPacket = _Packet as from_room.NtfChatEmoticon;
									sReceiver.OnMELDARA_NtfChatEmoticon(
										lPacket.Player_index
										, lPacket.Emoticon_type);
								}
								break;
							case from_room.FromRoomType.kNtfDeal:
								{
									from_room.NtfDeal lPacket = _Packet as from_room.NtfDeal;
									// Deal forwards the player states and cards together with the
									// mission fields and the state end time, in the receiver
									// method's parameter order.
									sReceiver.OnMELDARA_NtfDeal(
										lPacket.Player_state_list
										, lPacket.Cards
										, lPacket.Cur_key_state_end_time
										, lPacket.Mission_hand
										, lPacket.Mission_jokbo
										, lPacket.Mission_multifly);
								}
								break;
							case from_room.FromRoomType.kNtfExitCancelUser:
								{
									from_room.NtfExitCancelUser lPacket = _Packet as from_room.NtfExitCancelUser;
									sReceiver.OnMELDARA_NtfExitCancelUser(
										lPacket.Player_index);
								}
								break;
							case from_room.FromRoomType.kNtfExitReservUser:
								{
									from_room.NtfExitReservUser lPacket = _Packet as from_room.NtfExitReservUser;
									sReceiver.OnMELDARA_NtfExitReservUser(
										lPacket.Player_index);
								}
								break;
							case from_room.FromRoomType.kNtfExitUser:
								{
									from_room.NtfExitUser lPacket = _Packet as from_room.NtfExitUser;
									sReceiver.OnMELDARA_NtfExitUser(
										lPacket.Player_index);
								}
								break;
							case from_room.FromRoomType.kNtfGOC2Point:
								{
									from_room.NtfGOC2Point lPacket = _Packet as from_room.NtfGOC2Point;
									sReceiver.OnMELDARA_NtfGOC2Point(
										lPacket.Point_add);
								}
								break;
							case from_room.FromRoomType.kNtfHandResult:
								{
									from_room.NtfHandResult lPacket = _Packet as from_room.NtfHandResult;
									// Field order here must match the receiver method's
									// parameters. Reordering either side silently passes values
									// into the wrong arguments wherever the types agree.
									sReceiver.OnMELDARA_NtfHandResult(
										lPacket.Other_results
										, lPacket.Cur_key_state_end_time
										, lPacket.Remain_gold
										, lPacket.Level
										, lPacket.Front_result
										, lPacket.Middle_result
										, lPacket.Back_result
										, lPacket.All_kill_player_index
										, lPacket.Bankruptcy_hand);
								}
								break;
							case from_room.FromRoomType.kNtfHotTimePlayCount:
								{
									from_room.NtfHotTimePlayCount lPacket = _Packet as from_room.NtfHotTimePlayCount;
									sReceiver.OnMELDARA_NtfHotTimePlayCount(
										lPacket.Play_count);
								}
								break;
							case from_room.FromRoomType.kNtfHotTimeStart:
								{
									from_room.NtfHotTimeStart lPacket = _Packet as from_room.NtfHotTimeStart;
									sReceiver.OnMELDARA_NtfHotTimeStart(
										lPacket.Reward_play_count);
								}
								break;
							case from_room.FromRoomType.kNtfHotTimeStop:
								{
									// No payload is forwarded, so the packet is not cast. The same
									// applies to the other parameterless notifications below.
									sReceiver.OnMELDARA_NtfHotTimeStop();
								}
								break;
							case from_room.FromRoomType.kNtfJoinUser:
								{
									from_room.NtfJoinUser lPacket = _Packet as from_room.NtfJoinUser;
									sReceiver.OnMELDARA_NtfJoinUser(
										lPacket.Player);
								}
								break;
							case from_room.FromRoomType.kNtfJoinUserForNew:
								{
									from_room.NtfJoinUserForNew lPacket = _Packet as from_room.NtfJoinUserForNew;
									sReceiver.OnMELDARA_NtfJoinUserForNew(
										lPacket.Player);
								}
								break;
							case from_room.FromRoomType.kNtfKickOutInfomation:
								{
									from_room.NtfKickOutInfomation lPacket = _Packet as from_room.NtfKickOutInfomation;
									sReceiver.OnMELDARA_NtfKickOutInfomation(
										lPacket.Reason);
								}
								break;
							case from_room.FromRoomType.kNtfKingsOrderInfo:
								{
									from_room.NtfKingsOrderInfo lPacket = _Packet as from_room.NtfKingsOrderInfo;
									sReceiver.OnMELDARA_NtfKingsOrderInfo(
										lPacket.Condition_cnt
										, lPacket.State);
								}
								break;
							case from_room.FromRoomType.kNtfLastFiveSec:
								{
									sReceiver.OnMELDARA_NtfLastFiveSec();
								}
								break;
							case from_room.FromRoomType.kNtfPlaying:
								{
									sReceiver.OnMELDARA_NtfPlaying();
								}
								break;
							case from_room.FromRoomType.kNtfRankerUpdate:
								{
									from_room.NtfRankerUpdate lPacket = _Packet as from_room.NtfRankerUpdate;
									sReceiver.OnMELDARA_NtfRankerUpdate(
										lPacket.Gsn
										, lPacket.Rank);
								}
								break;
							case from_room.FromRoomType.kNtfRefillSuccess:
								{
									from_room.NtfRefillSuccess lPacket = _Packet as from_room.NtfRefillSuccess;
									sReceiver.OnMELDARA_NtfRefillSuccess(
										lPacket.Short_gold
										, lPacket.Player_index);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateDetail:
								{
									from_room.NtfRoomStateDetail lPacket = _Packet as from_room.NtfRoomStateDetail;
									// The four RoomStateDetail variants pass the same core fields.
									// The WithCards forms add Cards and the three mission fields,
									// and the ForNew forms call separate receiver methods with the
									// same argument lists.
									sReceiver.OnMELDARA_NtfRoomStateDetail(
										lPacket.Players
										, lPacket.Cur_key_state_end_time
										, lPacket.Cur_server_time
										, lPacket.Room_number
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Max_user
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count
										, lPacket.Is_mission);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateDetailForNew:
								{
									from_room.NtfRoomStateDetailForNew lPacket = _Packet as from_room.NtfRoomStateDetailForNew;
									sReceiver.OnMELDARA_NtfRoomStateDetailForNew(
										lPacket.Players
										, lPacket.Cur_key_state_end_time
										, lPacket.Cur_server_time
										, lPacket.Room_number
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Max_user
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count
										, lPacket.Is_mission);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateDetailWithCards:
								{
									from_room.NtfRoomStateDetailWithCards lPacket = _Packet as from_room.NtfRoomStateDetailWithCards;
									sReceiver.OnMELDARA_NtfRoomStateDetailWithCards(
										lPacket.Players
										, lPacket.Cards
										, lPacket.Cur_key_state_end_time
										, lPacket.Cur_server_time
										, lPacket.Room_number
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Max_user
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count
										, lPacket.Mission_hand
										, lPacket.Mission_jokbo
										, lPacket.Mission_multifly
										, lPacket.Is_mission);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateDetailWithCardsForNew:
								{
									from_room.NtfRoomStateDetailWithCardsForNew lPacket = _Packet as from_room.NtfRoomStateDetailWithCardsForNew;
									sReceiver.OnMELDARA_NtfRoomStateDetailWithCardsForNew(
										lPacket.Players
										, lPacket.Cards
										, lPacket.Cur_key_state_end_time
										, lPacket.Cur_server_time
										, lPacket.Room_number
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Max_user
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count
										, lPacket.Mission_hand
										, lPacket.Mission_jokbo
										, lPacket.Mission_multifly
										, lPacket.Is_mission);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateSync:
								{
									from_room.NtfRoomStateSync lPacket = _Packet as from_room.NtfRoomStateSync;
									// The Sync variants carry fewer fields than Detail: no server
									// time, room number, max user or mission flag.
									sReceiver.OnMELDARA_NtfRoomStateSync(
										lPacket.Players
										, lPacket.Cur_key_state_end_time
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateSyncForNew:
								{
									from_room.NtfRoomStateSyncForNew lPacket = _Packet as from_room.NtfRoomStateSyncForNew;
									sReceiver.OnMELDARA_NtfRoomStateSyncForNew(
										lPacket.Players
										, lPacket.Cur_key_state_end_time
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateSyncWithCards:
								{
									from_room.NtfRoomStateSyncWithCards lPacket = _Packet as from_room.NtfRoomStateSyncWithCards;
									sReceiver.OnMELDARA_NtfRoomStateSyncWithCards(
										lPacket.Players
										, lPacket.Cards
										, lPacket.Cur_key_state_end_time
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count
										, lPacket.Mission_hand
										, lPacket.Mission_jokbo
										, lPacket.Mission_multifly);
								}
								break;
							case from_room.FromRoomType.kNtfRoomStateSyncWithCardsForNew:
								{
									from_room.NtfRoomStateSyncWithCardsForNew lPacket = _Packet as from_room.NtfRoomStateSyncWithCardsForNew;
									sReceiver.OnMELDARA_NtfRoomStateSyncWithCardsForNew(
										lPacket.Players
										, lPacket.Cards
										, lPacket.Cur_key_state_end_time
										, lPacket.Short_gold
										, lPacket.Level
										, lPacket.Player_index
										, lPacket.Player_state
										, lPacket.Game_state
										, lPacket.Is_hot_time
										, lPacket.Hot_time_reward_count
										, lPacket.Hot_time_play_count
										, lPacket.Mission_hand
										, lPacket.Mission_jokbo
										, lPacket.Mission_multifly);
								}
								break;
							case from_room.FromRoomType.kNtfRoomUserWait:
								{
									sReceiver.OnMELDARA_NtfRoomUserWait();
								}
								break;
							case from_room.FromRoomType.kNtfSpecialHandResult:
								{
									from_room.NtfSpecialHandResult lPacket = _Packet as from_room.NtfSpecialHandResult;
									// The special-hand result carries per-player arrays for gold
									// and levels instead of the per-line results used by
									// NtfHandResult.
									sReceiver.OnMELDARA_NtfSpecialHandResult(
										lPacket.Player_remain_golds
										, lPacket.Player_levels
										, lPacket.Cards
										, lPacket.Cur_key_state_end_time
										, lPacket.Winner_add_gold
										, lPacket.Jokbo_type
										, lPacket.Winner_index);
								}
								break;
							case from_room.FromRoomType.kNtfStartReady:
								{
									from_room.NtfStartReady lPacket = _Packet as from_room.NtfStartReady;
									sReceiver.OnMELDARA_NtfStartReady(
										lPacket.Curr_server_time);
								}
								break;
							case from_room.FromRoomType.kNtfUserDone:
								{
									from_room.NtfUserDone lPacket = _Packet as from_room.NtfUserDone;
									sReceiver.OnMELDARA_NtfUserDone(
										lPacket.Player_index);
								}
								break;
							case from_room.FromRoomType.kNtfUserResort:
								{
									from_room.NtfUserResort lPacket = _Packet as from_room.NtfUserResort;
									sReceiver.OnMELDARA_NtfUserResort(
										lPacket.Player_index);
								}
								break;


							default:
								// A type value with no case here is logged with a dump of the
								// packet and reported as failure.
								Debug.LogError(String.Format("Unknown susun_from_room_Message : {0}", DumpingMessage.Dump(_Packet)));
								return false;
						}
					}
					break;

				default:
					// Any category besides kFromRoom ends here with a log entry and false.
					Debug.LogError(String.Format("Unknown MELDARACategory : {0}", DumpingMessage.Dump(_Packet)));
					return false;
			}

			return true;
		}


		/// <summary>
		/// Returns a new, empty instance on each call, so decoded messages never share a packet
		/// object. Unknown type values return null.
		/// </summary>
		private static TBase GetPacketType_FromRoom(from_room.FromRoomType _PacketType)
		{
			switch (_PacketType)
			{
				case from_room.FromRoomType.kAnsCardsFailed:
					return	new from_room.AnsCardsFailed();
				case from_room.FromRoomType.kAnsChatEmoticonFialed:
					return	new from_room.AnsChatEmoticonFialed();
				case from_room.FromRoomType.kAnsDoneFailed:
					return	new from_room.AnsDoneFailed();
				case from_room.FromRoomType.kAnsExitCancelFailed:
					return	new from_room.AnsExitCancelFailed();
				case from_room.FromRoomType.kAnsExitReservFailed:
					return	new from_room.AnsExitReservFailed();
				case from_room.FromRoomType.kAnsResortFailed:
					return	new from_room.AnsResortFailed();
				case from_room.FromRoomType.kAnsTanTool:
					return	new from_room.AnsTanTool();
				case from_room.FromRoomType.kAnsUserRoomRecord:
					return	new from_room.AnsUserRoomRecord();
				case from_room.FromRoomType.kAnsUserRoomRecordFailed:
					return	new from_room.AnsUserRoomRecordFailed();
				case from_room.FromRoomType.kNtfCards:
					return	new from_room.NtfCards();
				case from_room.FromRoomType.kNtfChatEmoticon:
					return	new from_room.NtfChatEmoticon();
				case from_room.FromRoomType.kNtfDeal:
					return	new from_room.NtfDeal();
				case from_room.FromRoomType.kNtfExitCancelUser:
					return	new from_room.NtfExitCancelUser();
				case from_room.FromRoomType.kNtfExitReservUser:
					return	new from_room.NtfExitReservUser();
				case from_room.FromRoomType.kNtfExitUser:
					return	new from_room.NtfExitUser();
				case from_room.FromRoomType.kNtfGOC2Point:
					return	new from_room.NtfGOC2Point();
				case from_room.FromRoomType.kNtfHandResult:
					return	new from_room.NtfHandResult();
				case from_room.FromRoomType.kNtfHotTimePlayCount:
					return	new from_room.NtfHotTimePlayCount();
				case from_room.FromRoomType.kNtfHotTimeStart:
					return	new from_room.NtfHotTimeStart();
				case from_room.FromRoomType.kNtfHotTimeStop:
					return	new from_room.NtfHotTimeStop();
				case from_room.FromRoomType.kNtfJoinUser:
					return	new from_room.NtfJoinUser();
				case from_room.FromRoomType.kNtfJoinUserForNew:
					return	new from_room.NtfJoinUserForNew();
				case from_room.FromRoomType.kNtfKickOutInfomation:
					return	new from_room.NtfKickOutInfomation();
				case from_room.FromRoomType.kNtfKingsOrderInfo:
					return	new from_room.NtfKingsOrderInfo();
				case from_room.FromRoomType.kNtfLastFiveSec:
					return	new from_room.NtfLastFiveSec();
				case from_room.FromRoomType.kNtfPlaying:
					return	new from_room.NtfPlaying();
				case from_room.FromRoomType.kNtfRankerUpdate:
					return	new from_room.NtfRankerUpdate();
				case from_room.FromRoomType.kNtfRefillSuccess:
					return	new from_room.NtfRefillSuccess();
				case from_room.FromRoomType.kNtfRoomStateDetail:
					return	new from_room.NtfRoomStateDetail();
				case from_room.FromRoomType.kNtfRoomStateDetailForNew:
					return	new from_room.NtfRoomStateDetailForNew();
				case from_room.FromRoomType.kNtfRoomStateDetailWithCards:
					return	new from_room.NtfRoomStateDetailWithCards();
				case from_room.FromRoomType.kNtfRoomStateDetailWithCardsForNew:
					return	new from_room.NtfRoomStateDetailWithCardsForNew();
				case from_room.FromRoomType.kNtfRoomStateSync:
					return	new from_room.NtfRoomStateSync();
				case from_room.FromRoomType.kNtfRoomStateSyncForNew:
					return	new from_room.NtfRoomStateSyncForNew();
				case from_room.FromRoomType.kNtfRoomStateSyncWithCards:
					return	new from_room.NtfRoomStateSyncWithCards();
				case from_room.FromRoomType.kNtfRoomStateSyncWithCardsForNew:
					return	new from_room.NtfRoomStateSyncWithCardsForNew();
				case from_room.FromRoomType.kNtfRoomUserWait:
					return	new from_room.NtfRoomUserWait();
				case from_room.FromRoomType.kNtfSpecialHandResult:
					return	new from_room.NtfSpecialHandResult();
				case from_room.FromRoomType.kNtfStartReady:
					return	new from_room.NtfStartReady();
				case from_room.FromRoomType.kNtfUserDone:
					return	new from_room.NtfUserDone();
				case from_room.FromRoomType.kNtfUserResort:
					return	new from_room.NtfUserResort();

				default:
					return null;
			}
		}

		/** Deserialize finish*/

		/** Send start*/

		static bool	Serialize(
					short _MsgCategory
					, short _PacketType, TBase Message, out byte[] MELDARA_Message)
		{
			MemoryStream	lStream			= new MemoryStream(RequestMessageSize);
			// Output-only transport; the Thrift writer appends the body to lStream.
			TStreamTransport	lStreamTransport= new TStreamTransport(null, lStream);
			TBinaryProtocol		lProtcol		= new TBinaryProtocol(lStreamTransport);

			// Assigned first so that every early return leaves the out value null.
			MELDARA_Message = null;

			if (null == Message)
			{
				return	false;
			}

			Message.Write(lProtcol);


			// Sized after writing, so the buffer holds exactly the body bytes.
			byte[]	lBuffer = new byte[lStream.Length];

			MemoryStream	lSendStream	= new MemoryStream(RequestMessageSize);

			{
				// Writing left the position at the end. Without this rewind the Read below returns
				// 0, and every send would fail.
				lStream.Position = 0;

				// A body that produced no bytes is treated as a failure.
				if (0 >= lStream.Read(lBuffer, 0, lBuffer.Length))
				{
					return	false;
				}
			}

			//	MELDARA_Category
			{
				// The category is written first, because DeserializeAndRunCallBack reads the
				// category before the type.
				byte[] lBytes = BytesConversion.GetNetworkBytes(_MsgCategory);
				lSendStream.Write(lBytes, 0, lBytes.Length);
			}

			//	Packet_Type
			{
				byte[] lBytes = BytesConversion.GetNetworkBytes(_PacketType);
				lSendStream.Write(lBytes, 0, lBytes.Length);
			}

			//	Message
			{
				// The body follows the 4-byte header directly, with no length prefix; the
				// receiving side takes the remaining bytes as the body.
				lSendStream.Write(lBuffer, 0, lBuffer.Length);
			}


			//	byte[]으로 변환.
			lSendStream.Position = 0;
			// ToArray copies the stream's whole content regardless of Position, giving an array
			// exactly as long as header plus body.
			MELDARA_Message = lSendStream.ToArray();

			return	true;
		}

		/// <summary>
		/// Returns false for a null packet, before Initialize has set the send delegate, or when
		/// serialization fails. True means the request was handed to the delegate, not that it was
		/// delivered.
		/// </summary>
		static bool	Send(short _MsgCategory, short _PacketType, TBase _Packet)
		{
			if (null	==	_Packet
			||	null	==	sSendKLPFunc)
			{
				return	false;
			}

			byte[] lPacket;
			if (false == Serialize(_MsgCategory, _PacketType, _Packet, out lPacket))
			{
				return	false;
			}

			// The whole frame, header included, travels as the ContentsMessage of a
			// ForwardToRoomContents request.
			ForwardToRoomContents lReq = new ForwardToRoomContents();
			lReq.ContentsMessage = lPacket;

			// Called synchronously; whatever the delegate does with the request happens before
			// Send returns true.
			sSendKLPFunc(lReq);
			return	true;
		}

		/** Send finish*/
	} // class MELDARAMessageFactory
} // Namespace KLP.MELDARA
