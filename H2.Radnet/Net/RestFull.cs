using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace H2.Radnet.Net
{
    /// <summary>
    /// The client of the Radnet data server (cases and their contents, JSON) and file server (the files).
    /// A refused request, an unknown case or an unreadable answer comes back as a failed CResult.
    /// </summary>
    public class RestFull
    {
        public enum enDownloadFileFormat { Dicom, DicomOriginalFirst, Image }

        private string DataUrl { get; set; }
        private string FileUrl { get; set; }

        public RestFull(string sDataUrl, string sFileUrl)
        {
            DataUrl = sDataUrl.TrimEnd('/');
            FileUrl = sFileUrl.TrimEnd('/');
        }

        /// <summary>The IDs of the cases that the search finds; Data is a List&lt;string&gt;.</summary>
        public CResult GetCaseIdList(ExchangeDicomV2SearchParameter oSearch)
        {
            string sBody = JsonConvert.SerializeObject(oSearch, new StringEnumConverter());
            return Request("GetCaseIdList", DataUrl + "/cases/search", sBody, CResult.enDataStyle.StringList, oAnswer => oAnswer["caseIds"].ToObject<List<string>>());
        }

        /// <summary>The case's study and content IDs; Data is a StudyContentsClass.</summary>
        public CResult GetContentIdList(string sToken, string sCaseId)
        {
            return Request("GetContentIdList " + sCaseId, CaseUrl(sCaseId, "/contents", sToken), null, CResult.enDataStyle.StudyContents, oAnswer => oAnswer.ToObject<StudyContentsClass>());
        }

        /// <summary>The IDs of the same patient's other cases; Data is a List&lt;string&gt;.</summary>
        public CResult GetRelatedCaseList(string sToken, string sCaseId)
        {
            return Request("GetRelatedCaseList " + sCaseId, CaseUrl(sCaseId, "/related", sToken), null, CResult.enDataStyle.StringList, oAnswer => oAnswer["caseIds"].ToObject<List<string>>());
        }

        /// <summary>The case's record as the server sends it; Data is a JObject.</summary>
        public CResult GetContentList(string sToken, string sCaseId)
        {
            return Request("GetContentList " + sCaseId, CaseUrl(sCaseId, "", sToken), null, CResult.enDataStyle.DataTable, oAnswer => oAnswer);
        }

        public string GetFileUrl(enDownloadFileFormat eFormat, string sContentId, string sToken)
        {
            return string.Format("{0}/files/{1}?format={2}&token={3}", FileUrl, Uri.EscapeDataString(sContentId), eFormat, Uri.EscapeDataString(sToken));
        }

        /// <summary>A folder per case under the image folder; an image is not named like the DICOM file.</summary>
        public string GetLocalFilePath(enDownloadFileFormat eFormat, string sImagePath, string sCaseId, string sContentId)
        {
            string sExtension = eFormat == enDownloadFileFormat.Image ? ".jpg" : ".dcm";
            return Path.Combine(sImagePath, sCaseId, sContentId + sExtension);
        }

        private string CaseUrl(string sCaseId, string sPart, string sToken)
        {
            return string.Format("{0}/cases/{1}{2}?token={3}", DataUrl, Uri.EscapeDataString(sCaseId), sPart, Uri.EscapeDataString(sToken));
        }

        /// <summary>GET, or POST of a JSON body; the answer is a JSON object that fRead turns into Data.</summary>
        private CResult Request(string sTitle, string sUrl, string sBody, CResult.enDataStyle eDataStyle, Func<JObject, object> fRead)
        {
            CResult oResult = new CResult();
            try
            {
                string sAnswer;
                using (WebClient oWeb = new WebClient())
                {
                    oWeb.Encoding = Encoding.UTF8;
                    if (sBody == null)
                    {
                        sAnswer = oWeb.DownloadString(sUrl);
                    }
                    else
                    {
                        oWeb.Headers[HttpRequestHeader.ContentType] = "application/json";
                        sAnswer = oWeb.UploadString(sUrl, sBody);
                    }
                }
                oResult.Data = fRead(JObject.Parse(sAnswer));
                oResult.DataStyle = eDataStyle;
            }
            catch (WebException ex)
            {
                HttpWebResponse oResponse = ex.Response as HttpWebResponse;
                string sStatus = oResponse == null ? ex.Status.ToString() : string.Format("{0} {1}", (int)oResponse.StatusCode, oResponse.StatusDescription);
                oResult.AddError(sTitle, "Server status: " + sStatus);
            }
            catch (Exception ex)
            {
                oResult.AddError(sTitle, "Unreadable answer: " + ex.Message);
            }
            return oResult;
        }
    }
}
