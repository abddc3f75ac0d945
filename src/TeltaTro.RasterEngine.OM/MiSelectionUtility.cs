using System.IO;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// The map objects selected in the host.
    /// </summary>
    public class MiSelectionUtility
    {
        /// <summary>
        /// Whether objects are selected.
        /// </summary>
        public bool CheckSelection()
        {
            return int.Parse(MiMapBasicUtility.EvalMapBasicCommand("SelectionInfo(3)")) > 0;
        }

        /// <summary>
        /// Saves the selection of a map window as a table in the folder and answers its file;
        /// empty when the selection is not of that layer (-1: of any layer of the window).
        /// </summary>
        public string CreateTempTableFromSelection(int windowId, int layerNumber, string path)
        {
            string selectionTable = MiMapBasicUtility.EvalMapBasicCommand("SelectionInfo(1)");
            var window = new MiWindow(windowId);
            bool isOfWindow = window.AssociatedLayers.Exists(x => x.LayerName == selectionTable &&
                                                                  (layerNumber == -1 || x.LayerNumber == layerNumber));
            if (!CheckSelection() || !isOfWindow)
            {
                return string.Empty;
            }

            string fileName = Path.Combine(path, selectionTable + "_Selection.tab");
            MiMapBasicUtility.ExecuteMapBasicCommand(string.Format("Commit Table Selection As \"{0}\"", fileName));
            return fileName;
        }
    }
}
