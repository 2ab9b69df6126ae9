namespace Realtime.Common.Resources.Enums
{
    /// <summary>The login a ribbon is built for.</summary>
    public enum LoginType { User, Test, Beta }

    /// <summary>What an option form asks its command to do.</summary>
    public enum CommandAction
    {
        Invalid,
        FamilyLibrary_Import,
        FamilyLibrary_Export,
        FamilyLibrary_Process,
        Families,
        Family,
        Projects,
        Pin,
        UnPin,
        Display,
        Lock,
        UnLock,
        Process,
        UnProcess,
        Cancel,
        NoneSelected,
        OKSelected
    }

    /// <summary>The kinds of element the purge, pin and isolate forms offer.</summary>
    public enum ElementCategory
    {
        LinkCAD,
        LinkRevit,
        ImportCAD,
        Image,
        Room,
        Area,
        ReferencePlane,
        ScopeBox,
        TextNoteType,
        ElementID,
        Levels,
        Links,
        Grids,
        SectionLines,
        ViewsOnSheets,
        ScopeBoxes,
        Sections,
        ReferencePlanes
    }

    /// <summary>How much of the model a command works on.</summary>
    public enum ProcessScope
    {
        ProjectWide,
        CurrentViewOnly,
        ActiveView,
        ProcessScopeTheProject,
        Warnings,
        Selection
    }

    /// <summary>Which form of a document's name to return.</summary>
    public enum DocumentInfoOptions
    {
        FileNameWithPath,
        FileNameWithPathNoExtension,
        FileNameOnly,
        FileNameOnlyNoExtension,
        PathOnly,
        // The names the usage log and the forms ask by, for the same parts of the file name.
        FullNameLocalPriKey = FileNameWithPath,
        LocalModelVersion = FileNameWithPath,
        Name = FileNameOnly,
        FileNameShort = FileNameOnlyNoExtension,
        FilePath = PathOnly
    }

    /// <summary>The help topic or document a Help button opens.</summary>
    public enum HelpFileType
    {
        Context,
        HelpFileGeneric,
        HelpFileWarnings,
        HelpRepathFormLinks,
        ParameterManagerHelp,
        Purge,
        Purges,
        ReadMe,
        RealtimeWinHelpProprietaryAddinsMasterDocIndex,
        Realtime_HTML_Wiki_Models,
        Realtime_Help,
        Reference,
        RevitApiCHM,
        Search,
        SingleHelpFile,
        SpaceFrame,
        SpaceFrameAdmin,
        UffbawHelpFile,
        UpgraderHtml,
        UserManualHtml,
        WindowsFormHelp
    }

    /// <summary>How the rows of a grid are ticked.</summary>
    public enum RowCheckoption { CheckAll, CheckNone, CheckSelectedRows, UncheckSelectedRows }

    /// <summary>
    /// The drawing objects the QA passes check. The singular names are used by the small-object
    /// checks, the plural ones by the flattening pass.
    /// </summary>
    public enum ObjectToCheck { Line, Circle, Arc, Angle, MText, Text, Lines, Circles, Arcs }

    /// <summary>
    /// Helpers for the enums above.
    /// </summary>
    public static class EnumTools
    {
        /// <summary>
        /// The entity type name of the objects checked; the angle check works on lines.
        /// </summary>
        public static string ObjectTypeToName(ObjectToCheck pObjectToCheck)
        {
            switch (pObjectToCheck)
            {
                case ObjectToCheck.Circle:
                case ObjectToCheck.Circles:
                    return "Circle";
                case ObjectToCheck.Arc:
                case ObjectToCheck.Arcs:
                    return "Arc";
                case ObjectToCheck.MText:
                    return "MText";
                case ObjectToCheck.Text:
                    return "Text";
                default:
                    return "Line";
            }
        }
    }
}
