// Plain stand-in for the Revit API: Autodesk.Revit.DB.Structure.
namespace Autodesk.Revit.DB.Structure
{
    /// <summary>
    /// Revit's StructuralType also has Beam, Brace, Column and Footing.
    /// </summary>
    public enum StructuralType { NonStructural }

    public enum StructuralMaterialType { Undefined, Concrete, Other }

    public class StructuralMaterialTypeFilter : ElementFilter
    {
        private readonly StructuralMaterialType type;
        public StructuralMaterialTypeFilter(StructuralMaterialType type) { this.type = type; }
        protected override bool Test(Element e) => e is FamilyInstance fi && fi.StructuralMaterialType == type;
    }
}
