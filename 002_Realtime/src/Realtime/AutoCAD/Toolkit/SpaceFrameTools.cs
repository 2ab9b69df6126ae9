/*
 * Turns drawing lines into geometry and data. SpaceFrameFromLines asks for a pipe radius and
 * builds one extruded cylinder per line inside a single transaction. SpaceFrameExportXML collects
 * each selected LINE entity's handle and endpoints and writes them to an XML file beside the saved
 * drawing. The export reports progress only through the three ILongProcessCommand events, in this
 * order: start, per-line progress, a final writing step, then end. Both commands catch AutoCAD
 * runtime exceptions, print them and still commit their transaction.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.Runtime;
using System.Data;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;

using System.Windows;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.Windows;

using Realtime.Utilities;
using System.Windows.Forms;

using View = Autodesk.AutoCAD.DatabaseServices.View;

using System.IO.Compression;


using System.Windows.Media;


namespace Realtime.AutoCAD.Toolkit
{
    public class SpaceFrameTools : ILongProcessCommand
    {

        #region ILongProcessCommand

        /// <summary>
        /// Only SpaceFrameExportXML raises these events, and only when they have subscribers; the
        /// static SpaceFrameFromLines uses a ProgressMeter instead.
        /// </summary>
        public event CommandStartedEventHandler CommandStarted;
        public event CommandEndedEventHandler CommandEnded;
        public event CommandProgressEventHandler CommandProgress;

        #endregion

        /// <summary>
        /// Returns false only when the radius prompt does not end with OK; once building starts it
        /// returns true, even if ESC or an AutoCAD error stops the loop partway.
        /// </summary>
        public static bool SpaceFrameFromLines()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database dwg = doc.Database;
            Editor ed = doc.Editor;


            //Selection
            PromptDoubleOptions promptDoubleRadiusOptions = new PromptDoubleOptions("\nEnter a radius for Space Frame pipes: ");
            promptDoubleRadiusOptions.AllowNone = true;
            promptDoubleRadiusOptions.UseDefaultValue = true;
            promptDoubleRadiusOptions.DefaultValue = 100;
            PromptDoubleResult promptDoubleRadiusResult = ed.GetDouble(promptDoubleRadiusOptions);
            double dblRadius = promptDoubleRadiusResult.Value;
            // Value is read before the status check but used only after it, so a cancel returns
            // before any modelling setup or geometry is created.
            if (promptDoubleRadiusResult.Status != PromptStatus.OK)
            {
                //canceled                
                return false;
            }

            SolidsTools.initialise3DModellingDLLs();

            Point3d[,] arrLineEndPoints = SelectionTools.getAllLinesEndpoints();

            int intPoint = 0;
            // The array has one row per line, with the start point in column 0 and the end point
            // in column 1, so half its element count is the line count: three lines give six
            // points and intMaxLines = 3.
            int intMaxLines = arrLineEndPoints.Length / 2;
            string strEndPoints = string.Empty;

            // Passed by ref into every createExtrudedCylinder call, so any single line can set it;
            // it is checked only after the transaction closes, which gives one message box rather
            // than one per line.
            bool boolExtrusionHeightWarning = false;

            using (Transaction TR = doc.TransactionManager.StartTransaction())
            {

                //Set up the progress bar for total lines count
                ProgressMeter progressMeter = new ProgressMeter();
                progressMeter.Start("Building Space Frame...");
                progressMeter.SetLimit(intMaxLines);

                try
                {
                    // ESC is polled once per line; the UserBreak exception jumps to the catch
                    // below, which prints the message, and the finally block still commits, so
                    // cylinders built before the break stay in the drawing.
                    while (intPoint < intMaxLines)
                    {
                        //Abort if the user presses ESC
                        if (HostApplicationServices.Current.UserBreak())
                        {
                            throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.UserBreak, "ESCAPE pressed");
                        }

                        strEndPoints = strEndPoints + "\n" + "SP=" + arrLineEndPoints[intPoint, 0].ToString() + ",EP=" + arrLineEndPoints[intPoint, 1].ToString();

                        //create a 3D cylinder
                        SolidsTools.createExtrudedCylinder(dwg, ed, TR,
                                arrLineEndPoints[intPoint, 0],
                                arrLineEndPoints[intPoint, 1],
                                dblRadius, ref boolExtrusionHeightWarning);



                        //Command ins’t triggering the SceneGraphChanged event in AutoCAD 2009 and newer.
                        //Have to explicitly call Application.UpdateScreen()
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.UpdateScreen();

                        progressMeter.MeterProgress();
                        intPoint++;
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                { ed.WriteMessage("\n" + ex.Message + "\nlintTotalLines = " + intMaxLines.ToString()); }
                finally
                {
                    progressMeter.Stop();
                    progressMeter.Dispose();
                    // Committing in finally keeps every cylinder already added when the loop ends
                    // through an exception, including exceptions that are not AutoCAD runtime
                    // exceptions and so pass through uncaught.
                    TR.Commit();
                }
            }

            if (boolExtrusionHeightWarning)
            {
                System.Windows.Forms.MessageBox.Show("AutoCAD limits extrusion height/length to < 100,000 units" + Environment.NewLine + 
                    "At least one line exceeds 100,000 units in length" + Environment.NewLine + 
                    "A workaround is to scale the drawing down by 1000," + Environment.NewLine + 
                    "re-run this application," + Environment.NewLine + 
                    "then scale the drawing back up by 1000");
            }

            return true;
        }

        /// <summary>
        /// An instance method because it raises the instance's events; it returns false only for an
        /// unsaved drawing, and true otherwise, including when no lines are found.
        /// </summary>
        public bool SpaceFrameExportXML()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database dwg = doc.Database;
            Editor ed = doc.Editor;

            if (!AutoCADUtilities.isDrawingSaved())
            {
                System.Windows.Forms.MessageBox.Show("Current drawing must be saved to continue");
                return false;
            }

            var selectionTypes = new TypedValue[] { new TypedValue((int)DxfCode.Start, "LINE") };
            var filter = new SelectionFilter(selectionTypes);
            PromptSelectionResult SS = ed.SelectAll(filter);

            // Any non-OK status from SelectAll, such as when no LINE matches, becomes an empty
            // array; the loop and the file write are then skipped, but the start and end events
            // still fire.
            ObjectId[] ids = SS.Status == PromptStatus.OK ? SS.Value.GetObjectIds() : new ObjectId[0];
            int intCount = 0;
            int intTotalObjects = ids.Length;
            string strDwgFilePath = dwg.Filename;
            // The XML path is the drawing path with its extension swapped, so frame.dwg exports to
            // frame.xml in the same folder; this depends on the drawing having a file name.
            string strXMLFile = Path.ChangeExtension(strDwgFilePath,"xml");

            ObjectPoints objectPoints = new ObjectPoints();

            
            // The indicator is handed this instance and is disposed when the block ends, after
            // CommandEnded has been raised.
            using (ProgressIndicator progressIndicator = new ProgressIndicator(this))
            {

                if (CommandStarted != null)
                {
                    CommandStartEventArgs commandStartEventArgs = new CommandStartEventArgs();
                    commandStartEventArgs.WindowTitle = "Export all Lines to XML: " + Path.GetFileName(strXMLFile);
                    commandStartEventArgs.ProgressMaxValue = intTotalObjects;
                    commandStartEventArgs.ProgressMinValue = 0;
                    commandStartEventArgs.ProgressInitValue = 0;
                    CommandStarted(this, commandStartEventArgs);
                }

                using (Transaction TR = doc.TransactionManager.StartTransaction())
                {
                    try
                    {
                        if (ids.Length != 0)
                        {
                            foreach (ObjectId objectID in ids)
                            {
                                // Incremented before reporting, so the first line reports 1 and
                                // the last reports intTotalObjects; the same 1-based count becomes
                                // each ObjectPoint's index.
                                intCount++;
                                if (CommandProgress != null)
                                {
                                    CommandProgressEventArgs commandProgressEventArgs = new CommandProgressEventArgs();
                                    commandProgressEventArgs.ProgressTitle = "Processing Drawing: " + Path.GetFileName(strDwgFilePath);
                                    commandProgressEventArgs.ProgressDwgFolder = "In Folder: " + Path.GetFullPath(strDwgFilePath);
                                    commandProgressEventArgs.ProgressMessage = intCount.ToString() + " out of " + intTotalObjects.ToString() + " lines processed. Please wait...";
                                    commandProgressEventArgs.ProgressValue = intCount;
                                    CommandProgress(this, commandProgressEventArgs);
                                }

                                // The LINE selection filter means each id is expected to open as a
                                // Line; objects are opened read-only because nothing is changed.
                                Autodesk.AutoCAD.DatabaseServices.Line AC3DLine = TR.GetObject(objectID, OpenMode.ForRead) as Line;

                                ObjectPoint objectPoint = new ObjectPoint(intCount, AC3DLine.Handle.ToString(), "LINE", AC3DLine.StartPoint, AC3DLine.EndPoint);
                                objectPoints.Add(objectPoint);

                            }

                            // One more report at the final count switches the message to the
                            // XML-writing stage before the file is written.
                            if (CommandProgress != null)
                            {
                                CommandProgressEventArgs commandProgressEventArgs = new CommandProgressEventArgs();
                                commandProgressEventArgs.ProgressTitle = "Processing Drawing: " + Path.GetFileName(strDwgFilePath);
                                commandProgressEventArgs.ProgressDwgFolder = "In Folder: " + Path.GetFullPath(strDwgFilePath);
                                commandProgressEventArgs.ProgressMessage = intCount.ToString() + " out of " + intTotalObjects.ToString() + " lines processed. Writing XML file, please wait...";
                                commandProgressEventArgs.ProgressValue = intCount;
                                CommandProgress(this, commandProgressEventArgs);
                            }

                            //now write the file to XML
                            if (File.Exists(strXMLFile))
                            {
                                // Any earlier export at the same path is removed first, so
                                // writeAppendXMLObjectPoints starts with no existing file rather
                                // than adding to a previous run's points.
                                File.Delete(strXMLFile);
                            }
                            XMLTools.XMLWorkObjectPoints XMLWorkObjectPointsTemp = new XMLTools.XMLWorkObjectPoints();
                            XMLWorkObjectPointsTemp.writeAppendXMLObjectPoints(strXMLFile, objectPoints);

                        }

                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    { ed.WriteMessage("\n" + ex.Message + "\nlintTotalLines = " + intTotalObjects.ToString()); }
                    finally
                    { TR.Commit(); }
                }


                // Fires after the transaction has closed, whether or not lines were found or an
                // AutoCAD exception was caught.
                if (CommandEnded != null)
                {
                    CommandEnded(this, EventArgs.Empty);
                }

            }

            return true;
        }



    }
}
