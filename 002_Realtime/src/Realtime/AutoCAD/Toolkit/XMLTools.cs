/*
 * Writes and reads XML for AutoCAD work: extractData runs a drawing data extraction over a fixed
 * sample drawing and saves the resulting table as XML, while the nested classes turn DrawingSheet
 * and ObjectPoint collections into XML files and back. The append writers first make sure the
 * target file exists with an empty root, then load it into an XmlDocument, add one element per
 * item and save the whole document over the file. The DrawingSheet reader returns sheets ordered
 * by drawing number; the ObjectPoint reader keeps file order and rebuilds AutoCAD points from
 * their text. XmlUtils sorts attributes and child nodes of any loaded document by name,
 * recursively and in place.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;  
using System.Xml.Linq;
using System.Windows.Media.Media3D;

using AcRxClass = Autodesk.AutoCAD.Runtime.RXClass;
using AcApDataManager = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DataExtraction;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;

using Realtime.Common.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Holds no instance state apart from the constant paths; the nested classes are independent
    /// and can be used without an XMLTools instance.
    /// </summary>
    class XMLTools
    {
        /// <summary>
        /// Folder and file name are concatenated directly, so path must keep its trailing backslash
        /// for path + fileName to form a valid file path.
        /// </summary>
        private const string path = @"c:\Program Files\Autodesk\AutoCAD 2009\Sample\";
        private const string fileName = "Visualization - Aerial.dwg";
        /// <summary>
        /// Fixed output target of extractData; WriteXml creates or overwrites it, and its folder
        /// must already exist.
        /// </summary>
        private const string outputXmlFile = @"D:\Temp\data-extract.xml";

        /// <summary>
        /// Order matters here: the drawing must be added to DrawingList before discovery, discovery
        /// must run before types and properties can be selected, and selection must be set before
        /// ExtractData, because each step reads the settings filled by the one before.
        /// </summary>
        public void extractData()
        {
            // Stops early with a message in the active document's command line, so an active
            // document is required even on this path.
            if (!System.IO.File.Exists(path + fileName))
            {
                AcAp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nFile does not exist.");
                return;
            }

            // prepare the settings parameters that are used to extract the data source
            IDxDrawingDataExtractor extractor = ((IDxExtractionSettings)new DxExtractionSettings()).DrawingDataExtractor;
            // override the settings flags: model space only, including xref dependent and nested objects
            extractor.Settings.ExtractFlags =
                ExtractFlags.ModelSpaceOnly |
                ExtractFlags.XrefDependent |
                ExtractFlags.Nested;
            // add a file reference to the source drawing
            IDxFileReference targetFile = new DxFileReference(path, path + fileName);
            extractor.Settings.DrawingList.AddFile(targetFile);

            // discover the list of options available in the source drawing
            extractor.DiscoverTypesAndProperties(path);
            // Every discovered type is selected below, so the extraction covers all entity types
            // the drawing exposes under the flags set above.
            List<IDxTypeDescriptor> typesFound = extractor.DiscoveredTypesAndProperties;
            // build a list with the selected types (to extract)
            List<string> selectedEntTypes = new List<string>();
            // build a list with the selected properties (to extract)
            List<string> selectedEntProps = new List<string>();

            // Types are added once each, while properties are collected across all types into one
            // flat list.
            foreach (IDxTypeDescriptor typeCandidate in typesFound)
            {
                selectedEntTypes.Add((typeCandidate).GlobalName);

                foreach (IDxPropertyDescriptor propCandidate in (typeCandidate).Properties)
                {
                    // A property name shared by several types is listed only once; without the
                    // check the selected property list would hold duplicates.
                    if (!selectedEntProps.Contains(propCandidate.GlobalName))
                    {
                        selectedEntProps.Add(propCandidate.GlobalName);
                    }
                }
            }
            // set the selected types and properties to the settings collection
            extractor.Settings.SetSelectedTypesAndProperties(typesFound, selectedEntTypes, selectedEntProps);

            // extract the data and build a table reference object 
            extractor.ExtractData(path);
            DataTable data = extractor.ExtractedData;
            // With zero rows no XML is written, so any earlier file at outputXmlFile is left
            // unchanged rather than replaced by an empty table.
            if (data.Rows.Count > 0)
            {
                // define the table name
                data.TableName = "My_Data_Extract";
                // save the fetched data as xml
                data.WriteXml(outputXmlFile);
            }
        }

        /// <summary>
        /// Maps DrawingSheet objects to DrawingSheet elements with ID, FolderName, FileName,
        /// DrawingNumber, DrawingRevision and DrawingTitle children under a DrawingSheets root, the
        /// same layout readXMLCollection expects.
        /// </summary>
        public class XMLWorkDrawingSheet
        {
            private void writeXMLDrawingSheets(string pstrFileNameXML, DrawingSheet[] drawingSheets)
            {
                using (XmlWriter xm = XmlWriter.Create(pstrFileNameXML))
                {
                    xm.WriteStartDocument();
                    xm.WriteStartElement("DrawingSheets");

                    foreach (DrawingSheet dS in drawingSheets)
                    {
                        xm.WriteStartElement("DrawingSheet");
                        xm.WriteElementString("ID", dS.Id.ToString());
                        xm.WriteElementString("FolderName", dS.FolderName);
                        xm.WriteElementString("FileName", dS.FileName);
                        xm.WriteElementString("DrawingNumber", dS.DrawingNumber);
                        xm.WriteElementString("DrawingRevision", dS.DrawingRevision);
                        xm.WriteElementString("DrawingTitle", dS.DrawingTitle);
                        xm.WriteEndElement();
                    }

                    xm.WriteEndElement();
                    xm.WriteEndDocument();
                }

            }

            /// <summary>
            /// Appends rather than replaces: existing DrawingSheet elements in the file are kept
            /// and the new sheets are added after them, so calling this twice with the same
            /// collection stores each sheet twice.
            /// </summary>
            public void writeAppendXMLDrawingSheets(string pstrFileNameXML, DrawingSheets drawingSheets)
            {

                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;

                // A missing file is first created with only an empty DrawingSheets root so that
                // XmlDocument.Load below always has a document element to append to.
                if (!System.IO.File.Exists(pstrFileNameXML))
                {
                    XmlWriter w = XmlWriter.Create(pstrFileNameXML, xws);
                    w.WriteStartDocument();
                    w.WriteStartElement("DrawingSheets");
                    w.WriteEndElement();
                    // Close flushes and releases the new file before XmlDocument.Load opens it
                    // again.
                    w.Close();
                }

                XmlDocument xd = new XmlDocument();
                // A null resolver stops Load from fetching any external DTD or entity that the
                // file refers to.
                xd.XmlResolver = null;
                xd.Load(pstrFileNameXML);

                foreach (DrawingSheet dS in drawingSheets)
                {

                    //Create a new node. 
                    XmlElement elem = xd.CreateElement("DrawingSheet");

                    // ID
                    XmlElement elemId = xd.CreateElement("ID");
                    XmlText textId = xd.CreateTextNode(dS.Id.ToString());
                    elemId.AppendChild(textId);
                    elem.AppendChild(elemId);
                    // The same elem is appended to the root after every field; the DOM moves a
                    // node that is already a child instead of copying it, so each sheet ends up as
                    // one DrawingSheet element at the end of the root.
                    xd.DocumentElement.AppendChild(elem);

                    //FolderName
                    XmlElement elemFolderName = xd.CreateElement("FolderName");
                    XmlText textFolderName = xd.CreateTextNode(dS.FolderName);
                    elemFolderName.AppendChild(textFolderName);
                    elem.AppendChild(elemFolderName);
                    xd.DocumentElement.AppendChild(elem);

                    //FileName
                    XmlElement elemFileName = xd.CreateElement("FileName");
                    XmlText textFileName = xd.CreateTextNode(dS.FileName);
                    elemFileName.AppendChild(textFileName);
                    elem.AppendChild(elemFileName);
                    xd.DocumentElement.AppendChild(elem);

                    //DrawingNumber
                    XmlElement elemDrawingNumber = xd.CreateElement("DrawingNumber");
                    XmlText textDrawingNumber = xd.CreateTextNode(dS.DrawingNumber);
                    elemDrawingNumber.AppendChild(textDrawingNumber);
                    elem.AppendChild(elemDrawingNumber);
                    xd.DocumentElement.AppendChild(elem);

                    //DrawingRevision
                    XmlElement elemDrawingRevision = xd.CreateElement("DrawingRevision");
                    XmlText textDrawingRevision = xd.CreateTextNode(dS.DrawingRevision);
                    elemDrawingRevision.AppendChild(textDrawingRevision);
                    elem.AppendChild(elemDrawingRevision);
                    xd.DocumentElement.AppendChild(elem);

                    //DrawingTitle
                    XmlElement elemDrawingTitle = xd.CreateElement("DrawingTitle");
                    XmlText textDrawingTitle = xd.CreateTextNode(dS.DrawingTitle);
                    elemDrawingTitle.AppendChild(textDrawingTitle);
                    elem.AppendChild(elemDrawingTitle);
                    xd.DocumentElement.AppendChild(elem);

                }

                // Saves the whole loaded document plus the new elements over the original file,
                // using XmlDocument's own formatting rather than the indent setting above.
                xd.Save(pstrFileNameXML);

            }

            private static void readXML(string pstrFileNameXML)
            {

                XmlTextReader xmlread = new XmlTextReader(pstrFileNameXML);
                xmlread.XmlResolver = null;
                while (xmlread.Read())
                {

                    switch (xmlread.NodeType)
                    {
                        case XmlNodeType.Element:
                            Console.Write("<" + xmlread.Name);
                            Console.WriteLine(">");
                            break;
                        case XmlNodeType.Text:
                            Console.WriteLine(xmlread.Value);
                            break;
                        case XmlNodeType.EndElement:
                            Console.Write("</" + xmlread.Name);
                            Console.WriteLine(">");
                            break;
                    }
                }
                Console.ReadLine();


            }

            /// <summary>
            /// Reads the file and returns its sheets sorted by DrawingNumber as text; sheets
            /// without a DrawingNumber element are not selected by the sort expression and are left
            /// out of the result.
            /// </summary>
            public DrawingSheets readXMLCollection(string pstrFileNameXML)
            {

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(pstrFileNameXML);

                XmlDocument xmlDocNew = new XmlDocument();
                xmlDocNew.XmlResolver = null;
                // The copy keeps the source's declaration and root element, so after the root is
                // emptied it serves as a sorted container in the same shape as the file.
                xmlDocNew.LoadXml(xmlDoc.OuterXml);

                // RemoveAll drops the root's children and attributes, leaving an empty
                // DrawingSheets element for the sorted sheets.
                xmlDocNew.SelectSingleNode("//DrawingSheets").RemoveAll();

                // The navigator walks the untouched source document, so appending to xmlDocNew in
                // the loop cannot disturb the iteration; because it comes from an XmlDocument
                // node, the IHasXmlNode cast below can reach the underlying nodes.
                XPathNavigator nav = xmlDoc.SelectSingleNode("//DrawingSheets").CreateNavigator();
                XPathExpression expr = nav.Compile("DrawingSheet/DrawingNumber");
                // Sorts ascending by the DrawingNumber text with plain text comparison, not
                // numeric: for numbers "A-10" and "A-2", "A-10" comes first because the character
                // '1' sorts before '2'.
                expr.AddSort(".", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator iterator = nav.Select(expr);

                while (iterator.MoveNext())
                {
                    // Takes the sheet that owns the current DrawingNumber node, so sheets that
                    // share a number are each imported once.
                    XmlNode newXMLNode = ((IHasXmlNode)iterator.Current).GetNode().ParentNode;
                    // Nodes belong to the document that created them, so each sheet must be
                    // imported into xmlDocNew before it can be appended there; appending the
                    // source node directly would throw.
                    XmlNode importNode = xmlDocNew.ImportNode(newXMLNode, true);

                    XmlNode rootNode = xmlDocNew.SelectSingleNode("//DrawingSheets");

                    rootNode.AppendChild(importNode);
                }

                // Read XML Elements

                XmlNodeList nodes = xmlDocNew.DocumentElement.SelectNodes("/DrawingSheets/DrawingSheet");

                DrawingSheets drawingSheetsArray = new DrawingSheets();
                // Child elements are found by name, so a sheet missing any of the six fields makes
                // the indexer return null and the InnerText access throw.
                foreach (XmlNode node in nodes)
                {
                    // Convert.ToInt32 throws on an ID that is not an integer and returns 0 for an
                    // empty ID element, so IDs must round-trip as written by the append method.
                    int intID = Convert.ToInt32(node["ID"].InnerText);
                    string strFolderName = node["FolderName"].InnerText;
                    string strFileName = node["FileName"].InnerText;
                    string strDrawingNumber = node["DrawingNumber"].InnerText;
                    string strDrawingRevision = node["DrawingRevision"].InnerText;
                    string strDrawingTitle = node["DrawingTitle"].InnerText;

                    DrawingSheet ds = new DrawingSheet(intID, strFolderName, strFileName, strDrawingNumber, strDrawingRevision, strDrawingTitle);
                    drawingSheetsArray.Add(ds);
                }

                return drawingSheetsArray;
            }

            private static string XPathLiteral(string value)
            {
                if (!value.Contains("\""))
                    return "\"" + value + "\"";
                if (!value.Contains("'"))
                    return "'" + value + "'";
                return "concat(\"" + value.Replace("\"", "\", '\"', \"") + "\")";
            }
        }

        /// <summary>
        /// Same file layout as the DrawingSheet class, but with an ObjectPoints root and
        /// ObjectPoint elements holding ID, Handle, EntityType, StartPoint and EndPoint, the points
        /// being stored as their ToString text.
        /// </summary>
        public class XMLWorkObjectPoints
        {
            private void writeXMLObjectPoints(string pstrFileNameXML, ObjectPoint[] objectPoints)
            {
                using (XmlWriter xm = XmlWriter.Create(pstrFileNameXML))
                {
                    xm.WriteStartDocument();
                    xm.WriteStartElement("ObjectPoints");

                    foreach (ObjectPoint op in objectPoints)
                    {
                        xm.WriteStartElement("ObjectPoint");
                        xm.WriteElementString("ID", op.Id.ToString());
                        xm.WriteElementString("Handle", op.Handle);
                        xm.WriteElementString("EntityType", op.EntityType);
                        xm.WriteElementString("StartPoint", op.StartPoint.ToString());
                        xm.WriteElementString("EndPoint", op.EndPoint.ToString());
                        xm.WriteEndElement();
                    }

                    xm.WriteEndElement();
                    xm.WriteEndDocument();
                }

            }

            /// <summary>
            /// Appends to an existing file, or to a new one holding only an empty ObjectPoints
            /// root, keeping existing ObjectPoint elements and saving the combined document over
            /// the file.
            /// </summary>
            public void writeAppendXMLObjectPoints(string pstrFileNameXML, ObjectPoints objectPoints)
            {

                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;

                // Creating the root-only file first guarantees DocumentElement is not null when
                // the new elements are appended below.
                if (!System.IO.File.Exists(pstrFileNameXML))
                {
                    XmlWriter w = XmlWriter.Create(pstrFileNameXML, xws);
                    w.WriteStartDocument();
                    w.WriteStartElement("ObjectPoints");
                    w.WriteEndElement();
                    w.Close();
                }

                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(pstrFileNameXML);

                foreach (ObjectPoint op in objectPoints)
                {

                    //Create a new node. 
                    XmlElement elem = xd.CreateElement("ObjectPoint");
                    
                    // ID
                    XmlElement elemID = xd.CreateElement("ID");
                    XmlText textID = xd.CreateTextNode(op.Id.ToString());
                    elemID.AppendChild(textID);
                    elem.AppendChild(elemID);
                    // Re-appending elem after each field moves the existing child rather than
                    // duplicating it, so each point still yields a single ObjectPoint element.
                    xd.DocumentElement.AppendChild(elem);

                    //Handle
                    XmlElement elemHandle = xd.CreateElement("Handle");
                    XmlText textHandle = xd.CreateTextNode(op.Handle);
                    elemHandle.AppendChild(textHandle);
                    elem.AppendChild(elemHandle);
                    xd.DocumentElement.AppendChild(elem);

                    //EntityType
                    XmlElement elemEntityType = xd.CreateElement("EntityType");
                    XmlText textEntityType = xd.CreateTextNode(op.EntityType);
                    elemEntityType.AppendChild(textEntityType);
                    elem.AppendChild(elemEntityType);
                    xd.DocumentElement.AppendChild(elem);

                    //StartPoint
                    XmlElement elemStartPoint = xd.CreateElement("StartPoint");
                    // The point's ToString output is the only stored form of the coordinates;
                    // readXMLCollection parses this text back, so its format must stay readable by
                    // StringTools.StringToPoint3D.
                    XmlText textStartPoint = xd.CreateTextNode(op.StartPoint.ToString());
                    elemStartPoint.AppendChild(textStartPoint);
                    elem.AppendChild(elemStartPoint);
                    xd.DocumentElement.AppendChild(elem);

                    //EndPoint
                    XmlElement elemEndPoint = xd.CreateElement("EndPoint");
                    XmlText textEndPoint = xd.CreateTextNode(op.EndPoint.ToString());
                    elemEndPoint.AppendChild(textEndPoint);
                    elem.AppendChild(elemEndPoint);
                    xd.DocumentElement.AppendChild(elem);


                }

                // Overwrites the file with the loaded content plus every appended ObjectPoint.
                xd.Save(pstrFileNameXML);

            }

            private static void readXML(string pstrFileNameXML)
            {

                XmlTextReader xmlread = new XmlTextReader(pstrFileNameXML);
                xmlread.XmlResolver = null;
                while (xmlread.Read())
                {

                    switch (xmlread.NodeType)
                    {
                        case XmlNodeType.Element:
                            Console.Write("<" + xmlread.Name);
                            Console.WriteLine(">");
                            break;
                        case XmlNodeType.Text:
                            Console.WriteLine(xmlread.Value);
                            break;
                        case XmlNodeType.EndElement:
                            Console.Write("</" + xmlread.Name);
                            Console.WriteLine(">");
                            break;
                    }
                }
                Console.ReadLine();


            }

            /// <summary>
            /// Unlike the DrawingSheet reader this keeps document order and does no sorting.
            /// </summary>
            public ObjectPoints readXMLCollection(string pstrFileNameXML)
            {

                // Read XML Elements

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(pstrFileNameXML);

                // The absolute path only matches ObjectPoint elements that are direct children of
                // an ObjectPoints root; any other root name yields an empty collection.
                XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("/ObjectPoints/ObjectPoint");

                ObjectPoints objectPointsArray = new ObjectPoints();
                foreach (XmlNode node in nodes)
                {
                    int intID = Convert.ToInt32(node["ID"].InnerText);
                    string strHandle = node["Handle"].InnerText;
                    string strEntityType = node["EntityType"].InnerText;
                    // The stored text is parsed into a WPF Media3D Point3D, since StringTools
                    // returns that type rather than an AutoCAD point.
                    Point3D pointStart = StringTools.StringToPoint3D(node["StartPoint"].InnerText);
                    Point3D pointEnd = StringTools.StringToPoint3D(node["EndPoint"].InnerText);

                    // Copies X, Y and Z into AutoCAD Geometry Point3d values because the
                    // ObjectPoint constructor takes that type.
                    Point3d p3 = new Point3d(pointStart.X, pointStart.Y, pointStart.Z);
                    Point3d p4 = new Point3d(pointEnd.X, pointEnd.Y, pointEnd.Z);

                    ObjectPoint op = new ObjectPoint(intID, strHandle, strEntityType, p3, p4);
                    objectPointsArray.Add(op);
                }

                return objectPointsArray;
            }
        }

        /// <summary>
        /// All members are static, so the class is only used through its type name.
        /// </summary>
        public abstract class XmlUtils
        {
            /// <summary>
            /// Sorts the attributes and child nodes of the specified node alphabetically by name.
            /// </summary>
            /// <param name="document">An XmlDocument to be sorted.</param>
            public static void SortXml(XmlDocument document)
            {
                // Starts at the document element, so the XML declaration and other top-level nodes
                // outside the root are left in place.
                SortXml(document.DocumentElement);
            }

            /// <summary>
            /// Sorts the attributes and child nodes of the specified node alphabetically by name.
            /// </summary>
            /// <param name="rootNode">An XmlNode to be sorted.</param>
            public static void SortXml(XmlNode rootNode)
            {
                // Each level sorts its own attributes and children before descending, so the
                // foreach below enumerates a list that no longer changes; the recursive calls only
                // reorder grandchildren and deeper nodes.
                SortAttributes(rootNode.Attributes);
                SortElements(rootNode);
                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    SortXml(node);
                }
            }

            /// <summary>
            /// Sorts the attributes alphabetically by name.
            /// </summary>
            /// <param name="attribCol">An XmlAttributeCollection to be sorted.</param>
            public static void SortAttributes(XmlAttributeCollection attribCol)
            {
                // Non-element nodes such as text or comments have a null Attributes collection,
                // and the recursive walk reaches them too.
                if (attribCol == null)
                {
                    return;
                }

                // Bubble sort: passes repeat until a full pass makes no swap; names that compare
                // equal are never swapped, so their original order is kept.
                bool exchanged = true;
                while (exchanged)
                {
                    exchanged = false;
                    for (int i = 1; i < attribCol.Count; i++)
                    {
                        // Comparison ignores case; for attributes named "b", "A", "c", the first
                        // pass finds "A" below "b", moves it ahead to give "A", "b", "c", and the
                        // second pass makes no swap and ends the loop.
                        if (string.Compare(attribCol[i].Name, attribCol[i - 1].Name, true) < 0)
                        {
                            // InsertBefore on an attribute already in the collection moves it, so
                            // this swaps it with its left neighbour.
                            attribCol.InsertBefore(attribCol[i], attribCol[i - 1]);
                            exchanged = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Sorts the child nodes alphabetically by name.
            /// </summary>
            /// <param name="node">An XmlNode to be sorted.</param>
            public static void SortElements(XmlNode node)
            {
                // Same case-insensitive bubble sort as for attributes, applied to all child nodes,
                // so text, comment and element nodes are ordered together by their Name.
                bool exchanged = true;
                while (exchanged)
                {
                    exchanged = false;
                    for (int i = 1; i < node.ChildNodes.Count; i++)
                    {
                        if (string.Compare(node.ChildNodes[i].Name, node.ChildNodes[i - 1].Name, true) < 0)
                        {
                            // InsertBefore with an existing child moves that child one place left;
                            // ChildNodes is a live list, so the next index sees the new order.
                            node.InsertBefore(node.ChildNodes[i], node.ChildNodes[i - 1]);
                            exchanged = true;
                        }
                    }
                }
            }
        }
    }
}
