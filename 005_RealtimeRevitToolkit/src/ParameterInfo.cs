using System;
using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
	/// <summary>
	/// Describes a parameter.
	/// </summary>
    public class ParameterInfo
    {
		/// <summary>
		/// Name of the parameter.
		/// </summary>
		public String Name { get; set; }
		/// <summary>
		/// Value of the parameter.
		/// </summary>
		public String Value { get; set; }

        /// <summary>
        /// Parameter group.
        /// </summary>
        public BuiltInParameterGroup Group { get; set; }
        /// <summary>
        /// Parameter type.
        /// </summary>
        public ParameterType Type { get; set; }
        /// <summary>
        /// Parameter storage type.
        /// </summary>
        public StorageType Storage { get; set; }
        /// <summary>
        /// Parameter unit name.
        /// </summary>
        public String Unit { get; set; }
        /// <summary>
        /// Parameter is shared.
        /// </summary>
        public Boolean Shared { get; set; }
        /// <summary>
        /// Parameter id.
        /// </summary>
        public String ID { get; set; }
        /// <summary>
        /// Parameter can't be ovrwitten.
        /// </summary>
        public Boolean ReadOnly { get; set; }
    }
}
