using System.Collections.Generic;
using System.Linq;
using GameDefines;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// G8 Play a hand, G10 In the room, G24 Missions, G12 recommendation after going broke: run from the
// start against the stand-in server's room, where a lone user plays the stand-in's seat.
[Collection("engine")]
public class RoomGameTests
{
    static InGameMgr Game { get { return InGameMgr.Instance; } }

    static T Part<T>(Component root, string name) where T : Component
    {
        return root.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }

    // The stand-in's next deck: these cards to seat 0, those to seat 1, the rest after them.
    static List<byte> Deck(params int[] cards)
    {
        return cards.Concat(Enumerable.Range(0, 52).Except(cards)).Select(c => (byte)c).ToList();
    }

    // The three lines, each in card order: Done sends each line sorted its own way.
    static string Lines(List<byte> hand)
    {
        return string.Join("|", new[] { hand.Take(3), hand.Skip(3).Take(5), hand.Skip(8) }.Select(l => string.Join(",", l.OrderBy(c => c))));
    }

    static void UntilCombine()
    {
        GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Combine);
    }

    // The board shows each seat's chips and level as the stand-in left them.
    static void AssertBoardShows(StandInServer.Room room)
    {
        foreach (StandInServer.Seat seat in room.Seats.Where(s => s != null))
        {
            int slot = PlayerGameDataMgr.Instance.GetUserSlot(seat.Index);
            UserProfile profile = Game.UiCTR_Board.userProfileController.userProfiles[slot];
            Assert.Equal(AppUtilities.GetDisplayChip(seat.User.Chips), Part<Text>(profile, "moneyText").text);
            Assert.Equal((slot == 3 ? "" : "Lv.") + seat.User.Level, Part<Text>(profile, "userLevel").text);
        }
    }

    [Fact]
    public void G8_PlaysAHandToItsResultsThenASpecialHand()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.ResultSeconds = 2;
            // Seat 0 gets low cards, a run and three aces; seat 1 a pair, three queens and a flush.
            game.Server.NextDeck = Deck(51, 38, 12, 13, 1, 28, 44, 20, 3, 17, 32, 47, 9, 24, 37, 0, 10, 23, 36, 14, 15, 39, 40, 42, 46, 48);
            game.ToRoom("1001", 1);
            UntilCombine();
            StandInServer.Room room = game.Server.RoomOf(1001);
            PlayerGameDataMgr data = PlayerGameDataMgr.Instance;
            Assert.Equal(room.Seats[0].Cards.OrderBy(c => c), CardIndexConvertor.Instance.DicToArrayList(data.TotalHand).OrderBy(c => c));
            GameObject warning = Part<Transform>(Game.UiCTR_Combine, "badArrangeObj").gameObject;
            Text middle = Part<Text>(Part<HandsObject>(Game.UiCTR_Combine, "Middle"), "jockbo_Text");

            // Dealt in order, the run in the middle beats the aces behind it: a bad arrangement,
            // which Done refuses with a toast, sending nothing.
            Assert.True(warning.activeSelf);
            Assert.Equal("Straight", middle.text);
            GameKit.Click("btn_done");
            Assert.Equal(TableDataMgr.Instance.GetLocalizedTextFromKey("LK_031"), Part<Text>(UiRootMgr.Instance.ToastTooltip, "lbl_Toast").text);
            Assert.Equal(UserState.UserState_Playing, room.Seats[0].State);
            // An ace swapped into the middle, as the card objects swap cards.
            data.SwapPlayerCard(1, 0, 2, 2);
            Assert.False(warning.activeSelf);
            Assert.Equal("HighCard", middle.text);
            GameKit.Click("btn_autoSort");
            Assert.True(warning.activeSelf);
            GameKit.Click("btn_recommend");
            Assert.False(warning.activeSelf);
            List<byte> arranged = CardIndexConvertor.Instance.DicToArrayList(data.TotalHand);

            GameKit.Click("btn_done");
            GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Compare);
            Assert.Equal(Lines(arranged), Lines(room.Seats[0].Hand));
            GameKit.Advance(() => Game.NowUiState == InGameMgr.InGameUiState.Result, 20);
            EngineHost.Advance(2f);
            Assert.Equal(2, room.Seats[0].User.Level);
            AssertBoardShows(room);

            // The next hand deals seat 0 a dragon: the special hand's own result.
            game.Server.NextDeck = Deck(0, 14, 28, 42, 4, 18, 32, 46, 8, 22, 36, 50, 12);
            long before = room.Seats[0].User.Chips;
            UntilCombine();
            GameKit.Click("btn_done");
            GameKit.Until(() => Game.isSpecialHand);
            Assert.True(Part<SpecialHandResultCutscene>(Game.UiCTR_Compare, "SpecialHand").gameObject.activeInHierarchy);
            GameKit.Advance(() => Game.NowUiState == InGameMgr.InGameUiState.Result, 10);
            Assert.True(room.Seats[0].User.Chips > before);
            AssertBoardShows(room);
        }
    }
}
