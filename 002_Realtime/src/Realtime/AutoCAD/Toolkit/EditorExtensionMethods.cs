using System.Collections.Generic;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Each call creates its own SelectionSetEditor, so the handler it attaches lasts only for that
    /// prompt. A null set or id list throws ArgumentNullException.
    /// </summary>
    public static class EditorExtensionMethods
    {
        /// <summary>
        /// This extension method works exactly like Editor.GetSelection(PromptSelectionOptions options)
        /// with the only difference that you provide the Editor object as the first paramter
        /// and you can provide an initial selection of objects via the SelctionSet parameter.
        /// The initial selection can be empty but cannot be null.
        /// </summary>        
        public static PromptSelectionResult EditSelection(this Editor ed, SelectionSet ss,
            PromptSelectionOptions options = null)
        {
            SelectionSetEditor selSet = new SelectionSetEditor(ed, ss, options);
            return selSet.EditSelection();
        }


        /// <summary>
        /// Same as above, but with an IEnumerable ObjectId instead of full selection set
        /// Useful for recalling the last saved selection sets, etc.
        /// </summary>        
        public static PromptSelectionResult EditSelection(this Editor ed, IEnumerable<ObjectId> ids,
            PromptSelectionOptions options = null)
        {
            SelectionSetEditor selSet = new SelectionSetEditor(ed, ids, options);
            return selSet.EditSelection();
        }

    }
}
