/*
 * Holds the remote app settings, which SetConfig copies out of a parsed config dictionary, and
 * tells whether a given time falls in the daily rank update window. SetConfig has to run before
 * isRankUpdateTime. Until then both window ends are zero, so the window is empty and the check
 * always returns false.
 */
using System.Collections.Generic;
using System;

namespace AppStructs
{
    /// <summary>
    /// The remote app config (the platform's object of the config JSON); each key is the field's
    /// name. The rank update window is a time of day ("HH:mm") in server time.
    /// </summary>
    public class AppConfig
    {
        public string mode          = string.Empty;     // "live", "qa" or "dev"
        public string ver           = string.Empty;
        public string min_ver       = string.Empty;
        public string url_install   = string.Empty;
        public bool   inspect;
        public DateTime inspectStart = DateTime.MinValue;
        public DateTime inspectEnd   = DateTime.MinValue;
        public string inspectNotice = string.Empty;
        public string notice        = string.Empty;
        public string server_address = string.Empty;
        public int    server_port;
        public string root_api      = string.Empty;
        public string root_webview  = string.Empty;
        public List<object> bannerInfoList = new List<object>();
        TimeSpan rank_update_start, rank_update_end;

        /// <summary>
        /// Every key must be present: a missing key throws KeyNotFoundException, and a null value
        /// throws on ToString. The Parse calls throw FormatException on badly formed text. Fields
        /// assigned before the failing key keep their new values.
        /// </summary>
        public void SetConfig(Dictionary<string, object> _config)
        {
            mode            = _config["mode"].ToString();
            ver             = _config["ver"].ToString();
            min_ver         = _config["min_ver"].ToString();
            url_install     = _config["url_install"].ToString();
            inspect         = bool.Parse(_config["inspect"].ToString());
            inspectStart    = DateTime.Parse(_config["inspectStart"].ToString());
            inspectEnd      = DateTime.Parse(_config["inspectEnd"].ToString());
            inspectNotice   = _config["inspectNotice"].ToString();
            notice          = _config["notice"].ToString();
            server_address  = _config["server_address"].ToString();
            server_port     = int.Parse(_config["server_port"].ToString());
            root_api        = _config["root_api"].ToString();
            root_webview    = _config["root_webview"].ToString();
            // The as-cast gives null instead of throwing when the value is not a List<object>, so
            // bannerInfoList can end up null even though it starts as an empty list.
            bannerInfoList  = _config["bannerInfoList"] as List<object>;
            rank_update_start = TimeSpan.Parse(_config["rank_update_start"].ToString());
            rank_update_end   = TimeSpan.Parse(_config["rank_update_end"].ToString());
        }

        /// <summary>
        /// Only the time of day is compared, with the start inclusive and the end exclusive. For a
        /// window of 03:00 to 04:00, 03:00 matches and 04:00 does not. A window whose end is not
        /// after its start never matches.
        /// </summary>
        public bool isRankUpdateTime(DateTime _now)
        {
            return _now.TimeOfDay >= rank_update_start && _now.TimeOfDay < rank_update_end;
        }
    }
}
