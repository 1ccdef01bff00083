// STAND-IN: a small replacement for the Radnet data and file servers, which can't be had here.
// It answers what H2.Radnet.Net.RestFull asks, from catalogue.json in a data folder:
//   {"cases": [{"caseId", "requestId", "status", "completedDatetime", "patientId", "patientName",
//     "patientSex", "patientBirthDay", "modality", "bodyPart", "studyDate", "studyTime", "studyUID",
//     "studyDesc", "contents": [{"contentId", "dicom", "original" (optional), "image"}]}]}
// where dicom, original and image name files in the data folder.
// Run: RadnetStub.exe <port> <data folder> <token>; it listens on http://127.0.0.1:<port>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace RadnetStub
{
    public class RadnetServer : IDisposable
    {
        private readonly HttpListener m_oListener = new HttpListener();
        private readonly string m_sDataFolder;
        private readonly string m_sToken;
        private readonly List<JObject> m_oCaseList;

        public RadnetServer(int nPort, string sDataFolder, string sToken)
        {
            m_sDataFolder = sDataFolder;
            m_sToken = sToken;
            JObject oCatalogue = JObject.Parse(File.ReadAllText(Path.Combine(sDataFolder, "catalogue.json")));
            m_oCaseList = oCatalogue["cases"].Children<JObject>().ToList();
            m_oListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", nPort));
            m_oListener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public static void Main(string[] asArgs)
        {
            using (new RadnetServer(int.Parse(asArgs[0]), asArgs[1], asArgs[2]))
            {
                Console.WriteLine("Radnet stand-in listening on http://127.0.0.1:{0}/", asArgs[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Listen()
        {
            while (m_oListener.IsListening)
            {
                HttpListenerContext oContext;
                try
                {
                    oContext = m_oListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(oContext);
                }
                catch (Exception ex)
                {
                    Reply(oContext.Response, 500, ex.Message);
                }
            }
        }

        private void Answer(HttpListenerContext oContext)
        {
            HttpListenerRequest oRequest = oContext.Request;
            HttpListenerResponse oResponse = oContext.Response;
            string[] asPath = oRequest.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();

            JObject oSearch = null;
            string sToken = oRequest.QueryString["token"];
            if (oRequest.HttpMethod == "POST")
            {
                using (StreamReader oReader = new StreamReader(oRequest.InputStream, Encoding.UTF8))
                {
                    oSearch = JObject.Parse(oReader.ReadToEnd());
                }
                sToken = (string)oSearch["Token"];
            }
            if (sToken != m_sToken)
            {
                Reply(oResponse, 401, "wrong token");
                return;
            }

            if (asPath.Length == 2 && asPath[0] == "cases" && asPath[1] == "search" && oSearch != null)
            {
                ReplyJson(oResponse, new JObject(new JProperty("caseIds", Search(oSearch))));
                return;
            }
            if (asPath.Length == 2 && asPath[0] == "files")
            {
                string sFile = FindFile(asPath[1], oRequest.QueryString["format"]);
                if (sFile == null)
                {
                    Reply(oResponse, 404, "no such file");
                    return;
                }
                byte[] btFile = File.ReadAllBytes(sFile);
                oResponse.ContentType = "application/octet-stream";
                oResponse.ContentLength64 = btFile.Length;
                oResponse.OutputStream.Write(btFile, 0, btFile.Length);
                oResponse.Close();
                return;
            }

            JObject oCase = asPath.Length >= 2 && asPath[0] == "cases" ? m_oCaseList.FirstOrDefault(o => (string)o["caseId"] == asPath[1]) : null;
            if (oCase == null)
            {
                Reply(oResponse, 404, "no such case");
            }
            else if (asPath.Length == 2)
            {
                ReplyJson(oResponse, oCase);
            }
            else if (asPath[2] == "contents")
            {
                JObject oStudy = (JObject)oCase.DeepClone();
                oStudy.Remove("contents");
                oStudy["contentIdList"] = new JArray(oCase["contents"].Select(o => o["contentId"]));
                ReplyJson(oResponse, oStudy);
            }
            else if (asPath[2] == "related")
            {
                IEnumerable<JToken> oRelated = m_oCaseList.Where(o => o != oCase && (string)o["patientId"] == (string)oCase["patientId"]).Select(o => o["caseId"]);
                ReplyJson(oResponse, new JObject(new JProperty("caseIds", new JArray(oRelated))));
            }
            else
            {
                Reply(oResponse, 404, "no such request");
            }
        }

        /// <summary>The IDs of the cases whose status is in the filter (any, when it is empty) and that were completed within the dates, sorted by that time, at most a page.</summary>
        private JArray Search(JObject oSearch)
        {
            List<string> asStatus = oSearch["FilterStatusList"].Select(o => (string)o).ToList();
            DateTime dttStart = (DateTime)oSearch["StartDate"];
            DateTime dttEnd = (DateTime)oSearch["EndDate"];
            IEnumerable<JObject> oFound = m_oCaseList.Where(o => asStatus.Count == 0 || asStatus.Contains((string)o["status"]))
                .Where(o => (DateTime)o["completedDatetime"] >= dttStart && (DateTime)o["completedDatetime"] <= dttEnd);
            oFound = (string)oSearch["SortDirection"] == "Descending"
                ? oFound.OrderByDescending(o => (DateTime)o["completedDatetime"])
                : oFound.OrderBy(o => (DateTime)o["completedDatetime"]);
            return new JArray(oFound.Take((int)oSearch["PageSize"]).Select(o => o["caseId"]));
        }

        /// <summary>The content's file in that format; DicomOriginalFirst takes the original where there is one. Null when unknown or missing.</summary>
        private string FindFile(string sContentId, string sFormat)
        {
            JToken oContent = m_oCaseList.SelectMany(o => o["contents"]).FirstOrDefault(o => (string)o["contentId"] == sContentId);
            if (oContent == null)
            {
                return null;
            }
            string sName = (string)oContent["dicom"];
            if (sFormat == "Image")
            {
                sName = (string)oContent["image"];
            }
            else if (sFormat == "DicomOriginalFirst" && oContent["original"] != null)
            {
                sName = (string)oContent["original"];
            }
            string sFile = sName == null ? null : Path.Combine(m_sDataFolder, sName);
            return sFile != null && File.Exists(sFile) ? sFile : null;
        }

        private static void ReplyJson(HttpListenerResponse oResponse, JObject oAnswer)
        {
            oResponse.ContentType = "application/json";
            Reply(oResponse, 200, oAnswer.ToString());
        }

        private static void Reply(HttpListenerResponse oResponse, int nStatus, string sText)
        {
            byte[] btText = Encoding.UTF8.GetBytes(sText);
            oResponse.StatusCode = nStatus;
            oResponse.ContentLength64 = btText.Length;
            oResponse.OutputStream.Write(btText, 0, btText.Length);
            oResponse.Close();
        }

        public void Dispose()
        {
            m_oListener.Close();
        }
    }
}
