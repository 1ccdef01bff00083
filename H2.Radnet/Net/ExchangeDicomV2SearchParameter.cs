using System;
using System.Collections.Generic;

namespace H2.Radnet.Net
{
    /// <summary>A search of the data server for cases; every member goes to the server.</summary>
    public class ExchangeDicomV2SearchParameter
    {
        public enum enStatus { Completed, Confirmed, Shared }
        public enum enSortBy { CompletedDatetime }
        public enum enSortDirection { Descending }

        public string Token { get; set; }
        public int PageSize { get; set; }
        public List<enStatus> FilterStatusList { get; } = new List<enStatus>();
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public enSortBy SortBy { get; set; }
        public enSortDirection SortDirection { get; set; }
    }
}
