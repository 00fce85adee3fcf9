/*
 * Holds the changing state of one collection run: search inputs, paging and scroll position,
 * flags, the accumulated targets, results and logs, seen IDs and insert/update/ignore counts. The
 * constructor starts every run at page 1 and scroll 1, with a limit of 10, empty lists and zero
 * counts. SetData later swaps in the result and log lists and stamps the time.
 */
using Obsalin.Shared.Infrastructure;
using Obsalin.Shared.Services.Crm;
using Obsalin.Shared.Services.Outbounds;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmYalwaPhSetting : UIEditForm
    {
    }

    public class AppSession
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string LastProcess { get; set; }

        public string SearchKeyword { get; set; }

        public string Category { get; set; }

        public int TargetLimit { get; set; }

        public bool IsDebug { get; set; }

        public bool IsLoadImage { get; set; }

        public int Page { get; set; }

        public int ScrollKe { get; set; }

        public bool IsProcessing { get; set; }

        public bool IsStopScroll { get; set; }

        public AppSettings Cfg { get; set; }

        public List<LeadTarget> Targets { get; set; }

        public List<Lead> Results { get; set; }

        public List<Log> Logs { get; set; }

        public List<string> ListIds { get; set; }

        public List<string> ListIdsStr { get; set; }

        public int JmlInsert { get; set; }

        public int JmlUpdate { get; set; }

        public int JmlIgnored { get; set; }

        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// The lists are created here so callers can add to them without null checks. The code and
        /// name are stored as given, even if null.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;
            Cfg = cfg;
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();
            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            // LastUpdate is kept in UTC, so comparing it with local times needs a conversion.
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Swaps in the given list references instead of copying their items, so later changes to
        /// the passed lists show up here. Targets, the ID lists and the counters stay as they were.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
