/*
 * Provides Revit text helpers for several tasks: finding text note types that no text note uses,
 * changing the case of picked text notes, moving text notes onto six named standard types by size,
 * placing one sample note per text note type, and duplicating a text note type with a new font.
 * changeTextType takes a list of elements, such as the one GetAllTextElements returns. It calls
 * SetRTITextTypes once to look up the standard type ids, then calls isTextTypeStandard and
 * getNewTypeIdFromSize for each element. The methods that edit the document start their own
 * Transaction, so they change the model only through those transactions. Sizes are read in Revit's
 * internal feet and converted to millimetres or pixels where needed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using SimpleLogger;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Holds no fields; InsertTextNoteTypes, CreateTextNoteType and getAllModelElements are
    /// instance methods, while the rest are static.
    /// </summary>
    internal class TextTools
    {
        /// <summary>
        /// Starts from every TextNoteType id and removes the type of each TextNote. Unlike
        /// GetUnusedTextNoteTypes, it does not protect types that schedules use as their title,
        /// header or body style.
        /// </summary>
        private static ICollection<ElementId> GetUnusedTextNoteTypesTextOnly(Document pDoc)
        {
            var EleColl = new FilteredElementCollector(pDoc);
            //Collecting all the text note types
            ICollection<ElementId> iElIdColl = EleColl.OfClass(typeof(TextNoteType)).ToElementIds().ToList();
            //Removing those that are used
            foreach (var el in new FilteredElementCollector(pDoc).OfClass(typeof(TextNote)))
            {
                var tn = (TextNote)el;
                // Remove returns false when an earlier note of the same type already took the id
                // out, so many notes sharing one type do no harm.
                iElIdColl.Remove(tn.TextNoteType.Id);
            }
            return iElIdColl;
        }

        /// <summary>
        /// Works like GetUnusedTextNoteTypesTextOnly, then also keeps schedule styles. For example,
        /// a type used only as a schedule's header style has no TextNote, so without the second
        /// loop it would be reported as unused.
        /// </summary>
        public static ICollection<ElementId> GetUnusedTextNoteTypes(Document pDoc)
        {
            var EleColl = new FilteredElementCollector(pDoc);
            //Collecting all the text note types
            ICollection<ElementId> iElIdColl = EleColl.OfClass(typeof(TextNoteType)).ToElementIds().ToList();
            //Removing those that are used
            foreach (var el in new FilteredElementCollector(pDoc).OfClass(typeof(TextNote)))
            {
                var tn = (TextNote)el;
                iElIdColl.Remove(tn.TextNoteType.Id);
            }
            //Remove Schedule Title, Header and Body styles from being deleted
            foreach (var sch in new FilteredElementCollector(pDoc).OfClass(typeof(ViewSchedule)))
            {
                var ts = (ViewSchedule)sch;
                // An id that is not in the list, such as one already removed, is ignored by
                // Remove, so the three calls need no checks.
                iElIdColl.Remove(ts.TitleTextTypeId);
                iElIdColl.Remove(ts.HeaderTextTypeId);
                iElIdColl.Remove(ts.BodyTextTypeId);
            }

            return iElIdColl;
        }
        /// <summary>
        /// Gets the same answer as GetUnusedTextNoteTypesTextOnly, but it filters inside the
        /// collector with Excluding instead of removing ids from a list. The used-id collection may
        /// hold the same id many times. Schedule styles are not protected here.
        /// </summary>
        public static ICollection<ElementId> GetUnusedTextNoteTypesExcluding(Document pDoc)
        {
            ICollection<ElementId> iUsedIdColl = new Collection<ElementId>();
            foreach (var el in new FilteredElementCollector(pDoc).OfClass(typeof(TextNote)))
            {
                var tn = (TextNote)el;
                iUsedIdColl.Add(tn.TextNoteType.Id);
            }

            FilteredElementCollector UnusedCol = new FilteredElementCollector(pDoc).OfClass(typeof(TextNoteType));
            // When the document has no text notes, Excluding is skipped, so every text note type
            // is returned.
            if (0 < iUsedIdColl.Count)
            {
                UnusedCol = UnusedCol.Excluding(iUsedIdColl);
            }

            return UnusedCol.ToElementIds();
        }
        /// <summary>
        /// Asks the user to pick elements and changes the case of each picked TextNote; other
        /// element kinds are skipped. Returns Succeeded if at least one note changed, otherwise
        /// Cancelled.
        /// </summary>
        public static Result ChangeTextCase(Document pDoc, bool pblnUpperCase)
        {
            var ret = Result.Cancelled;
            var uiDoc = new UIDocument(pDoc);
            var pickedRefList = uiDoc.Selection.PickObjects(ObjectType.Element, "Select Text to change case");
            if (pickedRefList.Count == 0)
            {
                return ret;
            }
            foreach (var EachRef in pickedRefList)
            {
                var selEle = pDoc.GetElement(EachRef) as TextNote;
                if (selEle != null)
                {
                    // Each note gets its own transaction. If one note throws, the exception is
                    // swallowed, the using block disposes its transaction without a commit, and
                    // notes already committed stay changed.
                    try
                    {
                        using var el = new Transaction(pDoc, "DoTextCase");
                        el.Start();
                        var strBeforeCase = selEle.Text;
                        string strAfterCase;
                        // ToUpper and ToLower follow the current culture's casing rules.
                        if (pblnUpperCase)
                            strAfterCase = strBeforeCase.ToUpper();
                        else
                            strAfterCase = strBeforeCase.ToLower();
                        selEle.Text = strAfterCase;
                        el.Commit();
                        ret = Result.Succeeded;
                    }
                    catch
                    {
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Collects instances in the Text Notes category; element types are left out. On any
        /// exception it shows a message box and returns null instead of a list, so callers must
        /// check for null.
        /// </summary>
        public static IList<Element> GetAllTextElements(Document doc)
        {
            var resultList = new List<Element>();
            var Filter = new ElementCategoryFilter(BuiltInCategory.OST_TextNotes);
            try
            {
                var Collector = new FilteredElementCollector(doc);
                foreach (var e in Collector.WherePasses(Filter).WhereElementIsNotElementType().ToElements())
                {
                    resultList.Add(e);
                }
                return resultList;
            }
            catch (Exception E)
            {
                MessageBox.Show("getAllTextElements : " + E.Message);
                return null;
            }
        }
        /// <summary>
        /// Scans every TextNoteType and sets a ref id when the type's name matches one of the six
        /// standard names exactly. An id whose name is not found keeps the value passed in, which
        /// changeTextType sets to null. If two types have the same name, the one later in collector
        /// order wins.
        /// </summary>
        private static void SetRTITextTypes(Document doc, ref ElementId TextTypeId_018, ref ElementId TextTypeId_025, ref ElementId TextTypeId_035, ref ElementId TextTypeId_050, ref ElementId TextTypeId_070, ref ElementId TextTypeId_100)
        {
            var EleColl = new FilteredElementCollector(doc);
            var TextTypeIdCol = EleColl.OfClass(typeof(TextNoteType)).ToElementIds().ToList();
            foreach (var eTypeId in TextTypeIdCol)
            {
                if ((doc.GetElement(eTypeId) as ElementType).Name == "RTI_Arial_1.8") TextTypeId_018 = eTypeId;
                if ((doc.GetElement(eTypeId) as ElementType).Name == "RTI_Arial_2.5") TextTypeId_025 = eTypeId;
                if ((doc.GetElement(eTypeId) as ElementType).Name == "RTI_Arial_3.5") TextTypeId_035 = eTypeId;
                if ((doc.GetElement(eTypeId) as ElementType).Name == "RTI_Arial_5.0") TextTypeId_050 = eTypeId;
                if ((doc.GetElement(eTypeId) as ElementType).Name == "RTI_Arial_7.0") TextTypeId_070 = eTypeId;
                if ((doc.GetElement(eTypeId) as ElementType).Name == "RTI_Arial_10.0") TextTypeId_100 = eTypeId;
            }
        }
        /// <summary>
        /// Converts the internal size (feet) to millimetres and picks the standard type for the
        /// band it falls in. Each threshold sits between two nominal sizes. For example, 0.0098425
        /// ft is 3 mm, which falls in the band from 3.0 to 4.0 and gives the 3.5 type. Exactly 4.0
        /// mm also gives 3.5, because that upper bound uses &lt;=. The returned id is null if that
        /// standard type was not found.
        /// </summary>
        private static ElementId getNewTypeIdFromSize(double pdblTextSizeAPI, ElementId TextTypeId_018, ElementId TextTypeId_025, ElementId TextTypeId_035, ElementId TextTypeId_050, ElementId TextTypeId_070, ElementId TextTypeId_100)
        {
            //Imperial unit,1 feet= 12 inch
            //Eg 0.009842520 feet = 3mm
            //Conversion is done for all internal value to mm
            var dblTextSizeMM = 0.0;
            dblTextSizeMM = Util.InternalUnitToMillimetres(pdblTextSizeAPI, false);
            var dbl018 = 1.95;  //1.8
            var dbl025 = 3.0;   //2.5
            var dbl035 = 4.0;   //3.5
            var dbl050 = 6.0;   //5.0
            var dbl070 = 8.5;   //7.0
            var dbl100 = 11.5;  //10

            // A size of 0, which changeTextType passes when its type has no "Text Size" parameter,
            // lands here and maps to the 1.8 type.
            if (dblTextSizeMM < dbl018)
                return TextTypeId_018;
            if (dblTextSizeMM >= dbl018 && dblTextSizeMM < dbl025)
                return TextTypeId_025;
            if (dblTextSizeMM >= dbl025 && dblTextSizeMM <= dbl035)
                return TextTypeId_035;
            if (dblTextSizeMM > dbl035 && dblTextSizeMM <= dbl050)
                return TextTypeId_050;
            if (dblTextSizeMM > dbl050 && dblTextSizeMM <= dbl070)
                return TextTypeId_070;
            // Both this band (8.5–11.5 mm) and everything above 11.5 mm map to the 10 type, so
            // nothing exceeds the largest standard type.
            if (dblTextSizeMM > dbl070 && dblTextSizeMM <= dbl100)
                return TextTypeId_100;
            if (dblTextSizeMM > dbl100)
                return TextTypeId_100;
            // Any finite size matches one of the bands above, so only a NaN size, which fails
            // every comparison, reaches this fallback.
            return TextTypeId_025; //Default setting
        }

        /// <summary>
        /// Returns true when the id equals one of the six standard ids. A standard id left null
        /// because its type was not found never matches a real type id.
        /// </summary>
        private static bool isTextTypeStandard(ElementId pTypeId, ElementId TextTypeId_018, ElementId TextTypeId_025, ElementId TextTypeId_035, ElementId TextTypeId_050, ElementId TextTypeId_070, ElementId TextTypeId_100)
        {
            if (pTypeId == TextTypeId_018)
                return true;
            if (pTypeId == TextTypeId_025)
                return true;
            if (pTypeId == TextTypeId_035)
                return true;
            if (pTypeId == TextTypeId_050)
                return true;
            if (pTypeId == TextTypeId_070)
                return true;
            if (pTypeId == TextTypeId_100)
                return true;
            return false;
        }

        /// <summary>
        /// Runs all changes in one transaction. An exception on any element rolls back every change
        /// made so far and shows the message. Elements already on a standard type are skipped.
        /// Every other element is mapped by the "Text Size" parameter of its current type.
        /// </summary>
        public static void changeTextType(Document doc, IList<Element> ElementList)
        {
            //RTI Standard Text Type
            ElementId TextTypeId_018 = null;
            ElementId TextTypeId_025 = null;
            ElementId TextTypeId_035 = null;
            ElementId TextTypeId_050 = null;
            ElementId TextTypeId_070 = null;
            ElementId TextTypeId_100 = null;
            SetRTITextTypes(doc, ref TextTypeId_018, ref TextTypeId_025, ref TextTypeId_035, ref TextTypeId_050, ref TextTypeId_070, ref TextTypeId_100);

            //-----------------------Change for all elements (annotations/dimension)--------------------------
            var t = new Transaction(doc, "TextTypeChange");
            t.Start();
            try
            {
                foreach (var e in ElementList)
                {
                    var ElementType = e.GetTypeId();
                    if (!isTextTypeStandard(ElementType, TextTypeId_018, TextTypeId_025, TextTypeId_035, TextTypeId_050, TextTypeId_070, TextTypeId_100))
                    {
                        var el = doc.GetElement(ElementType);
                        //Get Parameter Value and set type id for element
                        var dblInternalTypeParam = 0.0;
                        // The loop walks every parameter of the current type. If more than one
                        // parameter has this name, the last one wins; if none does, the size stays
                        // 0.
                        foreach (Parameter p in doc.GetElement(ElementType).Parameters)
                        {
                            if (p.Definition.Name == "Text Size")
                                dblInternalTypeParam = p.AsDouble();
                        }
                        ElementId NewId = getNewTypeIdFromSize(dblInternalTypeParam, TextTypeId_018, TextTypeId_025, TextTypeId_035, TextTypeId_050, TextTypeId_070, TextTypeId_100);

                        // A null id means the matching standard type is missing from the document,
                        // so the element keeps its current type.
                        if (NewId != null)
                            e.ChangeTypeId(NewId);
                    }
                }

                t.Commit();
            }
            catch (Exception e)
            {
                t.RollBack();
                MessageBox.Show("Error: " + e.Message);
            }
        }
        /// <summary>
        /// Returns non-type elements whose category reports material quantities; elements with no
        /// category are skipped.
        /// </summary>
        private IList<Element> getAllModelElements(Document doc)
        {
            var resultList = new List<Element>();
            var collector = new FilteredElementCollector(doc).WhereElementIsNotElementType();
            foreach (var el in collector)
            {
                if (el.Category != null)
                    if (el.Category.HasMaterialQuantities)
                    {
                        resultList.Add(el);
                    }
            }
            return resultList;
        }

        /// <summary>
        /// Reads the horizontal resolution of the screen device context, which is opened with a
        /// zero window handle.
        /// </summary>
        private static float GetDpiX()
        {
            float dpiX;
            using (var ctx = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = ctx.DpiX;
                var _ = ctx.DpiY;
            }
            return dpiX;
        }

        /// <summary>
        /// Measures the string with GDI+ on the screen context. The result is in that context's
        /// page units, which InsertTextNoteTypes divides by GetDpiX to get inches.
        /// </summary>
        private static double GetStringWidth(string text, Font font)
        {
            double dblWidth = 0;
            using (var ctx = Graphics.FromHwnd(IntPtr.Zero))
            {
                dblWidth = ctx.MeasureString(text, font).Width;
            }
            return dblWidth;
        }

        /// <summary>
        /// Asks for a point, then creates one sample note for each text note type, from smallest to
        /// largest. After each note, origin moves against the view's up direction by the text size
        /// plus 5 mm, times the view scale, so the notes stack downward. Cancelling the pick
        /// returns Cancelled. Any other exception is logged and gives Failed, but notes already
        /// committed stay in place because each has its own transaction.
        /// </summary>
        public Result InsertTextNoteTypes(UIApplication uiapp)
        {
            Result ret = Result.Failed;
            try
            {
                UIDocument uidoc = uiapp.ActiveUIDocument;
                Document doc = uidoc.Document;
                Autodesk.Revit.DB.View view = doc.ActiveView;
                XYZ origin = XYZ.Zero;

                // ask users for the point to insert text
                try
                {
                    origin = uidoc.Selection.PickPoint("Please pick text insertion point");
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    return Result.Cancelled;
                }
                // collect all text note types
                List<TextNoteType> textNoteTypes
                  = new FilteredElementCollector(doc)
                    .OfClass(typeof(TextNoteType))
                    .Cast<TextNoteType>()
                    .ToList();

                // sort the text note types by size from small to large for better plot-out quality
                BuiltInParameter bipTextSize = BuiltInParameter.TEXT_SIZE;
                // Sorts by the raw TEXT_SIZE value in feet.
                textNoteTypes.Sort((a, b) => a.get_Parameter(bipTextSize).AsDouble().CompareTo(
                  b.get_Parameter(bipTextSize).AsDouble()));

                foreach (TextNoteType textNoteType in textNoteTypes)
                {
                    // collect text note type parameters
                    Parameter parameterFontName = textNoteType.get_Parameter(BuiltInParameter.TEXT_FONT);
                    Parameter parameterTextSize = textNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE);
                    Parameter parameterLineWeight = textNoteType.get_Parameter(BuiltInParameter.LINE_PEN);
                    Parameter parameterBold = textNoteType.get_Parameter(BuiltInParameter.TEXT_STYLE_BOLD);
                    Parameter parameterItalic = textNoteType.get_Parameter(BuiltInParameter.TEXT_STYLE_ITALIC);
                    Parameter parameterUnderline = textNoteType.get_Parameter(BuiltInParameter.TEXT_STYLE_UNDERLINE);
                    Parameter parameterWidthRatio = textNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE);
                    string fontName = parameterFontName.AsString();
                    double textSize = parameterTextSize.AsDouble();
                    bool isBold = (parameterBold.AsInteger() == 1);
                    bool isItalic = (parameterItalic.AsInteger() == 1);
                    bool isUnderline = (parameterUnderline.AsInteger() == 1);
                    double lineWeight = parameterLineWeight.AsDouble();
                    double widthRatio = parameterWidthRatio.AsDouble();

                    // get font style
                    FontStyle fs = FontStyle.Regular;
                    if (isBold)
                        fs |= FontStyle.Bold;
                    if (isItalic)
                        fs |= FontStyle.Italic;
                    if (isUnderline)
                        fs |= FontStyle.Underline;

                    float dpiX = GetDpiX();
                    float fltPixelResolution = 96;
                    // Feet times 12 gives inches, and times 96 gives pixels at 96 per inch. For
                    // example, 2.5 mm is 0.0082 ft, which gives about 9.45, used as the font size.
                    float fltTextHeightInPixels = (float)(textSize * 12 * fltPixelResolution);
                    Font font = new Font(fontName, fltTextHeightInPixels, fs);
                    int scale = view.Scale;

                    using (Transaction tx = new Transaction(doc))
                    {
                        tx.Start("Test TextNote lineWidth calculation");
                        // 304.8 is millimetres per foot, so the label shows the size in mm. The
                        // width ratio is shown as a percentage.
                        string strContent = textNoteType.Name + " (" + fontName
             + " " + (textSize * 304.8).ToString("0.##") + "mm"
             + ", " + fs.ToString()
             + ", " + (widthRatio * 100).ToString("0.##") + "%)"
             + ": The quick brown fox jumps over the lazy dog.";
                        // Pixels divided by dpiX give inches, and divided by 12 give feet. The
                        // result is scaled by the width ratio, and twice the line-weight value is
                        // added. For example, 960 px at 96 dpi is 10 in, or 0.833 ft; with ratio 1
                        // and a view scale of 100, the width is about 83.3 plus the line-weight
                        // term times 100.
                        double lineWidth = GetStringWidth(strContent, font) / dpiX / 12 * widthRatio + lineWeight * 2;
                        lineWidth *= scale;
                        // The note is created with a placeholder width of 0.001, then given its
                        // type and computed width before the commit.
                        TextNote textNote = doc.Create.NewTextNote(view, origin, XYZ.BasisX, XYZ.BasisY,
                          0.001, TextAlignFlags.TEF_ALIGN_LEFT | TextAlignFlags.TEF_ALIGN_TOP,
                          strContent);
                        textNote.TextNoteType = textNoteType;
                        textNote.Width = lineWidth;

                        tx.Commit();
                    }

                    // update the view origin
                    origin -= view.UpDirection.Multiply((textSize + 5.0 / 304.8) * scale);
                }

                ret = Result.Succeeded;
            }
            catch (Exception e)
            {
                SimpleLog.Log(e);
            }

            return ret;
        }


        /// <summary>
        /// Duplicate the type of the first TextNote under the given name and set the given font on the copy;
        /// nothing is done once a type of that name exists
        /// </summary>
        public Result CreateTextNoteType(Document pDoc, string pstrTextNoteTypeName, string pstrFontName)
        {
            var EleColl = new FilteredElementCollector(pDoc);
            var s = EleColl.OfClass(typeof(TextNote)).ToElementIds().ToList();
            // The existence check runs before each duplication. The first note's duplicate creates
            // the name, so the next pass breaks out. If the document has no text notes, nothing is
            // created, yet the method still returns Succeeded.
            foreach (var e in s)
            {
                var ele = pDoc.GetElement(e) as TextNote;
                if (new FilteredElementCollector(pDoc).OfClass(typeof(TextNoteType)).Any(x => x.Name == pstrTextNoteTypeName))
                    break;
                using var t = new Transaction(pDoc);
                t.Start("ChangeParam");

                // The font is set only when the duplicate is a TextNoteType; the transaction is
                // committed either way.
                if (ele.TextNoteType.Duplicate(pstrTextNoteTypeName) is TextNoteType ele2)
                    ele2.get_Parameter(BuiltInParameter.TEXT_FONT).Set(pstrFontName);

                t.Commit();
            }

            return Result.Succeeded;
        }
    }
}
