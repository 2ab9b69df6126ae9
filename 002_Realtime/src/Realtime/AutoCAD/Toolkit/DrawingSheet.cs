/*
 * Holds six values for one sheet. They are taken once through the constructor and exposed by
 * getters only, so an instance can't change after it is built.
 */
using System;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// A read-only entry of the drawing sheet register written and read by XMLTools.
    /// </summary>
    public class DrawingSheet
    {
        private int _id;
        private string _folderName;
        private string _fileName;
        private string _drawingNumber;
        private string _drawingRevision;
        private string _drawingTitle;

        /// <summary>
        /// Stores each argument as given, with no checks, so null or empty strings come back
        /// unchanged from the getters.
        /// </summary>
        public DrawingSheet(int id, string folderName, string fileName, string drawingNumber, string drawingRevision, string drawingTitle)
        {
            _id = id;
            _folderName = folderName;
            _fileName = fileName;
            _drawingNumber = drawingNumber;
            _drawingRevision = drawingRevision;
            _drawingTitle = drawingTitle;
        }

        /// <summary>
        /// Id is a plain int and nothing here keeps it unique; DrawingSheets.Add also accepts
        /// duplicates.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        public string FolderName
        {
            get { return _folderName; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public string DrawingNumber
        {
            get { return _drawingNumber; }
        }

        public string DrawingRevision
        {
            get { return _drawingRevision; }
        }

        public string DrawingTitle
        {
            get { return _drawingTitle; }
        }
    }
}
