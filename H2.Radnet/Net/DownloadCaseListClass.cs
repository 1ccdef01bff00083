using System.Collections.Generic;
using System.Linq;

namespace H2.Radnet.Net
{
    /// <summary>
    /// The cases waiting for download. Cases are added by the command worker and taken by the
    /// download timer, so every member locks.
    /// </summary>
    public class DownloadCaseListClass
    {
        private readonly LinkedList<DownloadCaseClass> m_oCaseList = new LinkedList<DownloadCaseClass>();

        public int Count
        {
            get
            {
                lock (m_oCaseList)
                {
                    return m_oCaseList.Count;
                }
            }
        }

        /// <summary>Puts the case at the end; false, and nothing added, when its case ID is already waiting.</summary>
        public bool Add(DownloadCaseClass oCase)
        {
            return Insert(oCase, false);
        }

        /// <summary>Puts the case at the front; false, and nothing added, when its case ID is already waiting.</summary>
        public bool AddFirst(DownloadCaseClass oCase)
        {
            return Insert(oCase, true);
        }

        private bool Insert(DownloadCaseClass oCase, bool bFirst)
        {
            lock (m_oCaseList)
            {
                if (m_oCaseList.Any(oWaiting => oWaiting.CaseId == oCase.CaseId))
                {
                    return false;
                }
                if (bFirst)
                {
                    m_oCaseList.AddFirst(oCase);
                }
                else
                {
                    m_oCaseList.AddLast(oCase);
                }
                return true;
            }
        }

        /// <summary>The next content of the first case, which leaves the queue with its last content; null when nothing waits.</summary>
        public DownloadContentClass GetDownloadContent()
        {
            lock (m_oCaseList)
            {
                while (m_oCaseList.Count > 0)
                {
                    DownloadCaseClass oCase = m_oCaseList.First.Value;
                    if (oCase.NextIndex < oCase.StudyContents.ContentIdList.Count)
                    {
                        DownloadContentClass oContent = new DownloadContentClass(oCase, oCase.NextIndex);
                        oCase.NextIndex++;
                        if (oContent.IsLastItem)
                        {
                            m_oCaseList.RemoveFirst();
                        }
                        return oContent;
                    }
                    m_oCaseList.RemoveFirst();
                }
                return null;
            }
        }
    }
}
