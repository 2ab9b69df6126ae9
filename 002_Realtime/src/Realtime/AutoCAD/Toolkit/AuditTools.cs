/*
 * Declares native bindings into acdb19.dll and provides one routine that audits the active
 * drawing. Each extern binds a static method to the exported symbol named in its EntryPoint string
 * and passes its single nint argument with the ThisCall convention. AuditNet takes the active
 * document and passes its database's native pointer to the auditDatabase binding. It then queues
 * the AUDIT command, which AutoCAD runs after control returns to its command loop.
 */
using System.Runtime.InteropServices;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// The bindings are public static members of an internal class, so only code in this assembly
    /// can call them.
    /// </summary>
    internal class AuditTools
    {
        /// <summary>
        /// With ThisCall the nint argument is passed as the object pointer that the native member
        /// function runs on, so it must be a live native object pointer, such as the
        /// UnmanagedObject of a managed wrapper. The DLL and the entry point are resolved on first
        /// call rather than at load. A missing export therefore surfaces as an
        /// EntryPointNotFoundException when that method is first invoked.
        /// </summary>
        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbDatabase@@QEAA?AW4ErrorStatus@Acad@@PE\u200BAVAcDbAuditInfo@@@Z")]
        public static extern double auditDatabase(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbHeader@@QEAA?AW4ErrorStatus@Acad@@PEAV\u200BAcDbAuditInfo@@@Z")]
        public static extern double auditHeader(nint pointer);

        /// <summary>
        /// Like every declaration in this class, this one names its export through the EntryPoint
        /// string rather than the method name. Renaming the C# method does not change which native
        /// symbol is bound.
        /// </summary>
        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbTable@@UEAA?AW4ErrorStatus@Acad@@PEAVA\u200BcDbAuditInfo@@@Z")]
        public static extern double auditTable(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbTableStyle@@UEAA?AW4ErrorStatus@Acad@@\u200BPEAVAcDbAuditInfo@@@Z")]
        public static extern double auditTableStyle(nint pointer);

        /// <summary>
        /// The argument is passed in the same way as the pointer parameters of the other bindings,
        /// as the object pointer of the native call, whatever the parameter is named.
        /// </summary>
        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?auditXData@AcDbDatabase@@QEAA?AW4ErrorStatus@Aca\u200Bd@@PEAVAcDbAuditInfo@@@Z")]
        public static extern double auditXData(nint color);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcCmColor@@QEAA?AW4ErrorStatus@Acad@@PEAVA\u200BcDbAuditInfo@@@Z")]
        public static extern double auditColor(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcCmComplexColor@@UEAA?AW4ErrorStatus@Acad\u200B@@PEAVAcDbAuditInfo@@@Z")]
        public static extern double auditComplexColor(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbAssocPersSubentId@@UEAA?AW4ErrorStatus\u200B@Acad@@PEAVAcDbAuditInfo@@@Z")]
        public static extern double auditAssocPersSubent(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbAssocSimplePersSubentId@@UEAA?AW4Error\u200BStatus@Acad@@PEAVAcDbAuditInfo@@@Z")]
        public static extern double auditAssocSimplePersSubent(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbBlkRefObjectContextData@@UEAAXPEAVAcDb\u200BAuditInfo@@PEAVAcDbBlockReference@@AEAHAEA_N@Z")]
        public static extern double auditBlkRefObjectContextData(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbDataTable@@UEAA?AW4ErrorStatus@Acad@@P\u200BEAVAcDbAuditInfo@@@Z")]
        public static extern double auditDataTable(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbDimensionObjectContextData@@UEAAXPEAVA\u200BcDbAuditInfo@@PEAVAcDbDimension@@@Z")]
        public static extern double auditDimensionObjectContextData(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbEntity@@UEAA?AW4ErrorStatus@Acad@@PEAV\u200BAcDbAuditInfo@@@Z")]
        public static extern double auditEntity(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbImpDimObj@@UEAA?AW4ErrorStatus@Acad@@P\u200BEAVAcDbAuditInfo@@@Z")]
        public static extern double auditImpDimObj(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbMTextAttributeObjectContextData@@UEAAX\u200BPEAVAcDbAuditInfo@@PEAVAcDbText@@AEAHAEA_N@Z")]
        public static extern double auditMTextAttributeObjectContextData(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbMTextObjectContextData@@UEAA?AW4ErrorS\u200Btatus@Acad@@PEAVAcDbAuditInfo@@PEAVAcDbMText@@@Z")]
        public static extern double auditMTextObjectContextData(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbObject@@UEAA?AW4ErrorStatus@Acad@@PEAV\u200BAcDbAuditInfo@@@Z")]
        public static extern double auditObject(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbSortentsTable@@UEAA?AW4ErrorStatus@Aca\u200Bd@@PEAVAcDbAuditInfo@@@Z")]
        public static extern double auditSortentsTable(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbTextObjectContextData@@UEAAXPEAVAcDbAu\u200BditInfo@@PEAVAcDbText@@AEAHAEA_N@Z")]
        public static extern double auditTextObjectContextData(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbUcsPlane@@QEAA?AW4ErrorStatus@Acad@@PE\u200BAVAcDbAuditInfo@@PEAVAcDbObject@@@Z")]
        public static extern double auditUcsPlane(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDbXObject@@UEAA?AW4ErrorStatus@Acad@@PEA\u200BVAcDbAuditInfo@@@Z")]
        public static extern double auditXObject(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDmDimstyleData@@UEAA?AW4ErrorStatus@Acad\u200B@@PEAVAcDbAuditInfo@@@Z")]
        public static extern double auditDimstyleData(nint pointer);

        [DllImport("acdb19.dll", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, EntryPoint = "?audit@AcDmPropertyBaseSet@@UEAA?AW4ErrorStatus@A\u200Bcad@@PEAVAcDbAuditInfo@@@Z")]
        public static extern double auditDmPropertyBaseSet(nint pointer);

        /// <summary>
        /// Runs in two phases: first a direct native call on the active database, then a queued
        /// AUDIT command that AutoCAD executes only after this method has returned.
        /// </summary>
        public static void AuditNet()
        {
            // MdiActiveDocument is the drawing that currently has focus. When no drawing is open
            // it is null, and the next line throws a NullReferenceException.
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            // Database.UnmanagedObject is the native pointer wrapped by the managed Database, and
            // it becomes the this pointer of the native call. The value the call returns is not
            // inspected.
            auditDatabase(doc.Database.UnmanagedObject);

            // The leading underscore selects the English command name whatever the interface
            // language. Y answers the fix-errors prompt, and the trailing space acts as Enter to
            // submit it. The flags mean: do not activate the document, do not wrap up an inactive
            // document, and echo the command. The command is queued, so it runs after the native
            // call above.
            doc.SendStringToExecute("_AUDIT Y ", false, false, true);
        }
    }
}
