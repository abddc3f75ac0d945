// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon button that arms a map tool.
    /// </summary>
    public interface IRibbonToolButtonControl : IControl, IRibbonItem, IImageControl, ICommandControl
    {
        /// <summary>
        /// The cursor shown while the tool is armed.
        /// </summary>
        string Cursor { set; }

        /// <summary>
        /// How the tool draws on the map.
        /// </summary>
        int DrawMode { set; }

        /// <summary>
        /// The id the host gave the tool; see <see cref="ITeltaTroPro.SetCurrentCustomTool"/>.
        /// </summary>
        int ToolButtonId { get; }
    }
}
