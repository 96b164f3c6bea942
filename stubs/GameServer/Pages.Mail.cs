// Part of the stand-in game server (not a rebuild of it): the mail box's web pages (new_mail_*,
// new_money_gift, new_money_friendrecv, new_money_friendsend). A user's Mail holds hearts, gifts and
// messages, unread until handled; a heart taken that can still be answered stays unread (interaction 1)
// until the user sends one back. Notices (StandInServer.Notices) go to every user, with postId "a<Id>".
// Lists are newest first, a page at a time; mail past its keeping time is dropped.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class User
    {
        /// <summary>The messages this user sent (the sent box).</summary>
        public List<SentMail> Sent = new List<SentMail>();
        /// <summary>Ids of hearts taken that may still be answered with a heart.</summary>
        public HashSet<long> HeartsTaken = new HashSet<long>();
        /// <summary>When this user may next send a heart, by the receiver's GSN.</summary>
        public Dictionary<long, DateTime> NextHeart = new Dictionary<long, DateTime>();
    }

    public class SentMail
    {
        public long Id;
        public long To;
        public string Text;
    }

    public partial class StandInData
    {
        public PostRules Post;
    }

    public class PostRules
    {
        /// <summary>Between two hearts to the same user.</summary>
        public int HeartCoolMinutes;
        /// <summary>How long a heart waits to be taken.</summary>
        public int HeartHours;
        /// <summary>How long gifts, messages and notices are kept.</summary>
        public int KeepDays;
    }

    public partial class StandInServer
    {
        const int MailPage = 10;
        long lastMailId;

        DateTime MailExpiry(Mail mail)
        {
            return mail.Kind == "heart" ? mail.Sent.AddHours(Data.Post.HeartHours) : mail.Sent.AddDays(Data.Post.KeepDays);
        }

        /// <summary>A new mail in the user's box.</summary>
        Mail PostMail(User to, string kind, long from, string text)
        {
            Mail mail = new Mail { Id = Math.Max(lastMailId, to.Mail.Select(m => m.Id).DefaultIfEmpty(0).Max()) + 1, Kind = kind, FromGsn = from, Text = text, Sent = DateTime.Now };
            lastMailId = mail.Id;
            to.Mail.Add(mail);
            return mail;
        }

        /// <summary>The user's unread mail of a kind, newest first, after dropping what has expired.</summary>
        List<Mail> UnreadMail(User user, string kind)
        {
            user.Mail.RemoveAll(m => MailExpiry(m) < DateTime.Now);
            return user.Mail.Where(m => m.Kind == kind && !m.Read).OrderByDescending(m => m.Id).ToList();
        }

        /// <summary>The counts the lobby and the mail box read (mail_count).</summary>
        Dictionary<string, object> MailCount(User user)
        {
            int hearts = UnreadMail(user, "heart").Count, gifts = UnreadMail(user, "gift").Count, messages = UnreadMail(user, "msg").Count;
            return new Dictionary<string, object>
            {
                { "untotal", hearts + gifts + messages }, { "unheart", hearts }, { "ungift", gifts }, { "unmsg", messages },
                { "readMsg", user.Mail.Count(m => m.Read && m.Kind == "msg") },
                { "allMsg", Notices.Where(n => MailExpiry(n) > DateTime.Now).Select(n => "a" + n.Id).ToList() }
            };
        }

        /// <summary>The page after (orderType "down") or before ("up") the one with the id in postId; without one, the first.</summary>
        static IEnumerable<T> MailPageOf<T>(List<T> newestFirst, Func<T, long> id, WebRequest request)
        {
            long at = request.Number("postId", 0);
            string order = request.Text("orderType");
            if (order == "up") return newestFirst.Where(m => id(m) > at).Take(MailPage);
            return newestFirst.Where(m => order != "down" || id(m) < at).Take(MailPage);
        }

        Dictionary<string, object> WithSender(Dictionary<string, object> item, long gsn)
        {
            User from;
            if (!Users.TryGetValue(gsn, out from)) return item;
            item.Add("sender", gsn.ToString());
            item.Add("nickname", from.Nickname);
            item.Add("profileUrl", from.ProfileUrl);
            item.Add("memberType", from.MemberType);
            return item;
        }

        [WebPage("new_mail_count")]
        object MailCountPage(WebRequest request)
        {
            return MailCount(request.User);
        }

        /// <summary>Gifts (msgType "gift", unread) or messages ("msg", read ones with hasGot).</summary>
        [WebPage("new_mail_list")]
        object MailList(WebRequest request)
        {
            User user = request.User;
            string kind = request.Text("msgType");
            UnreadMail(user, kind); // drops the mail past its keeping time
            List<Mail> box = user.Mail.Where(m => m.Kind == kind && (kind == "msg" || !m.Read)).OrderByDescending(m => m.Id).ToList();
            return new Dictionary<string, object>
            {
                { "unmail", box.Count(m => !m.Read) },
                { "Mail", MailPageOf(box, m => m.Id, request).Select(m =>
                    {
                        var item = new Dictionary<string, object>
                        {
                            { "postId", m.Id.ToString() }, { "msgText", kind == "gift" ? m.Text : "" }, { "msgContent", m.Text },
                            { "getTime", Date(m.Sent) }, { "expireTime", Date(MailExpiry(m)) }, { "hasGot", m.Read }
                        };
                        if (kind == "gift") item.Add("productId", m.Product);
                        return WithSender(item, m.FromGsn);
                    }).ToList() }
            };
        }

        /// <summary>Hearts waiting, a page after (orderType "down") or before ("up") the heart expiring at lastTime.</summary>
        [WebPage("new_mail_friendlist")]
        object MailFriendList(WebRequest request)
        {
            User user = request.User;
            List<Mail> hearts = UnreadMail(user, "heart");
            string order = request.Text("orderType");
            DateTime at = order == null ? DateTime.MinValue : DateTime.Parse(request.Text("lastTime"));
            return new Dictionary<string, object>
            {
                { "unmail", hearts.Count },
                { "Mail", hearts.Where(m => order == "up" ? MailExpiry(m) > at : order != "down" || MailExpiry(m) < at).Take(MailPage).Select(m =>
                    {
                        var item = new Dictionary<string, object>
                        {
                            { "expireTime", Date(MailExpiry(m)) }, { "interaction", user.HeartsTaken.Contains(m.Id) ? 1 : 0 }
                        };
                        return WithSender(item, m.FromGsn);
                    }).ToList() }
            };
        }

        [WebPage("new_mail_noticelist")]
        object MailNoticeList(WebRequest request)
        {
            return new Dictionary<string, object>
            {
                { "NoticeMail", Notices.Where(n => MailExpiry(n) > DateTime.Now).OrderByDescending(n => n.Id).Select(n => new Dictionary<string, object>
                    {
                        { "postId", "a" + n.Id }, { "msgText", n.Text }, { "msgContent", n.Text }, { "getTime", Date(n.Sent) }, { "expireTime", Date(MailExpiry(n)) }
                    }).ToList() }
            };
        }

        [WebPage("new_mail_sendlist")]
        object MailSendList(WebRequest request)
        {
            List<SentMail> sent = request.User.Sent.Where(s => Users.ContainsKey(s.To)).OrderByDescending(s => s.Id).ToList();
            return MailPageOf(sent, s => s.Id, request).Select(s => new Dictionary<string, object>
            {
                { "postId", s.Id.ToString() }, { "msgText", "" }, { "msgContent", s.Text }, { "receiver", s.To.ToString() },
                { "nickname", Users[s.To].Nickname }, { "profileUrl", Users[s.To].ProfileUrl }, { "memberType", Users[s.To].MemberType }
            }).ToList();
        }

        /// <summary>A message to each receiver (a list of GSNs); -2 without receivers or text.</summary>
        [WebPage("new_mail_send")]
        object MailSend(WebRequest request)
        {
            User user = request.User;
            string text = request.Text("msgContent");
            var send = new List<object>();
            object receivers;
            if (!string.IsNullOrEmpty(text) && request.Args.TryGetValue("receiver", out receivers) && receivers is List<object>)
            {
                foreach (object receiver in (List<object>)receivers)
                {
                    User to;
                    if (!Users.TryGetValue(long.Parse(receiver.ToString()), out to)) continue;
                    Mail mail = PostMail(to, "msg", user.Gsn, text);
                    user.Sent.Add(new SentMail { Id = mail.Id, To = to.Gsn, Text = text });
                    send.Add(new Dictionary<string, object> { { "gsn", to.Gsn.ToString() }, { "postId", mail.Id.ToString() } });
                }
            }
            return new Dictionary<string, object> { { "getResult", send.Count > 0 ? 1 : -2 }, { "send", send } };
        }

        [WebPage("new_mail_senddel")]
        object MailSendDel(WebRequest request)
        {
            request.User.Sent.RemoveAll(s => s.Id == request.Number("msgId", 0));
            return new Dictionary<string, object> { { "msgId", request.Text("msgId") } };
        }

        [WebPage("new_mail_read")]
        object MailRead(WebRequest request)
        {
            foreach (Mail mail in request.User.Mail.Where(m => m.Id == request.Number("msgId", 0))) mail.Read = true;
            return new Dictionary<string, object> { { "msgId", request.Text("msgId") } };
        }

        [WebPage("new_mail_del")]
        object MailDel(WebRequest request)
        {
            request.User.Mail.RemoveAll(m => m.Id == request.Number("msgId", 0));
            return new Dictionary<string, object> { { "msgId", request.Text("msgId") } };
        }

        /// <summary>A gift taken: "C", "H" or "S" and an amount (chips, hearts, stars), or a product's
        /// GiftCnt of chips (sType 1) or hearts (sType 3); -2 when it is gone.</summary>
        [WebPage("new_money_gift")]
        object MoneyGift(WebRequest request)
        {
            User user = request.User;
            Mail gift = UnreadMail(user, "gift").FirstOrDefault(m => m.Id == request.Number("giftId", 0));
            string type = "item";
            long total = 0;
            if (gift != null)
            {
                gift.Read = true;
                Product product = Data.Products.FirstOrDefault(p => p.Pid == gift.Product);
                char kind = product == null ? gift.Product[0] : product.SType == 1 ? 'C' : product.SType == 3 ? 'H' : '-';
                long count = product == null ? long.Parse(gift.Product.Substring(1)) : product.GiftCnt;
                if (kind == 'C') { type = "chip"; total = user.Chips += count; }
                if (kind == 'H') { type = "heart"; total = user.Hearts += (int)count; }
                if (kind == 'S') { type = "star"; total = user.Stars += (int)count; }
            }
            return new Dictionary<string, object>
            {
                { "giftId", request.Text("giftId") }, { "giftType", type }, { "getResult", gift != null ? 1 : -2 }, { "totalCount", total }
            };
        }

        /// <summary>The oldest waiting heart from sender taken: interaction 1 when a heart can go back now, else 2; -2 when none waits.</summary>
        [WebPage("new_money_friendrecv")]
        object MoneyFriendRecv(WebRequest request)
        {
            User user = request.User;
            long sender = request.Number("sender", 0);
            Mail heart = UnreadMail(user, "heart").LastOrDefault(m => m.FromGsn == sender && !user.HeartsTaken.Contains(m.Id));
            int interaction = 0;
            if (heart != null)
            {
                user.Hearts++;
                DateTime next;
                interaction = user.NextHeart.TryGetValue(sender, out next) && next > DateTime.Now ? 2 : 1;
                if (interaction == 1) user.HeartsTaken.Add(heart.Id);
                else heart.Read = true;
            }
            return new Dictionary<string, object>
            {
                { "sender", sender.ToString() }, { "getResult", heart != null ? 1 : -2 }, { "accHearts", user.Hearts }, { "interaction", interaction }
            };
        }

        /// <summary>A heart to receiver, once per cool-down (-2 until expireTime); it answers a heart taken from them.</summary>
        [WebPage("new_money_friendsend")]
        object MoneyFriendSend(WebRequest request)
        {
            User user = request.User, to;
            long receiver = request.Number("receiver", 0);
            DateTime next;
            int result = !Users.TryGetValue(receiver, out to) ? -1 : user.NextHeart.TryGetValue(receiver, out next) && next > DateTime.Now ? -2 : 1;
            if (result == 1)
            {
                PostMail(to, "heart", user.Gsn, "");
                user.NextHeart[receiver] = DateTime.Now.AddMinutes(Data.Post.HeartCoolMinutes);
                foreach (Mail mail in user.Mail.Where(m => m.FromGsn == receiver && user.HeartsTaken.Contains(m.Id)))
                {
                    user.HeartsTaken.Remove(mail.Id);
                    mail.Read = true;
                }
            }
            return new Dictionary<string, object>
            {
                { "sendResult", result }, { "expireTime", user.NextHeart.TryGetValue(receiver, out next) ? Date(next) : "none" }
            };
        }
    }
}
