/*
 * Holds a case's patient and study details as strings, together with the IDs of its contents.
 * RestFull fills it from the server's JSON, and the download queue hands out its contents one
 * index at a time. ContentIdList starts as an empty list, not null.
 */
using System.Collections.Generic;

namespace H2.Radnet.Net
{
    /// <summary>A case's study and the IDs of its contents.</summary>
    public class StudyContentsClass
    {
        public string PatientId { get; set; }
        public string PatientName { get; set; }
        public string PatientSex { get; set; }
        public string PatientBirthDay { get; set; }
        public string Modality { get; set; }
        public string BodyPart { get; set; }
        public string StudyDate { get; set; }
        public string StudyTime { get; set; }
        public string StudyUID { get; set; }
        public string StudyDesc { get; set; }
        public List<string> ContentIdList { get; set; } = new List<string>();
    }
}
