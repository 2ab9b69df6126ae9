// TextTools imports this namespace beside SolriVan.AutoCAD.DatabaseServices; nothing the project
// calls lives in it.
namespace SolriVan.AutoCAD.EditorInput
{
}
