// Plain stand-in for the Revit API: namespaces that 005 imports with `using` only.
namespace Autodesk.Revit.DB.ExtensibleStorage { internal class NamespaceHolder { } }
namespace Autodesk.Revit.DB.Visual { internal class NamespaceHolder { } }
namespace Autodesk.Revit.DB.Lighting { internal class NamespaceHolder { } }
namespace Autodesk.Revit.DB.Mechanical { internal class NamespaceHolder { } }
namespace Autodesk.Revit.DB.Analysis { internal class NamespaceHolder { } }
