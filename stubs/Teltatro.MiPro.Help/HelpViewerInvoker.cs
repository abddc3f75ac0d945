// Stand-in for the host's help viewer (a separate program of TeltaTro Pro that shows a Qt help
// collection). It does not show anything: it records the last page it was asked to show.
namespace Teltatro.MiPro.Help
{
    /// <summary>
    /// Stand-in for the host's help viewer: records what it is asked to show.
    /// </summary>
    public class HelpViewerInvoker
    {
        private readonly string _helpViewerDirectory;

        /// <summary>
        /// The last request: viewer directory, help collection file and page URL.
        /// </summary>
        public static (string Directory, string CollectionFile, string Url) LastRequest { get; private set; }

        /// <summary>
        /// Creates the invoker for the viewer installed in the given directory.
        /// </summary>
        public HelpViewerInvoker(string helpViewerDirectory)
        {
            _helpViewerDirectory = helpViewerDirectory;
        }

        /// <summary>
        /// Shows the page of the help collection (here: records the request).
        /// </summary>
        public void InvokeHelp(string collectionFile, string url, string third)
        {
            LastRequest = (_helpViewerDirectory, collectionFile, url);
        }
    }
}
