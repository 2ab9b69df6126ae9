/*
 * Collects every design option in a Revit document and groups the option names by the name of the
 * set each option belongs to. Each option first becomes a record holding one name, and a grouping
 * by set name then merges those records.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace Realtime.Revit.Toolkit
{
    internal class DesignSetTools
    {
        private IEnumerable<DesignOptionSet> GetDesignOptionSets(Document pDdoc)
        {
            List<DesignOptionSet> designOptionSets = new List<DesignOptionSet>();

            List<DesignOption> designOptions = new FilteredElementCollector(pDdoc)
                .OfClass(typeof(DesignOption)).Cast<DesignOption>().ToList();

            foreach (var itDesignOption in designOptions)
            {
                DesignOptionSet designOptionsSet = new DesignOptionSet();

                // The option's OPTION_SET_ID parameter gives the element id of its owning set, and
                // that element's name is the key for the later grouping.
                Element set = pDdoc.GetElement(itDesignOption.get_Parameter(BuiltInParameter.OPTION_SET_ID).AsElementId());

                designOptionsSet.Name = set.Name;
                List<string> designOptionNames = new List<string>() { itDesignOption.Name };
                designOptionsSet.DesignOptions = designOptionNames;

                designOptionSets.Add(designOptionsSet);
            }

            // The grouping keys on name alone, so options A and B under a set named S become one
            // record S holding [A, B].
            designOptionSets = designOptionSets.GroupBy(t => t.Name,
                (k, opt) => new DesignOptionSet { Name = k, DesignOptions = opt.Select(ts => ts.DesignOptions.FirstOrDefault()).ToList() }).ToList();

            return designOptionSets;
        }
        public class DesignOptionSet
        {
            public string Name { get; set; }
            public IEnumerable<string> DesignOptions { get; set; }
        }
    }
}
