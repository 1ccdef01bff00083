/*
 * Collects the messages of a call in one list and carries the data the call returns, with a data
 * style that tells the reader how to cast it. AddWarning and both AddError overloads feed the list
 * through AddMessage, and AddResult merges in another result's messages. IsFailed and IsSucceed
 * scan the list on each read, so a result fails once any Error message is in it, whether added
 * here or merged in. Dispose empties the list and drops the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace H2.Radnet
{
    /// <summary>
    /// The outcome of a call: its messages, and the data that the call returns.
    /// </summary>
    public class CResult : IDisposable
    {
        public enum enStatus { Information, Warning, Error }
        public enum enButtons { OK }
        public enum enDefaultButton { Button1 }
        public enum enResult { OK }
        public enum enDataStyle { None, StringList, StudyContents, DataTable }

        internal class MessageClass
        {
            public bool IsLog { get; set; }
            public string Title { get; set; }
            public string Text { get; set; }
            public enStatus Status { get; set; }
        }

        internal List<MessageClass> MessageList { get; } = new List<MessageClass>();

        public object Data { get; set; }
        public enDataStyle DataStyle { get; set; } = enDataStyle.None;

        public bool IsFailed
        {
            get
            {
                // An empty list, or one holding only warnings and information, counts as not
                // failed.
                return MessageList.Any(oMessage => oMessage.Status == enStatus.Error);
            }
        }

        public bool IsSucceed
        {
            get
            {
                return IsFailed == false;
            }
        }

        /// <param name="bIsLog">LogClass.Write(CResult) writes only the messages added with true.</param>
        /// <remarks>sSource, eButtons, eDefaultButton and eResult are taken as the callers pass them; nothing reads them.</remarks>
        public void AddMessage(bool bIsLog, string sSource, string sTitle, string sText, enStatus eStatus, enButtons eButtons, enDefaultButton eDefaultButton, enResult eResult)
        {
            MessageClass oMessage = new MessageClass();
            oMessage.IsLog = bIsLog;
            oMessage.Title = sTitle;
            oMessage.Text = sText;
            oMessage.Status = eStatus;
            MessageList.Add(oMessage);
        }

        public void AddWarning(string sTitle, string sText)
        {
            // The title is passed again as the source. Warnings and errors are always marked for
            // the log, so LogClass.Write(CResult) writes both.
            AddMessage(true, sTitle, sTitle, sText, enStatus.Warning, enButtons.OK, enDefaultButton.Button1, enResult.OK);
        }

        public void AddError(string sTitle, string sText)
        {
            AddMessage(true, sTitle, sTitle, sText, enStatus.Error, enButtons.OK, enDefaultButton.Button1, enResult.OK);
        }

        public void AddError(Exception ex)
        {
            // The title is the exception's type name, such as IOException. The text is
            // ex.ToString(), which holds the message and the stack trace.
            AddError(ex.GetType().Name, ex.ToString());
        }

        public void AddResult(CResult oResult)
        {
            // Only the messages are taken, not Data or DataStyle. The same MessageClass objects
            // then sit in both lists.
            MessageList.AddRange(oResult.MessageList);
        }

        public void Dispose()
        {
            MessageList.Clear();
            Data = null;
        }
    }
}
