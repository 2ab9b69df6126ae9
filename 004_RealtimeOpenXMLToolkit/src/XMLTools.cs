/*
 * Loads an XML file of line segments and turns each ObjectPoint element into an ObjectPoint built
 * from its StartPoint and EndPoint text, which StringTools.StringToPoint3D parses, then returns
 * the filled collection.
 */
using System;
using System.Windows.Media.Media3D;
using System.Xml;

using Realtime.Common.Toolkit;

namespace Realtime.OpenXML.Toolkit
{
    /// <summary>
    /// Reads the space-frame lines that the AutoCAD toolkit exports to XML
    /// (ObjectPoints/ObjectPoint with StartPoint and EndPoint).
    /// </summary>
    public class XMLTools
    {
        public class XMLWorkObjectPoints
        {
            public static ObjectPoints readXMLCollection(string pstrFileNameXML)
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, the loader does not fetch any external DTDs or entities that
                // the file refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(pstrFileNameXML);

                ObjectPoints objectPoints = new ObjectPoints();
                // The path is absolute, so a root element not named ObjectPoints yields no nodes
                // and an empty collection.
                foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("/ObjectPoints/ObjectPoint"))
                {
                    Point3D pointStart = StringTools.StringToPoint3D(node["StartPoint"].InnerText);
                    Point3D pointEnd = StringTools.StringToPoint3D(node["EndPoint"].InnerText);
                    objectPoints.Add(new ObjectPoint(pointStart, pointEnd));
                }
                return objectPoints;
            }
        }
    }
}
