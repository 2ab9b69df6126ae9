using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// A parameter group as an item of the group combo box: its Revit label and its value.
    /// </summary>
    public class BuiltInParameterGroupHelper
    {
        public BuiltInParameterGroupHelper(BuiltInParameterGroup pParameterGroup)
        {
            ParameterGroup = pParameterGroup;
            DisplayName = LabelUtils.GetLabelFor(pParameterGroup);
        }

        public BuiltInParameterGroup ParameterGroup { get; private set; }

        public string DisplayName { get; private set; }
    }
}
