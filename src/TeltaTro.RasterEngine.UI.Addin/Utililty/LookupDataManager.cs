/*
 * Starts loading filter definitions on a background task and returns at once, so
 * FilterHelper.Filters may be read before it is assigned.
 */
using System.Threading.Tasks;
using TeltaTro.RasterEngine.UI.Helpers;

namespace TeltaTro.RasterEngine.UI.Addin.Utililty
{
    public class LookupDataManager
    {
        public static void LoadLookupData()
        {
            Task.Factory.StartNew(LoadFilterData);
        }

        private static void LoadFilterData()
        {
            FilterHelper.Filters = FilterUtility.LoadFilters();
        }
    }
}
