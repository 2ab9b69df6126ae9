/*
 * Sets the leader arrowhead of each family type in the document that accepts it to the arrowhead
 * style named "Arrow Filled 30 Degree", all inside one transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Linq;

namespace Realtime.Revit.Toolkit
{
	class LeaderTools
	{
		#region UpdateLeaders
		public void UpdateLeaders(Document doc)
		{
			ParameterValueProvider paramValProv = new ParameterValueProvider(new ElementId(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM));
			FilterStringRuleEvaluator eval = new FilterStringEquals();
			// The final false makes the match case-insensitive, so any element type whose family
			// name reads Arrowhead, in any casing, passes.
			ElementParameterFilter filter = new ElementParameterFilter(new FilterStringRule(paramValProv, eval, "Arrowhead", false)); // here is the filter

			FilteredElementCollector m_Collector = new FilteredElementCollector(doc)
				.OfClass(typeof(ElementType))
				.WherePasses(filter);

			// code to obtain your elements/results
			ICollection<ElementId> elementIds = m_Collector.ToElementIds();
			ElementId toApply = null;
			// If several arrowhead types share the name, the last one returned wins; if none
			// match, toApply stays null.
			foreach (ElementId id in elementIds)
			{
				String name = doc.GetElement(id).Name;
				if (name == "Arrow Filled 30 Degree")
				{
					toApply = id;
				}
			}

			List<Family> fams = new List<Family>(from e in new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>() select e);

			using (Transaction t = new Transaction(doc, "Update Leaders"))
			{
				t.Start();

				foreach (Family f in fams)
				{
					List<FamilySymbol> famInsts = new List<FamilySymbol>();

					ICollection<ElementId> ids = f.GetFamilySymbolIds();
					foreach (ElementId id in ids)
					{
						FamilySymbol e = doc.GetElement(id) as FamilySymbol;
						famInsts.Add(e);
					}

					foreach (FamilySymbol fs in famInsts)
					{
						// Symbols that lack the LEADER_ARROWHEAD parameter, or whose Set call
						// throws, are skipped silently, so one failure does not abort the
						// transaction.
						try
						{
							fs.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).Set(toApply);
						}
						catch { }
					}

				}
				t.Commit();
			}
		}
		#endregion
	}
}
