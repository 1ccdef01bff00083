/*
 * Tests CResult and the download queue directly, without a form. The CResult checks cover how
 * warnings, errors and merged results decide success, and that writing an empty result adds
 * nothing to the log. The queue checks cover refusal of a case already queued, insertion at the
 * front, and the order and counters of the contents handed out.
 */
using System;
using H2.Radnet;
using H2.Radnet.Net;
using Xunit;

namespace GalmeMex.Tests
{
    public class RuleTests
    {
        [Fact]
        public void AnErrorFailsAResultAndAddResultCarriesItOver()
        {
            CResult oResult = new CResult();
            // A warning alone leaves the result succeeded.
            oResult.AddWarning("warning", "");
            Assert.True(oResult.IsSucceed);

            CResult oOther = new CResult();
            oOther.AddError(new InvalidOperationException());
            Assert.True(oOther.IsFailed);
            // Merging a failed result fails the receiving one.
            oResult.AddResult(oOther);
            Assert.True(oResult.IsFailed);

            // The title names the log folder that Log.Mark measures; an unchanged length after the
            // write shows an empty result writes nothing.
            LogClass.SetAppTitle("GALMEMEX");
            long nMark = Log.Mark();
            LogClass.Write(new CResult());
            Assert.Equal(nMark, Log.Mark());
        }

        [Fact]
        public void TheQueueRefusesWaitingCasesAndHandsOutContentsInOrder()
        {
            StudyContentsClass oTwo = new StudyContentsClass();
            oTwo.ContentIdList.AddRange(new[] { "1", "2" });
            StudyContentsClass oOne = new StudyContentsClass();
            oOne.ContentIdList.Add("3");
            RestFull.enDownloadFileFormat eFormat = RestFull.enDownloadFileFormat.Dicom;

            DownloadCaseListClass oList = new DownloadCaseListClass();
            Assert.True(oList.Add(new DownloadCaseClass("A", oTwo, eFormat, false, false, false, false)));
            // A case id already queued is refused even through AddFirst, while a new id goes in
            // front of A.
            Assert.False(oList.AddFirst(new DownloadCaseClass("A", oOne, eFormat, false, false, false, false)));
            Assert.True(oList.AddFirst(new DownloadCaseClass("B", oOne, eFormat, false, false, false, false)));
            Assert.Equal(2, oList.Count);

            DownloadContentClass oContent = oList.GetDownloadContent();
            // CurrentCount is the number of that case's contents still to come: B has one content,
            // so 0 remain, and A gives 1 and then 0; a case leaves Count once its last content is
            // handed out.
            Assert.Equal(("B", "3", true, true, 1, 0), (oContent.CaseId, oContent.ContentId, oContent.IsFirstItem, oContent.IsLastItem, oContent.MaximumCount, oContent.CurrentCount));
            oContent = oList.GetDownloadContent();
            Assert.Equal(("A", "1", true, false, 2, 1), (oContent.CaseId, oContent.ContentId, oContent.IsFirstItem, oContent.IsLastItem, oContent.MaximumCount, oContent.CurrentCount));
            Assert.Equal(1, oList.Count);
            oContent = oList.GetDownloadContent();
            Assert.Equal(("A", "2", false, true, 2, 0), (oContent.CaseId, oContent.ContentId, oContent.IsFirstItem, oContent.IsLastItem, oContent.MaximumCount, oContent.CurrentCount));
            Assert.Equal(0, oList.Count);
            // An empty queue returns null.
            Assert.Null(oList.GetDownloadContent());
        }
    }
}
