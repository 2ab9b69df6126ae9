/*
 * Collects, for each group type in a Revit document, the type name, how many placed groups use it
 * and how many members such a group has. Each audit method walks the group types and, for each
 * one, re-queries the document's groups with a fresh FilteredElementCollector matched on the type
 * id. groupDataImplementation keeps only the types with an instance in a given built-in category,
 * which the detail and model wrappers supply. The GroupData records are passed to
 * writeGroupDataToFile, which rewrites a fixed output file as CSV and opens it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using SimpleLogger;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Principal;
using Wv = Autodesk.Revit.DB.WorksharingUtils;
using Txt = System.IO.File;


namespace Realtime.Revit.Toolkit
{
	/// <summary>
	/// Tools for auditing the groups.
	/// </summary>
	class GroupAuditTools
	{
		#region Data 
		/// <summary>
		/// Holds one row of the audit: a group type name, the number of placed groups of that type
		/// and the member count of one such group; the fields are public so writeGroupDataToFile
		/// reads them directly.
		/// </summary>
		public class GroupData
		{
			public string name;
			public int numberOfInstances = 0;
			public int numberOfElements = 0;
			public GroupData() { }
			/// <summary>
			/// The arguments run name, instances, elements, while the CSV columns run Name,
			/// Elements, Instances.
			/// </summary>
			public GroupData(string _Name, int NumberOfInstances, int NumberOfElements)
			{
				this.name = _Name;
				this.numberOfInstances = NumberOfInstances;
				this.numberOfElements = NumberOfElements;
			}
		}
		#endregion

		#region groupAudit

		public void groupAudit(Document doc)
		{
			List<Group> groups = (from e in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() select e).ToList<Group>();
			List<GroupType> types = (from e in new FilteredElementCollector(doc).OfClass(typeof(GroupType)).Cast<GroupType>() select e).ToList<GroupType>();
			List<Tuple<String, Int32, Int32>> groupData = new List<Tuple<string, int, int>>();
			foreach (GroupType groupType in types)
			{
				Int32 nrOfElements = 0;
				// Each pass overwrites rather than adds, so nrOfElements ends as the member count
				// of the last group of this type the collector yields, and stays 0 when the type
				// has no placed groups; three groups of five members each give 5.
				foreach (Group g in from g in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() where g.GroupType.Id == groupType.Id select g)
				{
					nrOfElements = g.GetMemberIds().Count;
				}

				// Groups whose GroupType is null are skipped, so this counts only placed groups of
				// this exact type.
				Int32 nrOfInstances = ((from g in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() where g.GroupType != null && g.GroupType.Id == groupType.Id select g).Count());
				// Shows one dialog per group type, with the name and member count on the first
				// line and the instance count on the next.
				TaskDialog.Show("number", ((Element)groupType).Name + " = " + nrOfElements + Environment.NewLine + nrOfInstances);
				groupData.Add(new Tuple<string, int, int>(((Element)groupType).Name, nrOfInstances, nrOfElements));
			}
		}

		public void getOfficeGroupInfo(Document doc)
		{
			namedGroupDataImplementation(doc, GroupNamePrefix.Office);
		}

		public void getKitchenGroupInfo(Document doc)
		{
			namedGroupDataImplementation(doc, GroupNamePrefix.Kitchen);
		}

		public void namedGroupDataImplementation(Document doc, GroupNamePrefix prefix)
		{
		}

		public void getDetailGroupInfo(Document doc)
		{
			groupDataImplementation(doc, Autodesk.Revit.DB.BuiltInCategory.OST_IOSDetailGroups);
		}

		public void getModelGroupInfo(Document doc)
		{
			groupDataImplementation(doc, Autodesk.Revit.DB.BuiltInCategory.OST_IOSModelGroups);
		}

		public void groupDataImplementation(Document doc, BuiltInCategory cat)
		{
			List<Group> groups = (from e in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() select e).ToList<Group>();
			List<GroupType> types = (from e in new FilteredElementCollector(doc).OfClass(typeof(GroupType)).Cast<GroupType>() select e).ToList<GroupType>();
			List<GroupData> groupData = new List<GroupData>();
			Int32 nrOfElements = 0;

			foreach (GroupType groupType in types)
			{
				// A type qualifies when any of its groups has the requested category, compared as
				// integers with the BuiltInCategory value, which separates detail from model group
				// types; because a match needs at least one instance, the loop below always sets
				// nrOfElements for this type.
				if ((from q in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() where q.GroupType.Id == groupType.Id && q.Category.Id.IntegerValue == (int)cat select q).FirstOrDefault<Group>() != null)
				{
					foreach (Group g in from g in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() where g.GroupType.Id == groupType.Id select g)
					{
						nrOfElements = g.GetMemberIds().Count;
						foreach (ElementId elemId in g.GetMemberIds())
						{
							Element e = doc.GetElement(elemId);
						}
					}
					Int32 nrOfInstances = ((from g in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() where g.GroupType != null && g.GroupType.Id == groupType.Id select g).Count());
					groupData.Add(new GroupData(((Element)groupType).Name, nrOfInstances, nrOfElements));
				}
			}
			writeGroupDataToFile(groupData);
		}

		public static Result groupAuditUsingCustomClassToStoreData(Document doc)
		{
			List<Group> groups = (from e in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() select e).ToList<Group>();
			List<GroupType> types = (from e in new FilteredElementCollector(doc).OfClass(typeof(GroupType)).Cast<GroupType>() select e).ToList<GroupType>();
			List<GroupData> groupData = new List<GroupData>();
			Int32 nrOfElements = 0;
			foreach (GroupType groupType in types)
			{
				foreach (Group g in from g in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() where g.GroupType.Id == groupType.Id select g)
				{
					nrOfElements = g.GetMemberIds().Count;
				}

				Int32 nrOfInstances = ((from g in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>() where g.GroupType != null && g.GroupType.Id == groupType.Id select g).Count());
				groupData.Add(new GroupData(((Element)groupType).Name, nrOfInstances, nrOfElements));
			}
			writeGroupDataToFile(groupData);
			// Returns Succeeded whenever the loop and the file write finish without throwing.
			return Result.Succeeded;
		}

		private static void writeGroupDataToFile(List<GroupData> data)
		{
			String path = @"D:\_TempRubbishDelete\output.txt";
			// Opening the StreamWriter on the path recreates the file, so only the latest audit is
			// kept.
			using (StreamWriter sw = new StreamWriter(path))
			{
				sw.WriteLine("Name,Elements,Instances");
				foreach (GroupData d in data)
					sw.WriteLine(d.name + "," + d.numberOfElements + "," + d.numberOfInstances);
			}
			// Process.Start on a file path opens the file with the application associated with its
			// extension.
			Process.Start(path);
		}

		/// <summary>
		/// Writes the tuple items in stored order with no header; for tuples built the way
		/// groupAudit builds them, that is name, instances, elements.
		/// </summary>
		private void writeTupleToFile(List<Tuple<String, Int32, Int32>> data)
		{
			using (StreamWriter sw = new StreamWriter(@"D:\_TempRubbishDelete\output.txt"))
			{
				foreach (Tuple<String, Int32, Int32> d in data)
					sw.WriteLine(d.Item1 + "," + d.Item2 + "," + d.Item3);
			}
		}

		private void writeTupleToFile(List<Tuple<String, Int32, Int32, Int32>> data)
		{
			using (StreamWriter sw = new StreamWriter(@"D:\_TempRubbishDelete\output.txt"))
			{
				foreach (Tuple<String, Int32, Int32, Int32> d in data)
					sw.WriteLine(d.Item1 + "," + d.Item2 + "," + d.Item3 + "," + d.Item4);
			}
		}
		#endregion

		#region NamePrefix
		/// <summary>
		/// Prefix values that the office and kitchen wrappers pass to namedGroupDataImplementation;
		/// Bath has no wrapper here.
		/// </summary>
		public enum GroupNamePrefix
		{
			Office,
			Kitchen,
			Bath
		}
		#endregion
	}
}
