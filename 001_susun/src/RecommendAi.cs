/*
 * Splits a hand of GameDefines.CardRankCount.ElementsCount cards into three lines, front, middle
 * and back, keyed 0, 1 and 2 in sorted_cards_, and records the hand name reached on each line.
 * set_recommend_card_list is the entry point. It builds a working pool of CardInfo objects and
 * tries the special whole-hand patterns in a fixed priority order. If none matches, a greedy pass
 * pulls the strongest hands out of the pool, filling lines from the back forward. Placement
 * helpers such as insert_recommend_card and insert_recommend_card_list also delete each placed
 * card from the shared pool sorting_temp_all_cards_, so later checks only see what is left. The
 * getters return the instance's own collections, which the next successful set call clears and
 * refills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Keeps all per-call state in fields, so one instance serves one recommendation at a time.
/// </summary>
public class RecommendAi {

	// 일반 족보에 사용되는 변수들
	readonly int CARD_COUNT_1 					= 1;
	readonly int CARD_COUNT_2 					= 2;
	readonly int CARD_COUNT_3 					= 3;
	readonly int CARD_COUNT_4 					= 4;
	readonly int CARD_COUNT_5 					= 5;
	/// <summary>
	/// Rank index used for the five. The mountain check in both straight scanners pairs ranks 3
	/// down to 0 with the ace at this index, and get_big_card_from_straight looks for it.
	/// </summary>
	readonly int CARD_NUM_5_INDEX				= 3;
	/// <summary>
	/// Offsets into the flattened result: front takes indexes 0-2, middle 3-7, back 8 onward.
	/// set_jokbo and do_super_sort reuse these numbers as thresholds on how many cards are still
	/// unplaced.
	/// </summary>
	readonly int FRONT_HAND_END_COUNT			= 3;
	readonly int MIDDLE_HAND_END_COUNT			= 8;

	// 특수 족보에 사용되는 변수들
	readonly int THREE_CARD_PAIR_COUNT			= 3;
	readonly int FOUR_THREE_CARD_COUNT			= 4;
	readonly int FOUR_CARD_PAIR_COUNT			= 4;
	readonly int PAIR_CARD_COUNT				= 2;
	readonly int SIX_PAIR_COUNT					= 6;	
	readonly int THREE_STRAIGHT_COUNT			= 3;
	readonly int FRONT_FLUSH_CARD_COUNT			= 3;
	readonly int MID_BACK_FLUSH_CARD_COUNT		= 5;
	readonly int THREE_FLUSH_3CARD_COUNT		= 1;
	readonly int THREE_FLUSH_5CARD_COUNT		= 2;

	/// <summary>
	/// BadArrange means not decided yet. After a normal sort any line still at BadArrange becomes
	/// HighCard, while special_jokbo_ stays BadArrange unless a special pattern matched.
	/// </summary>
	GameDefines.HandsName front_jokbo_			= GameDefines.HandsName.BadArrange;
	GameDefines.HandsName middle_jokbo_			= GameDefines.HandsName.BadArrange;
	GameDefines.HandsName back_jokbo_			= GameDefines.HandsName.BadArrange;
	GameDefines.HandsName special_jokbo_		= GameDefines.HandsName.BadArrange;

	/// <summary>
	/// Flat copy of the lines in front, middle, back order, filled by copy_to_result_card_index.
	/// </summary>
	List<GameDefines.CardInfo> result_card_index_ = new List<GameDefines.CardInfo>();		
	/// <summary>
	/// Working pool of unplaced cards; its Count tells set_jokbo and do_super_sort how far the
	/// split has gone.
	/// </summary>
	List<GameDefines.CardInfo> sorting_temp_all_cards_ = new List<GameDefines.CardInfo>();
	/// <summary>
	/// Keys match get_recommended_jokbo: 0 front, 1 middle, 2 back. Some steps replace a whole line
	/// with another list object instead of appending to it.
	/// </summary>
	Dictionary<int, List<GameDefines.CardInfo>> sorted_cards_ = new Dictionary<int, List<GameDefines.CardInfo>>();	

	#region public	
	public void		set_recommend_card_list( Dictionary<int, List<GameDefines.CardInfo>> _targetUserDeck )
	{
		List<byte> tempRankCardIndexList = CardIndexConvertor.Instance.DicToArrayList(_targetUserDeck);

		// Checked before reset_data, so a deck of the wrong size leaves the previous split and
		// hand names readable.
		if( GameDefines.CardRankCount.ElementsCount != tempRankCardIndexList.Count )
		{
			return;
		}

		reset_data();
	
		// All three keys must exist before any check runs, because placements index sorted_cards_
		// by 0, 1 or 2 directly.
		sorted_cards_.Add(0, new List<GameDefines.CardInfo>());
		sorted_cards_.Add(1, new List<GameDefines.CardInfo>());
		sorted_cards_.Add(2, new List<GameDefines.CardInfo>());

		// Each byte index becomes a CardInfo whose cardOrder and cardShape drive all later
		// grouping.
		for (int i = 0; i < GameDefines.CardRankCount.ElementsCount; ++i)
		{
			int cardindex = tempRankCardIndexList[i];

			GameDefines.CardInfo card = new GameDefines.CardInfo(cardindex);

			sorting_temp_all_cards_.Add(card);
		}

		// 0. 특수족보 확인
		if( false == try_special_hand_sort() )
		{
			// 1. 강한 족보 순으로 뒤에서부터. 처리한다.
			do_super_sort();
		}

		// 3. 복사.		
		copy_to_result_card_index();

		// 4. 검증.
		if( GameDefines.CardRankCount.ElementsCount != result_card_index_.Count )
		{
			return;
		}	
	}

	/// <summary>
	/// sorted_cards_ is emptied of its keys entirely, so the caller must add the three lines again
	/// before any placement.
	/// </summary>
	void reset_data()
	{
		front_jokbo_ = GameDefines.HandsName.BadArrange;
		middle_jokbo_ = GameDefines.HandsName.BadArrange;
		back_jokbo_ = GameDefines.HandsName.BadArrange;
		special_jokbo_ = GameDefines.HandsName.BadArrange;

		sorting_temp_all_cards_.Clear();
		result_card_index_.Clear();

		sorted_cards_.Clear();
	}

	/// <summary>
	/// Returns the live field, not a copy; a count other than ElementsCount is logged but the list
	/// is still returned.
	/// </summary>
	public List<GameDefines.CardInfo> 	get_recommend_card_index()
	{
		if( GameDefines.CardRankCount.ElementsCount != result_card_index_.Count )
		{
			GOSLog.LogError("Recommend Card Count Error! Cnt:" + result_card_index_.Count);
		}
		return result_card_index_;
	}


	/// <summary>
	/// Returns the live dictionary, which the next successful set call clears and refills.
	/// </summary>
	public Dictionary<int, List<GameDefines.CardInfo>> get_recommend_card_list()
	{
		return sorted_cards_;
	}




	/// <summary>
	/// 0, 1 and 2 select front, middle and back, 3 the special pattern; any other value gives
	/// BadArrange.
	/// </summary>
	public GameDefines.HandsName 	get_recommended_jokbo(int _handType)
	{
		switch( _handType )
		{
			case 0: return front_jokbo_;
			case 1: return middle_jokbo_;
			case 2: return back_jokbo_;
			case 3: return special_jokbo_;
			default: return GameDefines.HandsName.BadArrange;
		}
	}

	public void			get_recommended_all_jokbo( out GameDefines.HandsName _ret_front, out GameDefines.HandsName _ret_middle, out GameDefines.HandsName _ret_back, out GameDefines.HandsName _ret_special )
	{
		_ret_front = front_jokbo_;
		_ret_middle = middle_jokbo_;
		_ret_back = back_jokbo_;
		_ret_special = special_jokbo_;
	}
	#endregion

	#region special_hand
	/// <summary>
	/// Stops at the first match, from royal dragon down to three flushes. Each check only changes
	/// sorted_cards_ and the pool when it returns true, so a false result leaves the state intact
	/// for do_super_sort.
	/// </summary>
	bool try_special_hand_sort()
	{
		if( true == check_special_royal_dragon()	)	return true;
		if( true == check_special_dragon()			)	return true;
		if( true == check_special_four_thrice()		)	return true;
		if( true == check_special_six_pairs()		)	return true;
		if( true == check_special_three_straights()	)	return true;
		if( true == check_special_three_flushes()	)	return true;

		return false;
	}
	#endregion

	#region normal_hand
	/// <summary>
	/// Strongest hand types are checked first, and each found group takes the first empty line from
	/// the back. Straight flush runs on the full pool; the other five-card checks need at least
	/// MIDDLE_HAND_END_COUNT unplaced cards, which is enough for a five-card line plus the
	/// three-card front.
	/// </summary>
	void do_super_sort() {

		// 11. 스트레이트 플러쉬
		check_straight_flush(sorting_temp_all_cards_);


		// 아직 경우의 수가 끝나지 않았으면 다음 족보
		if (sorting_temp_all_cards_.Count >= MIDDLE_HAND_END_COUNT)
		{

			// 8. 포카드 체크
			check_four_card(sorting_temp_all_cards_);
		}

		if (sorting_temp_all_cards_.Count >= MIDDLE_HAND_END_COUNT)
		{
			// 7. 풀 하우스
			check_full_house(sorting_temp_all_cards_);
		}

		if (sorting_temp_all_cards_.Count >= MIDDLE_HAND_END_COUNT)
		{
			// 6. 플러쉬
			check_flush(sorting_temp_all_cards_);
		}

		if (sorting_temp_all_cards_.Count >= MIDDLE_HAND_END_COUNT)
		{
			// 5. 스트레이트
			check_straight(sorting_temp_all_cards_);
		}

		// Triples and pairs still fit while at least the front's three cards are unplaced.
		if (sorting_temp_all_cards_.Count >= FRONT_HAND_END_COUNT)
		{
			// 3. 트리플
			check_triple(sorting_temp_all_cards_);
		}


		if (sorting_temp_all_cards_.Count >= FRONT_HAND_END_COUNT)
		{
			// 2. 투페어, 원페어
			check_pairs(sorting_temp_all_cards_);
		}

		// 10. 정리
		recommend_remain_cards(sorting_temp_all_cards_);
	}


	/// <summary>
	/// With exactly three leftovers and an empty front, the front takes them as they are. Otherwise
	/// the highest leftover seeds an empty middle, the next highest seeds an empty front, and
	/// insert_recommend_left_card deals the rest. Lines without a hand name then become HighCard.
	/// </summary>
	void recommend_remain_cards(List<GameDefines.CardInfo> all_cards) {
		if (sorting_temp_all_cards_.Count > 0) {

			bool is_front_filled = false;

			// . 남은 폐 관련 처리
			if (sorting_temp_all_cards_.Count == FRONT_HAND_END_COUNT) {
				if (sorted_cards_[0].Count == 0) {
					// Assigns the pool list object itself as the front line rather than copying
					// its cards.
					sorted_cards_[0] = sorting_temp_all_cards_;
					is_front_filled = true;
				}
			}

			if (false == is_front_filled) {
				if (sorting_temp_all_cards_.Count > FRONT_HAND_END_COUNT) {
					// The sort is in place, so when more than three cards remain the last element
					// is the highest card.
					sorting_temp_all_cards_ = sort_hand_list(sorting_temp_all_cards_);
				}

				// 중패
				if (sorted_cards_[1].Count == 0) {
					// insert_recommend_card also deletes this card from the pool, so the front
					// lookup below gets the next highest.
					GameDefines.CardInfo card = sorting_temp_all_cards_[sorting_temp_all_cards_.Count - 1];
					insert_recommend_card(ref sorting_temp_all_cards_, card, 1);
				}

				// 앞패
				if (sorted_cards_[0].Count == 0) {
					GameDefines.CardInfo card = sorting_temp_all_cards_[sorting_temp_all_cards_.Count - 1];
					insert_recommend_card(ref sorting_temp_all_cards_, card, 0);
				}

				// 뒷패
				insert_recommend_left_card(ref sorting_temp_all_cards_);
			}
		}


		if (back_jokbo_ == GameDefines.HandsName.BadArrange) {
			back_jokbo_ = GameDefines.HandsName.HighCard;
		}

		if (middle_jokbo_ == GameDefines.HandsName.BadArrange) {
			middle_jokbo_ = GameDefines.HandsName.HighCard;
		}

		if (front_jokbo_ == GameDefines.HandsName.BadArrange) {
			front_jokbo_ = GameDefines.HandsName.HighCard;
		}
	}


	/// <summary>
	/// Appends the card to the line, then deletes the card with the same order and shape from the
	/// pool.
	/// </summary>
	void insert_recommend_card(ref List<GameDefines.CardInfo> _all_cards, GameDefines.CardInfo _target_card, int _insert_key) {
		sorted_cards_[_insert_key].Add(_target_card);

		bool isRemove = delete_card_info(ref _all_cards, _target_card);
	}


	/// <summary>
	/// Looks for an empty line in the order back, middle, front; if all three hold cards, the front
	/// line is replaced. The line becomes _target_list itself, then each of its cards is deleted
	/// from the pool.
	/// </summary>
	void insert_recommend_card_list(ref List<GameDefines.CardInfo> _all_cards, List<GameDefines.CardInfo> _target_list) {
		int notHandLine = 0;
		if (sorted_cards_[2].Count == 0) {
			notHandLine = 2; // 뒤
		}
		else if (sorted_cards_[1].Count == 0) {
			notHandLine = 1; // 중
		}
		else {
			notHandLine = 0; // 앞
		}

		sorted_cards_[notHandLine] = _target_list;

		// Deletion matches by order and shape, so the group's cards need only equal pool cards,
		// not be the same objects.
		for (int i = _target_list.Count - 1; 0 <= i; i--) {
			bool isRemove = delete_card_info(ref _all_cards, _target_list[i]);
		}
	}


	/// <summary>
	/// Walks the pool in order, sending each card to the back until it holds
	/// HandLineCardCount.MiddleBack cards, then to the middle until it does, else to the front.
	/// Cards are not deleted from the pool here.
	/// </summary>
	void insert_recommend_left_card(ref List<GameDefines.CardInfo> _all_cards) {
		int count = _all_cards.Count;

		for (int i = 0; i < count; ++i) {
			int index = 0;

			if (sorted_cards_[2].Count < GameDefines.HandLineCardCount.MiddleBack) {
				index = 2;
			}
			else if (sorted_cards_[1].Count < GameDefines.HandLineCardCount.MiddleBack) {
				index = 1;
			}
			else {
				index = 0;
			}


			sorted_cards_[index].Add(_all_cards[i]);
		}
	}


	/// <summary>
	/// Scans from the end for the first card with equal cardOrder and cardShape, removes it and
	/// returns true; returns false and leaves the list unchanged when nothing matches.
	/// </summary>
	bool delete_card_info(ref List<GameDefines.CardInfo> _ref_cards, GameDefines.CardInfo _target_card) {
		for (int i = _ref_cards.Count - 1; 0 <= i; i--) {
			if (_ref_cards[i].cardOrder == _target_card.cardOrder) {
				// 1. 카드숫자가 같고
				if (_ref_cards[i].cardShape == _target_card.cardShape) {
					// 2. 모양이 같은 경우에만
					bool isRemove = _ref_cards.Remove(_ref_cards[i]);

					return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Relies on sorted_cards_ holding exactly keys 0, 1 and 2, so result indexes run front,
	/// middle, back.
	/// </summary>
	void copy_to_result_card_index() {
		result_card_index_.Clear();

		for (int i = 0; i < sorted_cards_.Count; ++i) {
			List<GameDefines.CardInfo> temp = sorted_cards_[i];

			for (int j = 0; j < temp.Count; j++) {
				result_card_index_.Add( temp[j] );
			}
		}
	}

	#region normal_hand_check
	/// <summary>
	/// Finds straights inside each suit bucket of five or more cards. Two results are put in order
	/// so the higher comes first, then each goes onto the next empty line from the back and is
	/// named royal or straight flush.
	/// </summary>
	void check_straight_flush(List<GameDefines.CardInfo> _all_cards) {
		List<List<GameDefines.CardInfo>> shape_list = get_shape_check_list(_all_cards);
		List<List<GameDefines.CardInfo>> result_list = new List<List<GameDefines.CardInfo>>();

		// Suits are scanned from the highest shape index down, so straights of higher shapes are
		// listed first.
		for (int i = GameDefines.CardShapes.ElementsCount - 1; 0 <= i; i--) {
			if (shape_list[i].Count >= CARD_COUNT_5) {
				// 스크레이트 체크
				List<List<GameDefines.CardInfo>> ret_straight_list = get_straight_list(shape_list[i], true);

				if (0 < ret_straight_list.Count) {
					for (int j = 0; j < ret_straight_list.Count; ++j) {
						result_list.Add(ret_straight_list[j]);
					}
				}
			} // if (shape_list[i].Count >= 5) end
		}

		// 양트럼프 되는 경우도있다.
		if (2 == result_list.Count) {
			bool orderby_sizeeq = false;
			GameDefines.CardInfo first_card = result_list[0][0];
			GameDefines.CardInfo second_card = result_list[1][0];

			// get_straight_list puts a straight's highest rank first, so [0] is its top card; the
			// list is reversed when the first top card is lower, or equal in order with a lower
			// shape.
			if (first_card.cardOrder < second_card.cardOrder) {
				orderby_sizeeq = true;
			}
			else if (first_card.cardOrder == second_card.cardOrder && first_card.cardShape < second_card.cardShape) {
				orderby_sizeeq = true;
			}

			if (orderby_sizeeq) {
				List<List<GameDefines.CardInfo>> ret = new List<List<GameDefines.CardInfo>>();
				for (int i = result_list.Count - 1; 0 <= i; i--){
					ret.Add(result_list[i]);
				}
				result_list = ret;
			}
		}

		if (0 < result_list.Count) {
			for (int i = 0; i < result_list.Count; ++i) {
				List<GameDefines.CardInfo> target = result_list[i];
				insert_recommend_card_list(ref _all_cards, target);
				GameDefines.HandsName jokbo = is_royal_flush(target) ? GameDefines.HandsName.RoyalFlush : GameDefines.HandsName.StraightFlush;
				set_jokbo(_all_cards.Count, jokbo);
			}
		}
	}

	/// <summary>
	/// Walks rank groups from the highest. While the middle is empty, a four of a kind becomes a
	/// whole four-card line, the back first and then the middle. Once the middle holds cards, the
	/// next quad is split: one card tops up a four-card back, one a four-card middle, and the loop
	/// ends.
	/// </summary>
	void check_four_card(List<GameDefines.CardInfo> _all_cards) {
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_all_cards, true);

		for (int i = pair_list.Count - 1; 0 <= i; i--) {
			if (FOUR_CARD_PAIR_COUNT == pair_list[i].Count) {
				if (0 == sorted_cards_[GameDefines.HandLines.Middle].Count) {
					insert_recommend_card_list(ref _all_cards, pair_list[i]);
					set_jokbo(_all_cards.Count, GameDefines.HandsName.FourOfaKind);
				}
				else {
					if( 4 == sorted_cards_[GameDefines.HandLines.Back].Count ) {
						insert_recommend_card(ref _all_cards, pair_list[i][0], GameDefines.HandLines.Back);
						pop_front(pair_list[i]);
						set_jokbo(_all_cards.Count, GameDefines.HandsName.FourOfaKind);

					}

					if (4 == sorted_cards_[GameDefines.HandLines.Middle].Count) {
						insert_recommend_card(ref _all_cards, pair_list[i][0], GameDefines.HandLines.Middle);
						pop_front(pair_list[i]);
						set_jokbo(_all_cards.Count, GameDefines.HandsName.FourOfaKind);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Singletons are dropped from the grouping first. Triples are collected from the highest rank
	/// down, so trible_list[0] is the highest, while pair_list keeps ascending order, so
	/// pair_list[0] is the lowest remaining group.
	/// </summary>
	void check_full_house(List<GameDefines.CardInfo> _all_cards) {

		// 원페어
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_all_cards, true);

		// 원페어랑 뺀 나머지 뽑는다.
		List<GameDefines.CardInfo> no_pair = get_no_pair_extraction(ref pair_list);

		// At least two rank groups are needed for any full house.
		if (1 < pair_list.Count) {
			List<List<GameDefines.CardInfo>> trible_list = new List<List<GameDefines.CardInfo>>();

			// 트리플
			for (int i = pair_list.Count - 1; 0 <= i; i--) {
				if (pair_list[i].Count == THREE_CARD_PAIR_COUNT) {
					trible_list.Add(pair_list[i]);
					pair_list.RemoveAt(i);
				}
			}

			// Four triples pair highest with lowest and second with third. Three triples use the
			// lowest triple as the pair when no pair exists. Otherwise triples take the lowest
			// pairs.
			int count = trible_list.Count;
			// 트리플의 체크를 끝낸 뒤 삭제 되면 안된다.
			if (0 < count) {
				

				// 하나 두개는 합쳐서 페어. 한칸은 풀하우스를 온전히 만든다.
				if (4 == count) {
					// Example with triples of ranks 11, 8, 6 and 3: 11 plus two 3s becomes one
					// line, 8 plus two 6s the next.
					trible_list[0].Add(trible_list[3][0]);
					trible_list[0].Add(trible_list[3][1]);
					insert_recommend_card_list(ref _all_cards, trible_list[0]);
					set_jokbo(_all_cards.Count, GameDefines.HandsName.FullHouse);


					trible_list[1].Add(trible_list[2][0]);
					trible_list[1].Add(trible_list[2][1]);
					insert_recommend_card_list(ref _all_cards, trible_list[1]);
					set_jokbo(_all_cards.Count, GameDefines.HandsName.FullHouse);
				}
				else if (3 == count) {
					// 트리플 라인이 같을때. 그리고 페어가 없을때
					if (0 == pair_list.Count) {
						// Only the highest triple gets a partner here; the middle triple stays in
						// the pool.
						trible_list[0].Add(trible_list[2][0]);
						trible_list[0].Add(trible_list[2][1]);
						insert_recommend_card_list(ref _all_cards, trible_list[0]);
						set_jokbo(_all_cards.Count, GameDefines.HandsName.FullHouse);
					}
					else {
						// At most two triples get a pair; pop_front drops the used group, so the
						// next triple takes the next lowest pair.
						for (int i = 0; i < 2; ++i) {
							if (pair_list.Count > 0) {
								trible_list[i].Add(pair_list[0][0]);
								trible_list[i].Add(pair_list[0][1]);
								insert_recommend_card_list(ref _all_cards, trible_list[i]);
								pop_front(pair_list);
								set_jokbo(_all_cards.Count, GameDefines.HandsName.FullHouse);
							}
						}
					}
				}
				else {
					for (int i = 0; i < count; ++i) {
						if (pair_list.Count > 0) {
							trible_list[i].Add(pair_list[0][0]);
							trible_list[i].Add(pair_list[0][1]);
							insert_recommend_card_list(ref _all_cards, trible_list[i]);
							pop_front(pair_list);
							set_jokbo(_all_cards.Count, GameDefines.HandsName.FullHouse);
						}
					}

					// When the first triple found no pair, the second triple gives two of its
					// cards; its third card stays in the pool.
					if (2 == count) {
						if (3 == trible_list[0].Count) {
							trible_list[0].Add(trible_list[1][0]);
							trible_list[0].Add(trible_list[1][1]);
							insert_recommend_card_list(ref _all_cards, trible_list[0]);
							set_jokbo(_all_cards.Count, GameDefines.HandsName.FullHouse);
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Buckets are sorted ascending, so copying from the end takes a suit's five highest cards.
	/// Example: a seven-card bucket yields indexes 6 down to 2. Suits are tried from the highest
	/// shape index down.
	/// </summary>
	void check_flush(List<GameDefines.CardInfo> _all_cards) {
		List<List<GameDefines.CardInfo>> shape_list = get_shape_check_list(_all_cards);

		for (int i = GameDefines.CardShapes.ElementsCount - 1; 0 <= i; i--) {
			if (shape_list[i].Count > CARD_COUNT_4) {
				List<GameDefines.CardInfo> temp = new List<GameDefines.CardInfo>();
				for (int j = shape_list[i].Count - 1; shape_list[i].Count - 5 <= j; j--) {
					temp.Add(shape_list[i][j]);
				}
				insert_recommend_card_list(ref _all_cards, temp);
				set_jokbo(_all_cards.Count, GameDefines.HandsName.Flush);
			}
		}
	}

	/// <summary>
	/// Scans the pool from both ends and keeps whichever finds more straights; on a tie the
	/// top-down result wins. Each straight goes onto the next empty line.
	/// </summary>
	void check_straight(List<GameDefines.CardInfo> _all_cards) {
		List<List<GameDefines.CardInfo>> ret_straight_list = get_straight_list(_all_cards, true);
		List<List<GameDefines.CardInfo>> reverse_ret_straight_list = get_reverse_straight_list(_all_cards, true);

		if (reverse_ret_straight_list.Count > ret_straight_list.Count) {
			ret_straight_list = reverse_ret_straight_list;
		}

		if( 0 < ret_straight_list.Count )
		{
			for (int i = 0; i < ret_straight_list.Count; ++i) 
			{
				insert_recommend_card_list(ref _all_cards, ret_straight_list[i]);
				set_jokbo(_all_cards.Count, GameDefines.HandsName.Straight);
			}
		}
	}

	/// <summary>
	/// Places each exact three-card group as its own line, highest rank first; four-card groups are
	/// not split here.
	/// </summary>
	void check_triple(List<GameDefines.CardInfo> _all_cards) {
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_all_cards, true);

		// 원페어랑 뺀 나머지 뽑는다.
		List<GameDefines.CardInfo> no_pair = get_no_pair_extraction(ref pair_list);

		for( int i = pair_list.Count - 1; 0 <= i; i-- )
		{
			if( THREE_CARD_PAIR_COUNT == pair_list[ i ].Count )
			{
				insert_recommend_card_list( ref _all_cards, pair_list[ i ] );

				set_jokbo( _all_cards.Count, GameDefines.HandsName.ThreeOfaKind );
			}
		}
	}

	/// <summary>
	/// Goes through groups from the highest rank, using the first two cards of each. The back takes
	/// pairs while it has fewer than four cards, then the middle under the same limit, then the
	/// front while it has fewer than two. Example: pairs of ranks 10, 7, 5 and 2 give the back 10
	/// and 7 (TwoPairs), the middle 5 and 2 (TwoPairs).
	/// </summary>
	void check_pairs(List<GameDefines.CardInfo> _all_cards) {
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_all_cards, true);

		// 원페어랑 뺀 나머지 뽑는다.
		List<GameDefines.CardInfo> no_pair = get_no_pair_extraction(ref pair_list);

		int pair_count = 0;
		int middle_pair_count = 0;
		for (int i = pair_list.Count - 1; 0 <= i; i--) {
			if (4 > sorted_cards_[GameDefines.HandLines.Back].Count) {
				insert_recommend_card(ref _all_cards, pair_list[i][0], GameDefines.HandLines.Back);
				insert_recommend_card(ref _all_cards, pair_list[i][1], GameDefines.HandLines.Back);

				// pair_count only counts pairs in the back; the middle has its own counter.
				++pair_count;
				if (pair_count == 1) {
					back_jokbo_ = GameDefines.HandsName.OnePair;
				}
				else if (2 <=  pair_count) {
					back_jokbo_ = GameDefines.HandsName.TwoPairs;
				}
			}


			// 중패는 두자리가 남아있을 경우에만 할당한다.
			else if (4 > sorted_cards_[GameDefines.HandLines.Middle].Count) {

				insert_recommend_card(ref _all_cards, pair_list[i][0], GameDefines.HandLines.Middle);
				insert_recommend_card(ref _all_cards, pair_list[i][1], GameDefines.HandLines.Middle);

				++middle_pair_count;
				if (middle_pair_count == 1) {
					middle_jokbo_ = GameDefines.HandsName.OnePair;
				}
				else if (2 <= middle_pair_count) {
					middle_jokbo_ = GameDefines.HandsName.TwoPairs;
				}
			}

			// 앞패는 두장이 줄었을 경우에만 할당한다.
			else if (2 > sorted_cards_[GameDefines.HandLines.Front].Count) {
				insert_recommend_card(ref _all_cards, pair_list[i][0], GameDefines.HandLines.Front);
				insert_recommend_card(ref _all_cards, pair_list[i][1], GameDefines.HandLines.Front);

				front_jokbo_ = GameDefines.HandsName.OnePair;
			}
		}
	}
	#endregion

	#region special_hand_check
	/// <summary>
	/// Matches when one suit bucket holds all ElementsCount cards. The pool is sorted ascending and
	/// dealt by position: below HandLineCardCount.Front to the front, up to MIDDLE_HAND_END_COUNT
	/// to the middle, the rest to the back. This leaves the highest cards in the back; the pool
	/// keeps its cards.
	/// </summary>
	bool check_special_royal_dragon() {
		List<List<GameDefines.CardInfo>> shape_list = get_shape_check_list(sorting_temp_all_cards_);

		for (int i = 0; shape_list.Count > i; ++i) {
			if (GameDefines.CardRankCount.ElementsCount == shape_list[i].Count) {

				sorting_temp_all_cards_ = sort_hand_list(sorting_temp_all_cards_);

				int handLine = 0;

				for (int j = 0; j < sorting_temp_all_cards_.Count; ++j) {
					if (j >= GameDefines.HandLineCardCount.Front && j < MIDDLE_HAND_END_COUNT) {
						handLine = GameDefines.HandLines.Middle;
					}
					else if (j >= MIDDLE_HAND_END_COUNT) {
						handLine = GameDefines.HandLines.Back;
					}

					sorted_cards_[handLine].Add(sorting_temp_all_cards_[j]);
				}

				special_jokbo_ = GameDefines.HandsName.RoyalDragon;

				return true;
			}
		}

		return false;
	}



	/// <summary>
	/// Matches when every card is a singleton, so each rank appears once. The singletons are sorted
	/// ascending and dealt by position as in the royal dragon.
	/// </summary>
	bool check_special_dragon() {
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(sorting_temp_all_cards_);

		// 원페어랑 뺀 나머지 뽑는다.
		List<GameDefines.CardInfo> no_pair = get_no_pair_extraction(ref pair_list);

		if (GameDefines.CardRankCount.ElementsCount == no_pair.Count) {
			no_pair = sort_hand_list(no_pair);

			int handLine = 0;

			// Bounded by the pool size, which equals no_pair.Count once the match holds.
			for (int i = 0; i < sorting_temp_all_cards_.Count; ++i) {
				if (i >= GameDefines.HandLineCardCount.Front && i < MIDDLE_HAND_END_COUNT) {
					handLine = GameDefines.HandLines.Middle;
				}
				else if (i >= MIDDLE_HAND_END_COUNT) {
					handLine = GameDefines.HandLines.Back;
				}

				sorted_cards_[handLine].Add(no_pair[i]);
			}


			special_jokbo_ = GameDefines.HandsName.Dragon;

			// 플러쉬 체크 조건 변경
			bool is_middle_flush = is_flush(sorted_cards_[GameDefines.HandLines.Middle]);
			bool is_back_flush = is_flush(sorted_cards_[GameDefines.HandLines.Back]);

			// Swaps the lines so that a flush in the middle moves to the back when the back has
			// none.
			if (is_middle_flush && false == is_back_flush) {
				List<GameDefines.CardInfo> temp = sorted_cards_[GameDefines.HandLines.Middle];
				sorted_cards_[GameDefines.HandLines.Middle] = sorted_cards_[GameDefines.HandLines.Back];
				sorted_cards_[GameDefines.HandLines.Back] = temp;
			}

		

			return true;
		}

		return false;
	}



	/// <summary>
	/// Matches when at least FOUR_THREE_CARD_COUNT ranks hold three or more cards. Going from the
	/// highest rank, the first three such groups put three cards each into back, middle and front.
	/// A further group adds two cards to the back, then insert_recommend_left_card deals the pool.
	/// A quad in the middle is then moved to the back when the back has none or a weaker one.
	/// </summary>
	bool check_special_four_thrice() {
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(sorting_temp_all_cards_, false);

		int pair_trible_count = 0;

		for (int i = 0; pair_list.Count > i; ++i) {
			List<GameDefines.CardInfo> target = pair_list[i];
			// 같은 카드가 3장일 경우가 4페어 존재해야 됨.
			if (THREE_CARD_PAIR_COUNT <= target.Count) {
				pair_trible_count++;
			}
		}

		if (FOUR_THREE_CARD_COUNT <= pair_trible_count) {
			int handLine = 2;

			int count = 0;

			for (int i = pair_list.Count - 1; 0 <= i; i--) {
				if (THREE_CARD_PAIR_COUNT <= pair_list[i].Count) {
					// Gives 2, 1 and 0 for the first three groups, then negative values.
					handLine = 3 - count - 1;

					if( 0 <= handLine ) {
						// After reversing, the three cards taken are the group's last three; a
						// four-card group's first card stays in the pool.
						pair_list[i].Reverse();

						for (int j = 0; j < THREE_CARD_PAIR_COUNT; ++j) {
							sorted_cards_[handLine].Add(pair_list[i][j]);
						}


						bool isRemove1 = delete_card_info(ref sorting_temp_all_cards_, pair_list[i][CARD_COUNT_1 - 1]);
						bool isRemove2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[i][CARD_COUNT_2 - 1]);
						bool isRemove3 = delete_card_info(ref sorting_temp_all_cards_, pair_list[i][CARD_COUNT_3 - 1]);
					}
					else {
						// 페어를 중패로 넘긴후. 남은 카드는 21장 끼면 2 6 배치 한다. 
						sorted_cards_[GameDefines.HandLines.Back].Add(pair_list[i][0]);
						sorted_cards_[GameDefines.HandLines.Back].Add(pair_list[i][1]);
						bool isRemove1 = delete_card_info(ref sorting_temp_all_cards_, pair_list[i][0]);
						bool isRemove2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[i][1]);

						

						// Deals every card still in the pool, checking the back first, then the
						// middle, then the front.
						insert_recommend_left_card(ref sorting_temp_all_cards_);


					}

					count++;
				}
			}


			// 중패,뒷패의 카드 모양 변경
			bool is_middle_four_card = is_four_card(sorted_cards_[GameDefines.HandLines.Middle]);
			bool is_back_four_card = is_four_card(sorted_cards_[GameDefines.HandLines.Back]);

			bool is_swap_target = false;

			GameDefines.CardInfo middle_card = sorted_cards_[GameDefines.HandLines.Middle][0];
			GameDefines.CardInfo back_card = sorted_cards_[GameDefines.HandLines.Back][0];

			// Swap when only the middle has a quad, or both do and the middle's first card is
			// higher in order, or equal in order with a higher shape.
			if (is_middle_four_card && false == is_back_four_card) {
				is_swap_target = true;
			}
			else if (is_middle_four_card && is_back_four_card && middle_card.cardOrder > back_card.cardOrder) {
				is_swap_target = true;
			}
			else if (is_middle_four_card && is_back_four_card && middle_card.cardOrder == back_card.cardOrder && middle_card.cardShape > back_card.cardShape) {
				is_swap_target = true;
			}

			if (is_swap_target) {
				List<GameDefines.CardInfo> temp = sorted_cards_[GameDefines.HandLines.Middle];

				sorted_cards_[GameDefines.HandLines.Middle] = sorted_cards_[GameDefines.HandLines.Back];
				sorted_cards_[GameDefines.HandLines.Back] = temp;
			}

			special_jokbo_ = GameDefines.HandsName.FourThrice;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Counts pairs over rank groups from the highest: a four-card group counts as two pairs, a
	/// three- or two-card group as one. With at least SIX_PAIR_COUNT, quads fill lines from the
	/// back, and each triple fills a line, taking the highest spare pair unless it is in the front.
	/// Remaining pairs then fill lines, and insert_recommend_left_card deals the leftovers.
	/// </summary>
	bool check_special_six_pairs() {
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(sorting_temp_all_cards_, false);

		List<int> pair_list_3four = new List<int>();
		List<int> pair_list_2four = new List<int>();
		List<int> pair_list_1four = new List<int>();

		int pair_count = 0;

		for (int i = pair_list.Count - 1; 0 <= i; i--) {
			if (FOUR_CARD_PAIR_COUNT == pair_list[i].Count) {
				pair_list_3four.Add(i);
				// 4 / 2 = 2 pairs for a four-card group.
				pair_count += (FOUR_CARD_PAIR_COUNT / PAIR_CARD_COUNT);
			}
			else if (THREE_CARD_PAIR_COUNT == pair_list[i].Count) {
				pair_list_2four.Add(i);
				++pair_count;
			}
			else if (PAIR_CARD_COUNT == pair_list[i].Count) {
				pair_list_1four.Add(i);
				++pair_count;
			}
		}

		if (SIX_PAIR_COUNT <= pair_count) {
			int handLine = GameDefines.HandLines.Back;

			for (int i = 0; i < pair_list_3four.Count; ++i) {
				int number = pair_list_3four[i];

				// 앞패에 4 장을 다넣을 수 없을 때는.
				if (GameDefines.HandLines.Front == handLine) {
					// A quad reaching the front gives only three cards and ends the loop; its
					// fourth card stays in the pool.
					for (int j = 0; j < CARD_COUNT_3; ++j)
					{
						sorted_cards_[handLine].Add(pair_list[number][j]);
					}

					bool isFrontRemove1 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_1 - 1]);
					bool isFrontRemove2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_2 - 1]);
					bool isFrontRemove3 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_3 - 1]);

					break;
				}

				for (int j = 0; j < FOUR_CARD_PAIR_COUNT; ++j)
				{
					sorted_cards_[handLine].Add(pair_list[number][j]);
				}

				bool isRemove1 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_1 - 1]);
				bool isRemove2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_2 - 1]);
				bool isRemove3 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_3 - 1]);
				bool isRemove4 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_4 - 1]);

				--handLine;
			}

			for (int i = 0; i < pair_list_2four.Count; ++i) {
				int number = pair_list_2four[i];

				for (int j = 0; j < CARD_COUNT_3; ++j)
				{
					sorted_cards_[handLine].Add(pair_list[number][j]);
				}

				bool isRemove1 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_1 - 1]);
				bool isRemove2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_2 - 1]);
				bool isRemove3 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_3 - 1]);

				if (0 < handLine) {
					int one_pair_list_number = pair_list_1four[0];
					pair_list_1four.RemoveAt(0);


					// Inserting at 2 and 3 puts the pair between the triple's first two cards and
					// its third.
					sorted_cards_[handLine].Insert(2, pair_list[one_pair_list_number][0]);
					sorted_cards_[handLine].Insert(3, pair_list[one_pair_list_number][1]);

					bool isRemove1_2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[one_pair_list_number][CARD_COUNT_1 - 1]);
					bool isRemove2_2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[one_pair_list_number][CARD_COUNT_2 - 1]);
				}

				--handLine;
			}

			// Worked case, six pairs and one single: pairs 1-2 bring the back to four cards, pairs
			// 3-4 the middle, and pair 5 goes to the front, where the loop stops. The sixth pair
			// and the single stay in the pool for insert_recommend_left_card.
			if( 0 <= handLine) {
				for (int i = 0; i < pair_list_1four.Count; ++i) {
					int number = pair_list_1four[i];

					for (int j = 0; j < CARD_COUNT_2; ++j)
					{
						sorted_cards_[handLine].Add(pair_list[number][j]);
					}

					bool isRemove1 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_1 - 1]);
					bool isRemove2 = delete_card_info(ref sorting_temp_all_cards_, pair_list[number][CARD_COUNT_2 - 1]);

					if (GameDefines.HandLines.Front == handLine && CARD_COUNT_2 <= sorted_cards_[handLine].Count) {
						break;
					}
					else if (0 < handLine) {
						if (CARD_COUNT_4 <= sorted_cards_[handLine].Count) {
							--handLine;
						}
					}
				}
			}

			insert_recommend_left_card(ref sorting_temp_all_cards_);

			special_jokbo_ = GameDefines.HandsName.SixPairs;

			return true;
		}

		return false;
	}

	/// <summary>
	/// For each start rank from TwoIsMin through AceIsMax, removes a three-rank run from a copy of
	/// the pool and looks for two straights in what remains. On success those straights go to the
	/// back and middle, and the rest of the pool is dealt by insert_recommend_left_card.
	/// </summary>
	bool check_special_three_straights() {

		for (int i = GameDefines.CardRankCount.TwoIsMin; GameDefines.CardRankCount.AceIsMax >= i; ++i) {
			// Each attempt works on a fresh copy, so a failed start leaves the pool unchanged.
			List<GameDefines.CardInfo> temp_cards = new List<GameDefines.CardInfo>(sorting_temp_all_cards_);

			if (erase_3_cards_straight(i, temp_cards)) {
				List<List<GameDefines.CardInfo>> ret_straight_list = get_straight_list(temp_cards, true);
				List<List<GameDefines.CardInfo>> reverse_ret_straight_list = get_reverse_straight_list(temp_cards, true);

				if (reverse_ret_straight_list.Count > ret_straight_list.Count) {
					ret_straight_list = reverse_ret_straight_list;
				}

				// Needs 3 - 1 = 2 straights besides the removed run.
				if (THREE_STRAIGHT_COUNT - 1 <= ret_straight_list.Count) {

					insert_recommend_card_list(ref sorting_temp_all_cards_, ret_straight_list[0]);
					insert_recommend_card_list(ref sorting_temp_all_cards_, ret_straight_list[1]);

					insert_recommend_left_card(ref sorting_temp_all_cards_);

					special_jokbo_ = GameDefines.HandsName.ThreeStraights;

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Tries to split the cards into one three-card and two five-card single-suit groups. Three
	/// passes each use the first suit bucket, in shape index order, that has five cards (taking its
	/// lowest five) or else three (taking its lowest three). The match needs three front cards and
	/// ten five-card-line cards. Of the two fives, a straight that outranks the other, or faces a
	/// non-straight, is moved to the back.
	/// </summary>
	bool check_special_three_flushes() {
		List<List<GameDefines.CardInfo>> shape_list = get_shape_check_list(sorting_temp_all_cards_);
		List<GameDefines.CardInfo> front_temp = new List<GameDefines.CardInfo>();
		List<GameDefines.CardInfo> temp = new List<GameDefines.CardInfo>();

		for (int i = THREE_FLUSH_3CARD_COUNT + THREE_FLUSH_5CARD_COUNT, j = 0; i > j; ++j) {

			for (int k = 0; shape_list.Count > k; ++k) {
				List<GameDefines.CardInfo> buffer = shape_list[k];

				// 중백
				if (MID_BACK_FLUSH_CARD_COUNT <= buffer.Count) {
					// buffer is the bucket inside shape_list, so removals carry into later passes;
					// a ten-card suit yields two fives over two passes.
					for (int l = 0; MID_BACK_FLUSH_CARD_COUNT > l; ++l) {
						temp.Add(buffer[0]);
						bool isRemove = delete_card_info(ref buffer, buffer[0]);
					}
					break;
				}
				else if (FRONT_FLUSH_CARD_COUNT <= buffer.Count) {
					for (int l = 0; FRONT_FLUSH_CARD_COUNT > l; ++l) {
						front_temp.Add(buffer[0]);
						bool isRemove = delete_card_info(ref buffer, buffer[0]);
					}
					break;
				}
			}
		}

		int middle_back_card_count = MID_BACK_FLUSH_CARD_COUNT * THREE_FLUSH_5CARD_COUNT;

		if (FRONT_FLUSH_CARD_COUNT > front_temp.Count || middle_back_card_count > temp.Count) {
			return false;
		}
		else {
			List<GameDefines.CardInfo> middle_first = new List<GameDefines.CardInfo>();
			for (int i = 0; i < MID_BACK_FLUSH_CARD_COUNT; ++i) {
				middle_first.Add(temp[i]);
			}

			List<GameDefines.CardInfo> middle_second = new List<GameDefines.CardInfo>();
			for (int i = MID_BACK_FLUSH_CARD_COUNT; i < MID_BACK_FLUSH_CARD_COUNT * THREE_FLUSH_5CARD_COUNT; ++i) {
				middle_second.Add(temp[i]);
			}

			bool is_middle_first = is_straight(middle_first);
			bool is_second_middle = is_straight(middle_second);

			GameDefines.CardInfo middle_first_max_card = get_big_card_from_straight(middle_first);
			GameDefines.CardInfo middle_second_max_card = get_big_card_from_straight(middle_second);

			bool is_swap = false;

			if (is_middle_first && false == is_second_middle) {
				is_swap = true;
			}
			else if (is_middle_first && is_second_middle && middle_first_max_card.cardOrder > middle_second_max_card.cardOrder) {
				is_swap = true;
			}
			else if (is_middle_first && is_second_middle && middle_first_max_card.cardOrder == middle_second_max_card.cardOrder && middle_first_max_card.cardShape > middle_second_max_card.cardShape) {
				is_swap = true;
			}

			// 자리 바꿔줌.
			if (is_swap) {
				// temp becomes the second group with the first appended, so the old second group
				// goes to the middle.
				temp = middle_second;

				for (int i = 0; i < MID_BACK_FLUSH_CARD_COUNT; ++i) {
					temp.Add(middle_first[i]);
				}
			}

			// The first five cards go to the middle and the next five to the back, each deleted
			// from the pool.
			for (int i = 0; temp.Count > i; ++i) {
				int handLine = 0;
				if (MID_BACK_FLUSH_CARD_COUNT > i) {
					handLine = GameDefines.HandLines.Middle;
				}
				else {
					handLine = GameDefines.HandLines.Back;
				}

				insert_recommend_card( ref sorting_temp_all_cards_, temp[i], handLine);
			}

			for (int i = 0; front_temp.Count > i; ++i) {
				insert_recommend_card(ref sorting_temp_all_cards_, front_temp[i], GameDefines.HandLines.Front);
			}

			special_jokbo_ = GameDefines.HandsName.ThreeFlushes;

			return true;
		}
	}
	#endregion

	#endregion

	#region util_functions_upper
	/// <summary>
	/// Sorts in place by cardOrder, then cardShape, ascending, and returns the same list object.
	/// </summary>
	List<GameDefines.CardInfo> sort_hand_list(List<GameDefines.CardInfo> _targetHand) {
		List<GameDefines.CardInfo> tempHand = _targetHand;
		tempHand.Sort( delegate(GameDefines.CardInfo x, GameDefines.CardInfo y) {
			return (x.cardOrder.CompareTo(y.cardOrder) == 0) ? x.cardShape.CompareTo(y.cardShape) : x.cardOrder.CompareTo(y.cardOrder);
		} );

		return _targetHand;
	}


	/// <summary>
	/// One bucket per shape index, with each bucket sorted ascending in place.
	/// </summary>
	List<List<GameDefines.CardInfo>> get_shape_check_list(List<GameDefines.CardInfo> _all_cards) {
		List<List<GameDefines.CardInfo>> shape_list = new List<List<GameDefines.CardInfo>>();

		for (int i = 0; i < GameDefines.CardShapes.ElementsCount; ++i) {
			shape_list.Add(new List<GameDefines.CardInfo>());
		}

		for (int i = 0, j = _all_cards.Count; i < j; ++i) {
			GameDefines.CardInfo target = _all_cards[i];

			int shape = (int)target.cardShape;

			List<GameDefines.CardInfo> buffer = shape_list[shape];

			buffer.Add(target);
		}

		// The return value is unused; the bucket is already sorted in place.
		for (int i = 0; i < shape_list.Count; ++i) {
			List<GameDefines.CardInfo> buffer = sort_hand_list(shape_list[i]);
		}

		return shape_list;
	}



	// sort_order 가 true일 경우 양트럼프 일 때 마운틴->스트레이트가 앞으로 오도록 정렬
	List<List<GameDefines.CardInfo>> get_straight_list(List<GameDefines.CardInfo> _all_cards, bool _sort_order) {
		// Empty ranks are kept, so the index equals cardOrder. From the top down, index i above 3
		// takes one card from each of ranks i to i-4 when all are present. Index 3 tries ranks 3
		// to 0 plus the ace instead. Each straight lists its cards from high rank to low, with the
		// ace last in the mountain case.
		List<List<GameDefines.CardInfo>> result_list = new List<List<GameDefines.CardInfo>>();
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_all_cards);

		// Stops before index 0; after a hit i is not decremented, so duplicate ranks can give
		// another straight on the same ranks.
		for (int i = pair_list.Count - 1; 0 < i; ) {

			// 다섯개 이상 검사
			if (i > 3) {
				// 다섯개씩 검사
				if (pair_list[i].Count > 0) {
					if (pair_list[i - 1].Count > 0) {
						if (pair_list[i - 2].Count > 0) {
							if (pair_list[i - 3].Count > 0) {
								if (pair_list[i - 4].Count > 0) {
									List<GameDefines.CardInfo> straight = new List<GameDefines.CardInfo>();
									for (int j = i; j >= i - 4; j--) {
										straight.Add(pair_list[j][0]);
										// pop_front consumes the card so it cannot appear in two
										// straights.
										pop_front(pair_list[j]);
									}

									result_list.Add(straight);

									continue;
								}
							}
						}
					}
				}
			}

			// 마운틴 체크
			if ( i == CARD_NUM_5_INDEX ) {
				if (pair_list[GameDefines.CardRankCount.AceIsMax].Count > 0) {
					if (pair_list[i].Count > 0) {
						if (pair_list[i - 1].Count > 0) {
							if (pair_list[i - 2].Count > 0) {
								if (pair_list[i - 3].Count > 0) {
									List<GameDefines.CardInfo> straight = new List<GameDefines.CardInfo>();
									for (int j = i; j >= i - 3; j--) {
										straight.Add(pair_list[j][0]);
										pop_front(pair_list[j]);
									}

									straight.Add(pair_list[GameDefines.CardRankCount.AceIsMax][0]);
									pop_front(pair_list[GameDefines.CardRankCount.AceIsMax]);

									result_list.Add(straight);

									continue;
								}
							}
						}
					}
				}
			} // if ( i == 3 ) end

			i--;
		}

		// 정렬 과정
		// 오름차순으로 우선 정렬을 시키며 마운틴의 경우는 먼저 검사 같을 경우는 문양순으로 정렬
		// 맥스 이터레이터 값 제일 높은 스트레이트. 마운틴으로 시작일 경우는 문양값이 다르면 그 다음값인 스트레이트 계열.
		// 문양 값또한 같으면 뒤에 나봐야 됨.
		if (_sort_order) {
			// With two straights, a flush comes before a non-flush. When both match in that
			// respect and share the leading rank, the one with the higher shape comes first.
			if (result_list.Count == 2) {
				bool first_is_flush = is_flush(result_list[0]);
				bool second_is_flush = is_flush(result_list[1]);

				bool orderby_reverse = false;

				if (!first_is_flush && second_is_flush) {
					orderby_reverse = true;
				}
				else if (first_is_flush == second_is_flush) {
					if (result_list[0][0].cardOrder == result_list[1][0].cardOrder) {
						if (result_list[0][0].cardShape < result_list[1][0].cardShape) {
							orderby_reverse = true;
						}
					}
				}

				if (orderby_reverse) {
					result_list.Reverse();
				}
			}
		}

		return result_list;
	}

	/// <summary>
	/// Same search scanning upward, so lower straights claim duplicate cards first. The result is
	/// reversed to list higher straights first before the same two-straight ordering.
	/// </summary>
	List<List<GameDefines.CardInfo>> get_reverse_straight_list(List<GameDefines.CardInfo> _all_cards, bool _sort_order) {

		List<List<GameDefines.CardInfo>> result_list = new List<List<GameDefines.CardInfo>>();
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_all_cards);

		// The mountain check at index 3 runs before any five-rank window, giving an ace-low run
		// first claim on the lowest ranks.
		for (int i = 0; i < GameDefines.CardRankCount.ElementsCount; ) {
			if (i > 3) {
				// 다섯개씩 검사
				if (pair_list[i].Count > 0) {
					if (pair_list[i - 1].Count > 0) {
						if (pair_list[i - 2].Count > 0) {
							if (pair_list[i - 3].Count > 0) {
								if (pair_list[i - 4].Count > 0) {
									List<GameDefines.CardInfo> straight = new List<GameDefines.CardInfo>();
									for (int j = i; j >= i - 4; j--) {
										straight.Add(pair_list[j][0]);
										pop_front(pair_list[j]);
									}

									result_list.Add(straight);

									continue;
								}
							}
						}
					}
				}
			}

			// 마운틴 체크
			if (i == CARD_NUM_5_INDEX) {
				if (pair_list[GameDefines.CardRankCount.AceIsMax].Count > 0) {
					if (pair_list[i].Count > 0) {
						if (pair_list[i - 1].Count > 0) {
							if (pair_list[i - 2].Count > 0) {
								if (pair_list[i - 3].Count > 0) {
									List<GameDefines.CardInfo> straight = new List<GameDefines.CardInfo>();
									for (int j = i; j >= i - 3; j--) {
										straight.Add(pair_list[j][0]);
										pop_front(pair_list[j]);
									}

									straight.Add(pair_list[GameDefines.CardRankCount.AceIsMax][0]);
									pop_front(pair_list[GameDefines.CardRankCount.AceIsMax]);

									result_list.Add(straight);

									continue;
								}
							}
						}
					}
				}
			} // if ( i == 3 ) end

			i++;
		}

		result_list.Reverse();

		// 정렬 과정
		// 오름차순으로 우선 정렬을 시키며 마운틴의 경우는 먼저 검사 같을 경우는 문양순으로 정렬
		// 맥스 이터레이터 값 제일 높은 스트레이트. 마운틴으로 시작일 경우는 문양값이 다르면 그 다음값인 스트레이트 계열.
		// 문양 값또한 같으면 뒤에 나봐야 됨.
		if (_sort_order ) {
			if (result_list.Count == 2) {
				bool first_is_flush = is_flush(result_list[0]);
				bool second_is_flush = is_flush(result_list[1]);

				bool orderby_reverse = false;

				if (!first_is_flush && second_is_flush) {
					orderby_reverse = true;
				}
				else if (first_is_flush == second_is_flush) {
					if (result_list[0][0].cardOrder == result_list[1][0].cardOrder) {
						if (result_list[0][0].cardShape < result_list[1][0].cardShape) {
							orderby_reverse = true;
						}
					}
				}

				if (orderby_reverse) {
					result_list.Reverse();
				}
			}
		}

		return result_list;
	}


	/// <summary>
	/// Index equals cardOrder unless _is_empty_clear drops the empty buckets. The non-empty groups
	/// then stay in ascending rank order but are no longer indexed by rank.
	/// </summary>
	List<List<GameDefines.CardInfo>> get_pair_list(List<GameDefines.CardInfo> _all_cards, bool _is_empty_clear = false) {
		List<List<GameDefines.CardInfo>> ret_pair_card = new List<List<GameDefines.CardInfo>>();

		for (int i = 0; i < GameDefines.CardRankCount.ElementsCount; ++i) {
			ret_pair_card.Add(new List<GameDefines.CardInfo>());
		}


		// 페어 만들기
		for (int i = _all_cards.Count, j = 0; i > j; ++j) {
			GameDefines.CardInfo target = _all_cards[j];

			int order = target.cardOrder;

			ret_pair_card[order].Add(target);
		}


		if (_is_empty_clear) {
			// 비어 있을 시 삭제
			List<List<GameDefines.CardInfo>> new_pair_list = new List<List<GameDefines.CardInfo>>();

			for (int i = 0; i < ret_pair_card.Count; ++i) {
				List<GameDefines.CardInfo> temp = ret_pair_card[i];

				if (0 < temp.Count) {
					new_pair_list.Add(temp);
				}
			}

			ret_pair_card.Clear();
			ret_pair_card = new_pair_list;
		}

		return ret_pair_card;
	}

	/// <summary>
	/// Removes every group with exactly one card and returns those cards, highest index first;
	/// empty groups are kept.
	/// </summary>
	List<GameDefines.CardInfo> get_no_pair_extraction(ref List<List<GameDefines.CardInfo>> _pair_cards_list) {
		List<GameDefines.CardInfo> ret_no_pair = new List<GameDefines.CardInfo>();

		for (int i = _pair_cards_list.Count - 1; 0 <= i; i--) {
			if (_pair_cards_list[i].Count == 1) {
				ret_no_pair.Add(_pair_cards_list[i][0]);

				_pair_cards_list.RemoveAt(i);
			}
		}

		return ret_no_pair;
	}


	/// <summary>
	/// get_big_card_from_straight reports the five for an ace-low run, so only an ace-high run
	/// counts as royal. Expects five cards, because the helper returns null otherwise.
	/// </summary>
	bool is_royal_flush(List<GameDefines.CardInfo> _check_cards) {
		GameDefines.CardInfo big_card = get_big_card_from_straight(_check_cards);

		if ( GameDefines.CardRankCount.AceIsMax == big_card.cardOrder) {
			return true;
		}

		return false;
	}

	/* 체크 직전에 사이즈 5개 들어왔는지 먼저 확인해야 한다! */
	bool is_straight(List<GameDefines.CardInfo> _check_cards) {
		if (CARD_COUNT_5 != _check_cards.Count) {
			return false;
		}

		// Any straight found by get_straight_list counts, including the mountain.
		List<List<GameDefines.CardInfo>> straight_list = get_straight_list(_check_cards, false);

		if (0 == straight_list.Count) {
			return false;
		}

		return true;
	}
	/* 체크 직전에 사이즈 5개 들어왔는지 먼저 확인해야 한다! */
	bool is_flush(List<GameDefines.CardInfo> _check_cards) {
		if (CARD_COUNT_5 != _check_cards.Count) {
			return false;
		}

		// True only when all five cards share one cardShape.
		List<List<GameDefines.CardInfo>> shape_list = get_shape_check_list(_check_cards);

		for (int i = 0; i < shape_list.Count; ++i) {
			if (CARD_COUNT_5 <= shape_list[i].Count) {
				return true;
			}
		}

		return false;
	}
	/* 체크 직전에 사이즈 5개 들어왔는지 먼저 확인해야 한다! */
	bool is_four_card(List<GameDefines.CardInfo> _check_cards) {
		if (CARD_COUNT_5 != _check_cards.Count) {
			return false;
		}

		// True when the five cards include four or more of one rank.
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_check_cards, true);

		for (int i = 0; i < pair_list.Count; ++i) {
			if (FOUR_CARD_PAIR_COUNT <= pair_list[i].Count) {
				return true;
			}
		}

		return false;
	}
	#endregion

	#region util_functions_bottom
	/// <summary>
	/// Names the line just filled from how many cards remain after the placement: 8 or more means
	/// the back, 3 to 7 the middle, fewer the front. Example: placements leaving 8, then 3, then 0
	/// cards name back, middle and front.
	/// </summary>
	void set_jokbo(int _remain_card, GameDefines.HandsName _jokbo) {
		if (MIDDLE_HAND_END_COUNT <= _remain_card) {
			back_jokbo_ = _jokbo;
		}
		else if (FRONT_HAND_END_COUNT <= _remain_card) {
			middle_jokbo_ = _jokbo;
		}
		else {
			front_jokbo_ = _jokbo;
		}
	}

	/// <summary>
	/// Returns the highest-order card, but returns the five when an ace and a five are both
	/// present, so an ace-low straight ranks by its five. On equal orders the earlier card is kept.
	/// Other sizes return null.
	/// </summary>
	GameDefines.CardInfo get_big_card_from_straight(List<GameDefines.CardInfo> _straight_cards) {
		if (CARD_COUNT_5 != _straight_cards.Count) {
			return null;
		}

		GameDefines.CardInfo max_info = null;
		GameDefines.CardInfo five_card_info = null;

		for (int i = 0; _straight_cards.Count > i; ++i) {
			if ( max_info == null || max_info.cardOrder < _straight_cards[i].cardOrder) {
				max_info = _straight_cards[i];
			}

			if ( CARD_NUM_5_INDEX == _straight_cards[i].cardOrder) {
				five_card_info = _straight_cards[i];
			}
		}

		if (GameDefines.CardRankCount.AceIsMax == max_info.cardOrder && null != five_card_info) {
			return five_card_info;
		}

		return max_info;
	}

	/// <summary>
	/// Removes the first element; List.RemoveAt throws on an empty list.
	/// </summary>
	void pop_front(List<GameDefines.CardInfo> _ref_container) {
		_ref_container.RemoveAt(0);
	}

	void pop_front(List<List<GameDefines.CardInfo>> _ref_container) {
		_ref_container.RemoveAt(0);
	}

	/// <summary>
	/// Removes one card from each of three consecutive ranks starting at _start_num; for AceIsMax
	/// the run is the ace, rank 0 and rank 1. Returns false with nothing changed when the run would
	/// pass AceIsMax, the list isn't ElementsCount cards, or a rank is absent.
	/// </summary>
	bool erase_3_cards_straight(int _start_num, List<GameDefines.CardInfo> _ref_temp_cards) {
		// The highest start whose run still ends at AceIsMax: AceIsMax - 2 covers AceIsMax - 2,
		// AceIsMax - 1 and AceIsMax.
		int last_index = GameDefines.CardRankCount.AceIsMax - CARD_COUNT_2;

		if (GameDefines.CardRankCount.AceIsMax != _start_num) {
			if (last_index < _start_num) {
				return false;
			}
		}


		if( GameDefines.CardRankCount.ElementsCount != _ref_temp_cards.Count ) {
			return false;
		}

		int count = _start_num;
		List<List<GameDefines.CardInfo>> pair_list = get_pair_list(_ref_temp_cards);

		if (GameDefines.CardRankCount.AceIsMax ==  _start_num) {
			if( 0 < pair_list[count].Count && 0 < pair_list[0].Count && 0 < pair_list[1].Count) {
				bool isRemove1 = delete_card_info(ref _ref_temp_cards, pair_list[count][0]);
				bool isRemove2 = delete_card_info(ref _ref_temp_cards, pair_list[0][0]);
				bool isRemove3 = delete_card_info(ref _ref_temp_cards, pair_list[1][0]);

				return true;
			}
		}
		else {
			if (0 < pair_list[count].Count && 0 < pair_list[count + 1].Count && 0 < pair_list[count + 2].Count) {
				bool isRemove1 = delete_card_info(ref _ref_temp_cards, pair_list[count][0]);
				bool isRemove2 = delete_card_info(ref _ref_temp_cards, pair_list[count + 1][0]);
				bool isRemove3 = delete_card_info(ref _ref_temp_cards, pair_list[count + 2][0]);

				return true;
			}
		}
		return false;
	}
	#endregion
}
