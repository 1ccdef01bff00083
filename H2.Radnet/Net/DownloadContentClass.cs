/*
 * Gives the download side a view of one content of a queued case. It keeps only the case and an
 * index, and reads every value from the case each time it is asked, so the ID and the counts come
 * from the case's ContentIdList as it is at that moment.
 */
namespace H2.Radnet.Net
{
    /// <summary>One content of a queued case, as the queue hands it out.</summary>
    public class DownloadContentClass
    {
        private readonly DownloadCaseClass m_oCase;
        private readonly int m_nIndex;

        internal DownloadContentClass(DownloadCaseClass oCase, int nIndex)
        {
            m_oCase = oCase;
            m_nIndex = nIndex;
        }

        public string CaseId => m_oCase.CaseId;
        public string ContentId => m_oCase.StudyContents.ContentIdList[m_nIndex];
        public RestFull.enDownloadFileFormat FileFormat => m_oCase.FileFormat;

        public string PatientId => m_oCase.StudyContents.PatientId;
        public string PatientName => m_oCase.StudyContents.PatientName;
        public string PatientSex => m_oCase.StudyContents.PatientSex;
        public string PatientBirthDay => m_oCase.StudyContents.PatientBirthDay;
        public string Modality => m_oCase.StudyContents.Modality;
        public string BodyPart => m_oCase.StudyContents.BodyPart;
        public string StudyDate => m_oCase.StudyContents.StudyDate;
        public string StudyTime => m_oCase.StudyContents.StudyTime;
        public string StudyUID => m_oCase.StudyContents.StudyUID;
        public string StudyDesc => m_oCase.StudyContents.StudyDesc;

        public bool IsAgainDownload => m_oCase.IsAgainDownload;
        public bool IsBeginAlert => m_oCase.IsBeginAlert;
        public bool IsFinalAlert => m_oCase.IsFinalAlert;
        public bool IsOpenFolder => m_oCase.IsOpenFolder;

        public bool IsFirstItem => m_nIndex == 0;
        /// <summary>
        /// Example: with 3 contents, index 2 is last and CurrentCount gives 3-2-1 = 0, while index
        /// 0 leaves 2. A case with a single content has a first item that is also its last.
        /// </summary>
        public bool IsLastItem => m_nIndex == MaximumCount - 1;

        /// <summary>The case's number of contents.</summary>
        public int MaximumCount => m_oCase.StudyContents.ContentIdList.Count;

        /// <summary>How many of the case's contents remain after this one.</summary>
        public int CurrentCount => MaximumCount - m_nIndex - 1;
    }
}
