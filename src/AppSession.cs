/*
 * Holds the mutable state of one session: its identity, search inputs, paging counters, processing
 * flags, settings, and lists of targets, results, logs and ids. The constructor starts every list
 * empty; SetData later swaps in new result and log lists and restamps the time.
 */
using System;
using System.Collections.Generic;
using Entity.Model;

namespace Obsalin
{
    public class AppSession
    {
        public string Code { get; set; } = "";
        
        public string Name { get; set; } = "";

        public string LastProcess { get; set; } = "";

        public string SearchKeyword { get; set; } = "";

        public string Category { get; set; } = "";

        public int TargetLimit { get; set; } = 10;

        public bool IsDebug { get; set; } = false;

        public bool IsLoadImage { get; set; } = false;

        /// <summary>
        /// Paging counters start at 1, not 0.
        /// </summary>
        public int Page { get; set; } = 1;
        
        public int ScrollKe { get; set; } = 1;
        
        public bool IsProcessing { get; set; } = false;

        public bool IsStopScroll { get; set; } = false;
        
        public AppSettings Cfg { get; set; }
        
        public List<DataList> Targets { get; set; }

        public List<Lead> Results { get; set; }

        public List<Log> Logs { get; set; }

        public List<string> ListIds { get; set; }

        public List<string> ListIdsStr { get; set; }

        public int JmlInsert { get; set; } = 0;

        public int JmlUpdate { get; set; } = 0;

        public int JmlIgnored { get; set; } = 0;
        
        /// <summary>
        /// Set to the construction time in UTC; within this class only SetData refreshes it.
        /// </summary>
        public DateTime LastUpdate { get; set; } = DateTime.UtcNow;

        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            Cfg = cfg;

            // Lists start empty so callers can add to them right after construction.
            Targets = new List<DataList>();
            Results = new List<Lead>();
            Logs = new List<Log>();

            ListIds = new List<string>();
            ListIdsStr = new List<string>();
        }

        public void SetData(List<Lead> results, List<Log> logs)
        {
            // The caller's lists are stored by reference, so later changes made through them show
            // here too.
            Results = results;
            Logs = logs;

            LastUpdate = DateTime.UtcNow;
        }
    }
}
