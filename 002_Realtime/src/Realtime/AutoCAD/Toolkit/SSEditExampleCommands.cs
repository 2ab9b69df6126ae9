using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Example commands that demonstrates SelectionSet editing
    /// </summary>
    public static class SSEditExampleCommands
    {
        /// <summary>
        /// Select objects, then edit that selection and report the edited count.
        /// </summary>
        public static void SSEdit()
        {
            // Lets the user pick objects, then reopens a selection prompt seeded with them and
            // reports the final count.
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Editor ed = doc.Editor;
                PromptSelectionResult res = ed.GetSelection();
                // Cancelling the first prompt ends the command quietly.
                if (res.Status != PromptStatus.OK)
                {
                    return;
                }

                PromptSelectionResult editRes = ed.EditSelection(res.Value); 
                // Value is null when the second prompt is cancelled, so nothing is written.
                if (editRes != null && editRes.Value != null)
                {
                    doc.Editor.WriteMessage("\nEdited selection Count = {0}", editRes.Value.Count);                    
                }
            }
            catch (System.Exception ex)
            {
                // Let's simply rethrow the exception for now.
                throw ex;
            }
        }
    }
}
