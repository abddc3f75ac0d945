// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// What the host calls on an add-in it loads.
    /// </summary>
    public interface IAddIn
    {
        /// <summary>
        /// Called when the host loads the add-in, with the host and the add-in's MapBasic application.
        /// </summary>
        void Initialize(ITeltaTroPro teltaTroApplication, IMapBasicApplication thisApplication);

        /// <summary>
        /// Called when the host unloads the add-in.
        /// </summary>
        void Unload();

        /// <summary>
        /// Called when the user asks for the add-in's About.
        /// </summary>
        void About();

        /// <summary>
        /// Called when the user asks for the add-in's help.
        /// </summary>
        void Help();
    }
}
