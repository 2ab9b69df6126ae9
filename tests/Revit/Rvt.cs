using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Realtime.Tests
{
    /// <summary>Shared steps of the Revit tests: a stand-in document filled through the ordinary API, and commands run on it.</summary>
    internal static class Rvt
    {
        /// <summary>A new document saved (an empty file) in a new temp folder, the pick answers queued.</summary>
        public static Document NewDocument(params object[] answers)
        {
            Selection.Answers.Clear();
            foreach (var a in answers) Selection.Answers.Enqueue(a);
            string file = Path.Combine(TempFolder.Make(), "Model.rvt");
            File.WriteAllText(file, "");
            return new Application().OpenDocumentFile(file);
        }

        public static UIApplication UiApp(Document doc) => new UIApplication(doc.Application, doc);

        /// <summary>Runs the command as Revit does, through Execute on the document.</summary>
        public static Result Run(IExternalCommand command, Document doc)
        {
            string message = string.Empty;
            return command.Execute(new ExternalCommandData(UiApp(doc)), ref message, new ElementSet());
        }

        /// <summary>
        /// Calls a public static method of an internal tool class of the add-in (the test cannot name the
        /// class); out arguments come back in args.
        /// </summary>
        public static object Tool(string className, string method, params object[] args)
        {
            var type = typeof(Realtime.Revit.Toolkit.StartMeUp).Assembly.GetType("Realtime.Revit.Toolkit." + className, true);
            var m = type.GetMethods().Single(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(null, args); }
            catch (System.Reflection.TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>The message of a box that DialogCloser hands to look (Mono's MessageBox form paints it; no control holds it); null for other forms.</summary>
        public static string BoxText(System.Windows.Forms.Form form) =>
            form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(form) as string;

        public static List<T> All<T>(Document doc) where T : Element =>
            new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        public static Level Level(Document doc, string name) => new Level(doc) { Name = name };

        public static ViewPlan Plan(Document doc, string name, Level level = null) =>
            new ViewPlan(doc, ViewType.FloorPlan, level ?? Level(doc, "L1")) { Name = name };

        public static FamilySymbol Symbol(Document doc, BuiltInCategory category, string family, string type)
        {
            var f = new Family(doc) { Name = family, FamilyCategory = doc.Settings.Categories.get_Item(category) };
            return new FamilySymbol(doc, f) { Name = type };
        }

        public static Line Line(double x0, double y0, double x1, double y1) => Autodesk.Revit.DB.Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0));
    }
}
