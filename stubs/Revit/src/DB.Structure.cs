// Plain stand-in for the Revit API: Autodesk.Revit.DB.Structure.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }

    public enum StructuralMaterialType { Undefined, Steel, Concrete, PrecastConcrete, Wood, Other, Aluminum, Generic }

    public class StructuralMaterialTypeFilter : ElementFilter
    {
        private readonly StructuralMaterialType type;
        public StructuralMaterialTypeFilter(StructuralMaterialType type) { this.type = type; }
        public StructuralMaterialTypeFilter(StructuralMaterialType type, bool inverted) { this.type = type; Inverted = inverted; }
        protected override bool Test(Element e) => e is FamilyInstance fi && fi.StructuralMaterialType == type;
    }
}
