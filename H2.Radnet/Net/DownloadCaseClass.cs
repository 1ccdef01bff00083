namespace H2.Radnet.Net
{
    /// <summary>A case waiting in the download queue, with how its files are fetched and announced.</summary>
    public class DownloadCaseClass
    {
        internal string CaseId { get; }
        internal StudyContentsClass StudyContents { get; }
        internal RestFull.enDownloadFileFormat FileFormat { get; }
        internal bool IsAgainDownload { get; }
        internal bool IsBeginAlert { get; }
        internal bool IsFinalAlert { get; }
        internal bool IsOpenFolder { get; }

        /// <summary>The index of the next content to hand out.</summary>
        internal int NextIndex { get; set; }

        public DownloadCaseClass(string sCaseId, StudyContentsClass oStudyContents, RestFull.enDownloadFileFormat eFormat, bool bAgain, bool bBegin, bool bFinal, bool bOpen)
        {
            CaseId = sCaseId;
            StudyContents = oStudyContents;
            FileFormat = eFormat;
            IsAgainDownload = bAgain;
            IsBeginAlert = bBegin;
            IsFinalAlert = bFinal;
            IsOpenFolder = bOpen;
        }
    }
}
