// Plain stand-in for the Revit API: the enumerations 005 names (the values it uses, and those the stand-in itself needs).
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Areas = -2003200, OST_CLines = -2000530, OST_DetailComponents = -2002000, OST_Doors = -2000023,
        OST_Floors = -2000032, OST_GenericAnnotation = -2000150, OST_GridChains = -2000221, OST_Grids = -2000220,
        OST_IOSModelGroups = -2000095, OST_IOSDetailGroups = -2000096, OST_KeynoteTags = -2000378, OST_Levels = -2000240, OST_Lines = -2000051,
        OST_ProjectBasePoint = -2001271, OST_Ramps = -2000180, OST_Rooms = -2000160, OST_RvtLinks = -2001352,
        OST_SharedBasePoint = -2001272, OST_StructuralColumns = -2001330, OST_StructuralFoundation = -2001300,
        OST_StructuralFraming = -2001320, OST_TextNotes = -2000300, OST_TitleBlocks = -2000280, OST_Viewers = -2000279,
        OST_Views = -2000279 - 1000, OST_VolumeOfInterest = -2006000, OST_Walls = -2000011, OST_Windows = -2000014,
        OST_Viewports = -2000510, OST_RoomTags = -2000480, OST_Conduit = -2008132, OST_PipeCurves = -2008044,
        OST_ImportObjectStyles = -2000561, OST_RasterImages = -2000560,
    }

    public enum BuiltInParameter
    {
        INVALID = -1, ALL_MODEL_MARK = -1001203, ROOM_NUMBER = -1001402,
        BASEPOINT_ANGLETON_PARAM = -1001598, BASEPOINT_EASTWEST_PARAM = -1001597, BASEPOINT_ELEVATION_PARAM = -1001599,
        BASEPOINT_NORTHSOUTH_PARAM = -1001596, DOOR_WIDTH = -1001301, ELEM_PARTITION_PARAM = -1002067,
        INSTANCE_REFERENCE_LEVEL_PARAM = -1001357, INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM = -1001362, KEYNOTE_TEXT = -1002030,
        LEADER_ARROWHEAD = -1005510, LINE_PEN = -1006010, OPTION_SET_ID = -1002001,
        SHEET_CURRENT_REVISION = -1013600, SHEET_CURRENT_REVISION_DATE = -1013602, SHEET_CURRENT_REVISION_DESCRIPTION = -1013601,
        SHEET_HEIGHT = -1010125, SHEET_NAME = -1010106, SHEET_NUMBER = -1010105, SHEET_WIDTH = -1010124,
        SYMBOL_FAMILY_NAME_PARAM = -1002002, SYMBOL_NAME_PARAM = -1002052, TEXT_FONT = -1005001, TEXT_SIZE = -1005002,
        TEXT_STYLE_BOLD = -1005005, TEXT_STYLE_ITALIC = -1005006, TEXT_STYLE_UNDERLINE = -1005007, TEXT_WIDTH_SCALE = -1005008,
        VIEWER_BOUND_OFFSET_FAR = -1006300, VIEW_NAME = -1005100, WALL_USER_HEIGHT_PARAM = -1001011, WALL_BASE_OFFSET = -1001105,
        VIEWER_VOLUME_OF_INTEREST_CROP = -1006964, DATUM_VOLUME_OF_INTEREST = -1006961,
    }

    public enum BuiltInParameterGroup
    {
        INVALID = -1, PG_CONSTRAINTS = -5000000, PG_CONSTRUCTION = -5000001, PG_DATA = -5000002, PG_GENERAL = -5000003,
        PG_GEOMETRY = -5000004, PG_GRAPHICS = -5000005, PG_IDENTITY_DATA = -5000006, PG_MATERIALS = -5000007,
        PG_PHASING = -5000008, PG_TEXT = -5000009, PG_TITLE = -5000010, PG_VISIBILITY = -5000011,
    }

    public enum ParameterType
    {
        Invalid, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, MultilineText, FamilyType, Image,
    }

    public enum UnitType { UT_Undefined = -2, UT_Length = 0, UT_Area }

    public enum DisplayUnitType { DUT_UNDEFINED = -2, DUT_MILLIMETERS = 2, DUT_SQUARE_METERS = 12 }

    public enum ViewType
    {
        Undefined = 0, FloorPlan = 1, EngineeringPlan = 115, AreaPlan = 116, CeilingPlan = 2, Elevation = 3, Section = 117,
        Detail = 118, ThreeD = 4, Schedule = 5, DrawingSheet = 6, Report = 8, DraftingView = 10, Legend = 11,
        ProjectBrowser = 7, SystemBrowser = 12, CostReport = 119, LoadsReport = 120,
        PressureLossReport = 121, ColumnSchedule = 122, PanelSchedule = 123, Walkthrough = 124, Rendering = 125, Internal = 214,
    }

    public enum ViewFamily
    {
        Invalid = 0, ThreeDimensional, Walkthrough, ImageView, Schedule, CostReport, LoadsReport, PressureLossReport,
        PanelSchedule, GraphicalColumnSchedule, StructuralPlan, Elevation, Section, Detail, FloorPlan, CeilingPlan,
        AreaPlan, Drafting, Legend, Sheet,
    }

    public enum ViewDuplicateOption { Duplicate, AsDependent, WithDetailing }
    public enum DisplayStyle { Undefined = -1, Wireframe = 1, HLR, Shading, ShadingWithEdges, Rendering, Realistic, FlatColors, RealisticWithEdges, Raytrace }
    public enum WorksetKind { OtherWorkset, UserWorkset }
    public enum ImageFileType { BMP, PNG }
    public enum ImageResolution { DPI_72, DPI_600 }
    public enum ZoomFitType { FitToPage }
    public enum ExportRange { CurrentView, SetOfViews }
    public enum FitDirectionType { Horizontal }
    public enum PageOrientationType { Portrait }
    public enum PrintRange { Current, Select }
    public enum TextAlignFlags { TEF_ALIGN_LEFT = 64, TEF_ALIGN_TOP = 512 }
    public enum LeaderEndCondition { Attached, Free }
    public enum ChangePriority { Annotations = 17 }
    public enum ExternalFileReferenceType { CADLink, RevitLink, KeynoteTable }
    public enum LinePatternSegmentType { Invalid = -1, Dash, Space, Dot }
    public enum ElementReferenceType { REFERENCE_TYPE_NONE }
    public enum ImportUnit { Default, Inch, Millimeter }
    public enum ProfilePlaneLocation { Start }
}
