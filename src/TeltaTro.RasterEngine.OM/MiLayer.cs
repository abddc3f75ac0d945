namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// A layer of a map window.
    /// </summary>
    public class MiLayer
    {
        /// <summary>
        /// Describes a layer.
        /// </summary>
        public MiLayer(int layerNumber, string layerName)
        {
            LayerNumber = layerNumber;
            LayerName = layerName;
        }

        /// <summary>
        /// The number of the layer, 1 = top.
        /// </summary>
        public int LayerNumber { get; }

        /// <summary>
        /// The name of the layer, that of the table it shows.
        /// </summary>
        public string LayerName { get; }
    }
}
