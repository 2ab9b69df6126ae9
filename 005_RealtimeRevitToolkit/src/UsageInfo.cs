/*
 * Holds one usage record: user and machine identity, product version and build, the model file's
 * name, path, size and workshared flag, and timestamps around opening and closing.
 */
using Autodesk.Revit.DB;
using RestSharp;
using System;
using System.Net;
using System.Net.Sockets;

namespace Realtime.Revit.Toolkit
{
    public class UsageInfo
    {
        public string DomainName { get; set; }
        public string ComputerName { get; set; }
        public string IPAddress { get; set; }
        public string NetLoginName { get; set; }
        public string RevitUserName { get; set; }
        public string ProductType { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public long FileSize { get; set; }
        public bool Workshared { get; set; }
        /// <summary>
        /// Each start and finish pair gives a duration by subtraction, e.g. OpeningFinish minus
        /// OpeningStart is the time spent opening.
        /// </summary>
        public DateTime OpeningStart { get; set; }
        public DateTime OpeningFinish { get; set; }
        public DateTime ClosingStart { get; set; }
        public DateTime ClosingFinish { get; set; }
    }
}
