using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;


namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Use this SelectionSetEditor for initializing with an initial SelectionSet
    /// </summary>
    public class SelectionSetEditor
    {
        private Editor ed;
        private PromptSelectionOptions options;
        /// <summary>
        /// Ids put back into the selection when the prompt starts. An IEnumerable is kept as given,
        /// so it is enumerated again at that time.
        /// </summary>
        private IEnumerable<ObjectId> selection;

        /// <param name="editor">The editor object on which we will edit selection.</param>
        /// <param name="ss">The initial selection set. It must NOT be null but can be empty</param>
        /// <param name="options">Optional options that will be used for object selection.</param>
        public SelectionSetEditor(Editor editor, SelectionSet ss, PromptSelectionOptions options = null)
        {
            if (editor == null)
                throw new ArgumentNullException("editor");
            if (ss == null)
                throw new ArgumentNullException("ss");

            this.ed = editor;
            this.options = options ?? new PromptSelectionOptions();
            this.selection = ss.GetObjectIds();
        }


        /// <summary>
        /// Use this for initializing with an initial ObjectId collection.
        /// </summary>
        public SelectionSetEditor(Editor editor, IEnumerable<ObjectId> ss, PromptSelectionOptions options = null)
        {
            if (editor == null)
                throw new ArgumentNullException("editor");
            if (ss == null)
                throw new ArgumentNullException("ss");

            this.ed = editor;
            this.options = options ?? new PromptSelectionOptions();
            this.selection = ss;
        }


        /// <summary>
        /// This method causes the selection set on the AutoCAD document to be edited,
        /// using the trick of calling L on the command line.
        /// </summary>
        public PromptSelectionResult EditSelection()
        {
            //Raise the flag only if there are preselected objects
            if (selection.Any())
            {
                // The handler is attached only when there is something to restore, and it detaches
                // itself on first use. "_L" queues a Last selection, which the handler then
                // replaces with these ids.
                ed.SelectionAdded += selectionAdded;
                ed.Document.SendStringToExecute("_L\n", true, false, false);
            }

            return ed.GetSelection(options);
        }

        /// <summary>
        /// The event callback when the selection set is changed. This is wired up before
        /// we call ed.GetSelection and then later removed as a good practice.
        /// </summary>
        private void selectionAdded(object sender, SelectionAddedEventArgs e)
        {
            //Remove the event handler because
            //we'll raise the flag again in this.Edit
            ed.SelectionAdded -= selectionAdded;

            //If the latest selection wasn't our preselection
            //then remove the new selection
            if (e.AddedObjects.Count > 0)
            {
                // Drops the object picked by _L so that only the preselection remains.
                e.Remove(0);
            }
            //Loop through and add back the objects to SelectionSet
            foreach (ObjectId id in selection)
            {
                // Marked NonGraphical because these ids are added without a pick point.
                e.Add(new SelectedObject(id, SelectionMethod.NonGraphical, IntPtr.Zero));
            }
        }
    }
}
