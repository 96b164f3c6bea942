// Part of the stand-in game server (not a rebuild of it): the rooms the way the client reads them.
// A room made by ReqCreateAndJoinRoom (play with a friend) gets a number, the one the client shows in
// the room and searches by (ReqSearchRoom "room_number=N"); a quick-join room's number is 0, which the
// client reads as "no number" (no label, lobby users to invite, the shift-room button). Each room
// keeps the options its RoomOption sent ("susun\0__" and {private_room, max_user, mission}): quick
// join seats a user only in a room that is not private, has the mission setting asked for and a free
// seat; ReqJoinRoom refuses a full room and a room that is not there.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using error = bridetia.klp.protocol.error;
using client_to_lobby = bridetia.klp.protocol.client_to_lobby;
using lobby_to_client = bridetia.klp.protocol.lobby_to_client;
using Gw = bridetia.klp.protocol.client_to_user_gateway;
using ToClient = bridetia.klp.protocol.user_gateway_to_client;

namespace GameServer
{
    public partial class StandInServer
    {
        partial class Room
        {
            /// <summary>0 for a quick-join room.</summary>
            public int Number;
            public int MaxUser = 4;
            public bool Private;
            public bool Mission;
        }

        int nextRoomNumber = 10001;

        /// <summary>The room the user with this GSN is seated in, with the GSNs seated there; null for none.</summary>
        public (long Id, int Number, int CategoryId, int MaxUser, bool Private, bool Mission, long[] Seated)? RoomOf(long gsn)
        {
            lock (sync)
            {
                Room room = sessions.Where(s => s.LoggedIn && s.Gsn == gsn).Select(s => s.Room).FirstOrDefault(r => r != null);
                if (room == null) return null;
                return (room.Id, room.Number, room.CategoryId, room.MaxUser, room.Private, room.Mission, room.Members.Select(s => s.Gsn).ToArray());
            }
        }

        /// <summary>A value of the RoomOption ("susun\0__" and a JSON object); otherwise when it has none.</summary>
        static int Option(byte[] roomOption, string key, int otherwise)
        {
            string text = roomOption == null ? "" : Encoding.UTF8.GetString(roomOption);
            var option = text.IndexOf('{') < 0 ? null : MiniJSON.Json.Deserialize(text.Substring(text.IndexOf('{'))) as Dictionary<string, object>;
            return option != null && option.ContainsKey(key) ? System.Convert.ToInt32(option[key]) : otherwise;
        }

        Room CreateRoom(int categoryId, byte[] roomOption, bool numbered)
        {
            Room room = CreateRoom(categoryId);
            room.Number = numbered ? nextRoomNumber++ : 0;
            room.MaxUser = Option(roomOption, "max_user", 4);
            room.Private = Option(roomOption, "private_room", 0) == 1;
            room.Mission = Option(roomOption, "mission", 0) == 1;
            return room;
        }

        void CreateAndJoin(Session session, Gw.ReqCreateAndJoinRoom m)
        {
            Room room = CreateRoom(m.Category_id, m.Room_option, true);
            JoinRoom(session, room);
            Send(session, ToClient.MessageType.kAnsCreateAndJoinRoom, new ToClient.AnsCreateAndJoinRoom
            { Request_key = m.Request_key, Category_id = room.CategoryId, Result = Ok(), Room_id = room.Id, Contents_error_code = 0 });
        }

        void Join(Session session, Gw.ReqJoinRoom m)
        {
            Room room;
            var answer = new ToClient.AnsJoinRoom { Request_key = m.Request_key, Room_id = m.Room_id, Contents_error_code = 0 };
            if (!rooms.TryGetValue(m.Room_id, out room))
                answer.Result = new error.Error { Error_code = error.ErrorCode.kNotExist, Error_string = "no room " + m.Room_id };
            else if (room.Members.Count >= room.MaxUser)
                answer.Result = new error.Error { Error_code = error.ErrorCode.kRejectByContents, Error_string = "room " + m.Room_id + " is full" };
            else
            {
                JoinRoom(session, room);
                answer.Category_id = room.CategoryId;
                answer.Result = Ok();
            }
            Send(session, ToClient.MessageType.kAnsJoinRoom, answer);
        }

        void RandomJoin(Session session, Gw.ReqRandomJoinRoom m)
        {
            bool mission = Option(m.Room_option, "mission", 0) == 1;
            Room room = rooms.Values.FirstOrDefault(r => r.CategoryId == m.Category_id && !r.Private && r.Mission == mission && r.Members.Count < r.MaxUser);
            var answer = new ToClient.AnsRandomJoinRoom { Request_key = m.Request_key, Category_id = m.Category_id, Contents_error_code = 0 };
            if (room == null && m.Auto_create) room = CreateRoom(m.Category_id, m.Room_option, false);
            if (room != null)
            {
                JoinRoom(session, room);
                answer.Room_id = room.Id;
                answer.Result = Ok();
            }
            else
            {
                answer.Result = new error.Error { Error_code = error.ErrorCode.kNotExist, Error_string = "no room in category " + m.Category_id };
            }
            Send(session, ToClient.MessageType.kAnsRandomJoinRoom, answer);
        }

        /// <summary>By the number in "room_number=N" of the search condition, otherwise by category.</summary>
        void Search(Session session, client_to_lobby.ReqSearchRoom m)
        {
            string number = (m.Search_condition ?? "").Split('|').Where(p => p.StartsWith("room_number=")).Select(p => p.Substring(12)).FirstOrDefault();
            IEnumerable<Room> found = number != null
                ? rooms.Values.Where(r => r.Number != 0 && r.Number.ToString() == number)
                : rooms.Values.Where(r => r.CategoryId == m.Category_id).Take(m.Max_room_count);
            Send(session, lobby_to_client.MessageType.kAnsSearchRoom, new lobby_to_client.AnsSearchRoom
            { Request_key = m.Request_key, Result = Ok(), Room_infos = found.Select(Info).ToList() });
        }
    }
}
