/*
 * Lists the fields in a drawing. It reads the raw DXF data of the ACAD_FIELDLIST object through
 * native calls and takes each soft-pointer id that refers to a field. Each such field is evaluated
 * and its format and value are printed. The nested ImportsR19 class turns an ObjectId into a
 * native entity name and returns that entity's data as a list of TypedValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;

namespace Realtime.AutoCAD.Toolkit
{
    class FieldTools
    {
            static class ImportsR19
            {
                [StructLayout(LayoutKind.Sequential)]
                public struct ads_name
                {
                    public IntPtr a;
                    public IntPtr b;
                }
                [DllImport("acdb19.dll", EntryPoint = "?acdbGetAdsName@@YA?AW4ErrorStatus@Acad@@AAY01JVAcDbObjectId@@@Z", CallingConvention = CallingConvention.Cdecl)]
                public static extern int acdbGetAdsName32(ref ads_name name, ObjectId objId);

                [DllImport("acdb19.dll", EntryPoint = "?acdbGetAdsName@@YA?AW4ErrorStatus@Acad@@AEAY01_JVAcDbObjectId@@@Z", CallingConvention = CallingConvention.Cdecl)]
                public static extern int acdbGetAdsName64(ref ads_name name, ObjectId objId);


                [DllImport(@"accore.dll", EntryPoint = "acdbEntGet", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
                public static extern IntPtr acdbEntGet(ref ads_name ename);

                /// <summary>
                /// A pointer size of 8 means a 64-bit process and selects the 64-bit entry point,
                /// while 4 selects the 32-bit one. The native status code is returned unchanged.
                /// </summary>
                public static int acdbGetAdsName(ref ads_name name, ObjectId objId)
                {
                    int is64bit = Marshal.SizeOf(typeof(IntPtr));
                    if (is64bit > 4)
                        return acdbGetAdsName64(ref name, objId);
                    else
                        return acdbGetAdsName32(ref name, objId);
                }
                public static List<TypedValue> acdbEntGetTypedValues(ObjectId id)
                {
                    List<TypedValue> acTypValAr = new List<TypedValue>();
                    ads_name tmpAdsName = new ads_name();
                    acdbGetAdsName(ref tmpAdsName, id);
                    ResultBuffer pRes = new ResultBuffer();
                    IntPtr intPtr = acdbEntGet(ref tmpAdsName);
                    // Passing true hands the native result-buffer chain to pRes, which then frees
                    // it when the wrapper is disposed or finalized.
                    Interop.AttachUnmanagedObject(pRes, intPtr, true);

                    ResultBufferEnumerator enumerator = pRes.GetEnumerator();
                    // Each TypedValue is copied into the list, so callers get plain values instead
                    // of the buffer.
                    while (enumerator.MoveNext())
                    {
                        TypedValue value = enumerator.Current;
                        acTypValAr.Add(value);
                    }

                    return acTypValAr;
                }
            }

        /// <summary>
        /// Registers this method as the FieldList command.
        /// </summary>
        [CommandMethod("FieldList")]
        public void FieldList()
        {

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (var tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary fldDict = tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;
                // A drawing without an ACAD_FIELDLIST entry has no field list, so the command
                // reports that and stops.
                if (!fldDict.Contains("ACAD_FIELDLIST"))
                {
                    ed.WriteMessage("\nDrawing has no field...");
                    return;
                }
                List<TypedValue> tvs = ImportsR19.acdbEntGetTypedValues(fldDict.GetAt("ACAD_FIELDLIST"));
                foreach (var v in tvs)
                {
                    // Group code 330 carries a soft-pointer object id. The class-name check below
                    // keeps only ids that point to field objects.
                    if (v.TypeCode == 330)
                    {
                        ObjectId fldId = (ObjectId)v.Value;
                        if (fldId.ObjectClass.Name == "AcDbField")
                        {
                            // Opened for write because Evaluate updates the field, so
                            // GetStringValue then returns the newly evaluated text.
                            Field fld = tr.GetObject(fldId, OpenMode.ForWrite) as Field;
                            fld.Evaluate();
                            ed.WriteMessage("\n - Format: " + fld.Format + " Value: " + fld.GetStringValue());
                       }
                    }
                }
            }
       }

    }
}
