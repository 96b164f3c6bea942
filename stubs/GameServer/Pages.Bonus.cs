// Part of the stand-in game server (not a rebuild of it): the bonus web pages (new_bonus_attendance,
// new_bonus_attendrecv, new_bonus_recv, new_bonus_lucky). A bonus taken adds its reward to the
// user's record at once and starts its cool-down; totals come back as the client checks them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class User
    {
        /// <summary>Days taken in a row, the last on LastAttend.</summary>
        public int AttendCount;
        public DateTime? LastAttend;
    }

    public partial class StandInData
    {
        /// <summary>The attendance rewards, one a day in a row.</summary>
        public List<AttendanceDay> Attendance = new List<AttendanceDay>();
        public TimeBonus TimeBonus;
        /// <summary>Chips each lucky wheel (low to high) gives.</summary>
        public List<long> LuckyRewards = new List<long>();
    }

    public class AttendanceDay
    {
        public string Day;
        public long Value;
        public long BonusValue;
    }

    public class TimeBonus
    {
        public long Chips;
        public int CoolMinutes;
    }

    public partial class StandInServer
    {
        /// <summary>Today's place in the attendance rewards: the next day of an unbroken run, else the first.</summary>
        int AttendDay(User user)
        {
            bool running = user.LastAttend == DateTime.Today.AddDays(-1) && user.AttendCount < Data.Attendance.Count;
            return running ? user.AttendCount : 0;
        }

        [WebPage("new_bonus_attendance")]
        object BonusAttendance(WebRequest request)
        {
            User user = request.User;
            return new Dictionary<string, object>
            {
                { "attendChk", user.LastAttend != DateTime.Today }, { "attendCount", AttendDay(user) },
                { "Reward", Data.Attendance.Select(d => new Dictionary<string, object>
                    {
                        { "Day", d.Day }, { "Value", d.Value }, { "BonusValue", d.BonusValue }
                    }).ToList() }
            };
        }

        /// <summary>Today's reward, once a day: getResult 1 and the chips; -1 when taken already.</summary>
        [WebPage("new_bonus_attendrecv")]
        object BonusAttendRecv(WebRequest request)
        {
            User user = request.User;
            int result = -1;
            if (user.LastAttend != DateTime.Today)
            {
                int day = AttendDay(user);
                user.Chips += Data.Attendance[day].Value + Data.Attendance[day].BonusValue;
                user.AttendCount = day + 1;
                user.LastAttend = DateTime.Today;
                result = 1;
            }
            return new Dictionary<string, object> { { "getResult", result }, { "accValue", user.Chips } };
        }

        /// <summary>The time bonus: -4 when none are left, -5 while it cools down; lastTime is when the next one is ready.</summary>
        [WebPage("new_bonus_recv")]
        object BonusRecv(WebRequest request)
        {
            User user = request.User;
            DateTime now = DateTime.Now;
            int result = user.TimeBonusLeft <= 0 ? -4 : user.NextTimeBonus > now ? -5 : 1;
            if (result == 1)
            {
                user.Chips += Data.TimeBonus.Chips;
                user.TimeBonusLeft--;
                user.NextTimeBonus = now.AddMinutes(Data.TimeBonus.CoolMinutes);
            }
            return new Dictionary<string, object>
            {
                { "getResult", result }, { "rewardChips", result == 1 ? Data.TimeBonus.Chips : 0 }, { "accChips", user.Chips },
                { "leftCount", user.TimeBonusLeft }, { "lastTime", Date(user.NextTimeBonus ?? now) }
            };
        }

        /// <summary>A lucky draw on wheel num (1 to 3) for its hearts; -4 without draws left or hearts enough.</summary>
        [WebPage("new_bonus_lucky")]
        object BonusLucky(WebRequest request)
        {
            User user = request.User;
            int wheel = (int)request.Number("num", 1) - 1;
            long reward = 0;
            bool drawn = user.LeftLuckyCnt > 0 && user.Hearts >= Data.LuckyBonus.Wheels[wheel].Cost;
            if (drawn)
            {
                reward = Data.LuckyRewards[wheel];
                user.Hearts -= Data.LuckyBonus.Wheels[wheel].Cost;
                user.LeftLuckyCnt--;
                user.Chips += reward;
            }
            return new Dictionary<string, object>
            {
                { "getResult", drawn ? 1 : -4 }, { "leftCount", user.LeftLuckyCnt }, { "rewardType", "C" }, { "rewardValue", reward },
                { "accChips", user.Chips }, { "accStars", user.Stars }, { "accHearts", user.Hearts }
            };
        }
    }
}
