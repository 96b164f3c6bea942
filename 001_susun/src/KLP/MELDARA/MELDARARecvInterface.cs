/*
 * Declares the callbacks a receiver of decoded room messages must implement; every method has to
 * be provided, even for messages the receiver ignores. OnMELDARA_Ans methods answer a request this
 * client made, and most of them carry only a failure reason byte. OnMELDARA_Ntf methods are pushed
 * by the server. Several notifications come in pairs that differ only in the player type,
 * PlayerInfo or PlayerForNew, so a handler change usually has to be made to both.
 */
using System.Collections.Generic;
using susun.protocol;

namespace KLP.MELDARA
{
	/// <summary>
	/// Receives the room notifications that MELDARAMessageFactory decodes, one method a message
	/// type, with the message's fields in field order.
	/// </summary>
	public interface MELDARARecvInterface
	{
		/// <summary>
		/// Each failed answer carries only the reason byte and no copy of the request, so the
		/// receiver has to remember what it asked for in order to react.
		/// </summary>
		void OnMELDARA_AnsCardsFailed(byte _Reason);
		void OnMELDARA_AnsChatEmoticonFialed(byte _Reason);
		void OnMELDARA_AnsDoneFailed(byte _Reason);
		void OnMELDARA_AnsExitCancelFailed(byte _Reason);
		void OnMELDARA_AnsExitReservFailed(byte _Reason);
		void OnMELDARA_AnsResortFailed(byte _Reason);
		/// <summary>
		/// Like the failed answers, this one carries only a reason byte, even though its name has
		/// no Failed suffix.
		/// </summary>
		void OnMELDARA_AnsTanTool(byte _Reason);
		/// <summary>
		/// The room record gives the player index last, after the stats, so the final argument
		/// tells whose record it is.
		/// </summary>
		void OnMELDARA_AnsUserRoomRecord(double _Win_ratio, ShortGold _Short_gain_gold, short _Win_count, short _All_kill_count, short _Bonus_count, short _Special_count, byte _Player_index);
		void OnMELDARA_AnsUserRoomRecordFailed(byte _Reason);
		/// <summary>
		/// NtfCards, NtfDeal and the WithCards room states all end with the same three mission
		/// bytes, in the same order, so one helper can handle that part for all of them.
		/// </summary>
		void OnMELDARA_NtfCards(List<byte> _Cards, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly);
		void OnMELDARA_NtfChatEmoticon(byte _Player_index, byte _Emoticon_type);
		/// <summary>
		/// The deal carries no server time of its own. _Cur_key_state_end_time is an int, like the
		/// server times that NtfRoomStateDetail and NtfStartReady send.
		/// </summary>
		void OnMELDARA_NtfDeal(List<byte> _Player_state_list, List<byte> _Cards, int _Cur_key_state_end_time, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly);
		void OnMELDARA_NtfExitCancelUser(byte _Player_index);
		void OnMELDARA_NtfExitReservUser(byte _Player_index);
		void OnMELDARA_NtfExitUser(byte _Player_index);
		void OnMELDARA_NtfGOC2Point(short _Point_add);
		/// <summary>
		/// The player's own outcome arrives split into front, middle and back results. The other
		/// players' outcomes come as PlayerGameResultInfo items that hold the same three parts.
		/// </summary>
		void OnMELDARA_NtfHandResult(List<PlayerGameResultInfo> _Other_results, int _Cur_key_state_end_time, ShortGold _Remain_gold, short _Level, ShortGold _Front_result, ShortGold _Middle_result, ShortGold _Back_result, byte _All_kill_player_index, byte _Bankruptcy_hand);
		void OnMELDARA_NtfHotTimePlayCount(byte _Play_count);
		void OnMELDARA_NtfHotTimeStart(byte _Reward_play_count);
		/// <summary>
		/// Several notifications carry no data; the call itself is the event.
		/// </summary>
		void OnMELDARA_NtfHotTimeStop();
		/// <summary>
		/// JoinUser and JoinUserForNew differ only in the player type, and the same split repeats
		/// for each room state message below.
		/// </summary>
		void OnMELDARA_NtfJoinUser(PlayerInfo _Player);
		void OnMELDARA_NtfJoinUserForNew(PlayerForNew _Player);
		void OnMELDARA_NtfKickOutInfomation(byte _Reason);
		void OnMELDARA_NtfKingsOrderInfo(byte _Condition_cnt, byte _State);
		void OnMELDARA_NtfLastFiveSec();
		void OnMELDARA_NtfPlaying();
		void OnMELDARA_NtfRankerUpdate(long _Gsn, byte _Rank);
		void OnMELDARA_NtfRefillSuccess(ShortGold _Short_gold, byte _Player_index);
		/// <summary>
		/// The Detail forms add _Cur_server_time, _Room_number, _Max_user and _Is_mission to what
		/// the Sync forms send. The WithCards forms add the hand cards and the three mission bytes.
		/// </summary>
		void OnMELDARA_NtfRoomStateDetail(List<PlayerInfo> _Players, int _Cur_key_state_end_time, int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Is_mission);
		void OnMELDARA_NtfRoomStateDetailForNew(List<PlayerForNew> _Players, int _Cur_key_state_end_time, int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Is_mission);
		void OnMELDARA_NtfRoomStateDetailWithCards(List<PlayerInfo> _Players, List<byte> _Cards, int _Cur_key_state_end_time, int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly, byte _Is_mission);
		void OnMELDARA_NtfRoomStateDetailWithCardsForNew(List<PlayerForNew> _Players, List<byte> _Cards, int _Cur_key_state_end_time, int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly, byte _Is_mission);
		void OnMELDARA_NtfRoomStateSync(List<PlayerInfo> _Players, int _Cur_key_state_end_time, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count);
		void OnMELDARA_NtfRoomStateSyncForNew(List<PlayerForNew> _Players, int _Cur_key_state_end_time, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count);
		void OnMELDARA_NtfRoomStateSyncWithCards(List<PlayerInfo> _Players, List<byte> _Cards, int _Cur_key_state_end_time, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly);
		void OnMELDARA_NtfRoomStateSyncWithCardsForNew(List<PlayerForNew> _Players, List<byte> _Cards, int _Cur_key_state_end_time, ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly);
		void OnMELDARA_NtfRoomUserWait();
		/// <summary>
		/// The special hand result keys each player's remaining gold and level by the player index
		/// byte, unlike the result list in NtfHandResult.
		/// </summary>
		void OnMELDARA_NtfSpecialHandResult(Dictionary<byte, ShortGold> _Player_remain_golds, Dictionary<byte, short> _Player_levels, List<byte> _Cards, int _Cur_key_state_end_time, ShortGold _Winner_add_gold, byte _Jokbo_type, byte _Winner_index);
		void OnMELDARA_NtfStartReady(int _Curr_server_time);
		void OnMELDARA_NtfUserDone(byte _Player_index);
		void OnMELDARA_NtfUserResort(byte _Player_index);
	}
}
