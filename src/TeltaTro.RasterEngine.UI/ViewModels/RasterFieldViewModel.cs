using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// A field of an open raster.
    /// </summary>
    public class RasterFieldViewModel
    {
        /// <summary>
        /// Describes the field.
        /// </summary>
        public RasterFieldViewModel(string name, RasterFieldType fieldType)
        {
            Name = name;
            FieldType = fieldType;
        }

        /// <summary>
        /// The name of the field.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The type of the field.
        /// </summary>
        public RasterFieldType FieldType { get; }
    }
}
