using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.Addin.Utililty
{
    public class FilterUtility
    {
        private const string RegisteryPath = @"Software\TeltaTro\TeltaTro\Raster\400";

        private const string SmoothningFoldername = "Smoothing";
        private const string EnhancementFolderName = "Enhancement";

        private const string UDFilterFolderName = "UserDefinedFilter";
        private static List<Filter> _filterList;

        public static List<Filter> LoadFilters()
        {
            _filterList = new List<Filter>();
            try
            {
                ReadFiles(SmoothningFoldername, _filterList);
                ReadFiles(EnhancementFolderName, _filterList);              
                LoadCustomFilters();
                ReadUserDefinedFiles(UDFilterFolderName, _filterList);
                LoadFocalFilters();           
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message,Resources.Strings.ResourceManager.GetString("TeltaTro_Raster_Title"),MessageBoxButton.OK,MessageBoxImage.Error);
                return _filterList;
            }
            return _filterList;
        }

        private static void ReadFiles(string folderName, List<Filter> filterList)
        {
            string[] files = Directory.GetFiles(GetFilterLocation() + @"\" + folderName);
            filterList.AddRange(files.Select(fileName => Filter.ParseFilterFile(fileName, folderName)));
        }


        private static void ReadUserDefinedFiles(string folderName, List<Filter> filterList)
        {
            Directory.CreateDirectory(GetUserDefinedFilterLocation(folderName));
            string[] files = Directory.GetFiles(GetUserDefinedFilterLocation(folderName));
            filterList.AddRange(files.Select(fileName => Filter.ParseFilterFile(fileName, folderName)));
        }


        private static string GetUserDefinedFilterLocation(string folderName)
        {
            return $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}{"\\"}{folderName}{"\\"}";
        }

        private static string GetFilterLocation()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(RegisteryPath);
            string filterLoacation = string.Empty;
            if (key == null || key.GetValue("ProgramDirectory") == null)
            {
                filterLoacation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory);
            }
            else
            {
                filterLoacation = (string)key.GetValue("ProgramDirectory");
            }
            key?.Close();
            return Path.Combine(filterLoacation, "Filters");
        }


        private static void LoadCustomFilters()
        {
            GeneralUserDefinedFilter generalUserDefinedFilter = new GeneralUserDefinedFilter
            {
                Name = Resources.Strings.ResourceManager.GetString("Filters_GeneralUDFmxn"),
                Description = Resources.Strings.ResourceManager.GetString("Filters_GeneralUDFmxn"),
                FolderType = FilterFolderEnum.Customized,
                Rows = 3,
                Columns = 3,
                CustomFilterType = CustomFilterTypeEnum.GeneralUDFmxn
            };
            generalUserDefinedFilter.Populatevalues();
            _filterList.Add(generalUserDefinedFilter);          
            AverageFilter averageFilter = new AverageFilter
            {
                Name = Resources.Strings.ResourceManager.GetString("Filter_AverageFilter"),
                Description = Resources.Strings.ResourceManager.GetString("Filter_AverageFilter"),
                FolderType = FilterFolderEnum.Customized,
                Rows = 3,
                Columns = 3,
                CustomFilterType = CustomFilterTypeEnum.Average
            };
            averageFilter.Populatevalues();
            _filterList.Add(averageFilter);  
            CustomGaussianFilter customGaussianFilter = new CustomGaussianFilter
            {
                Name = Resources.Strings.ResourceManager.GetString("Filter_Gaussianmxn"),
                Description = Resources.Strings.ResourceManager.GetString("Filter_Gaussianmxn"),
                FolderType = FilterFolderEnum.Customized,
                StandardDeviation = 0.25,
                Rows = 3,
                Columns = 3,
                CustomFilterType = CustomFilterTypeEnum.GaussianMxn
            };
            customGaussianFilter.Populatevalues();
            _filterList.Add(customGaussianFilter);            
        }

        private static void LoadFocalFilters()
        {          
            MinimumFilter minimumFilter = new MinimumFilter
            {
                Name = Resources.Strings.ResourceManager.GetString("Filter_MinimumFilter"),
                Description = Resources.Strings.ResourceManager.GetString("Filter_MinimumFilter"),
                FolderType = FilterFolderEnum.FocalFilters,
                Rows = 3,
                Columns = 3,
                FocalFilterType = FocalFilterTypeEnum.Minimum
            };
            minimumFilter.Populatevalues();
            _filterList.Add(minimumFilter);
            MaximumFilter maximumFilter = new MaximumFilter
            {
                Name = Resources.Strings.ResourceManager.GetString("Filter_MaximumFilter"),
                Description = Resources.Strings.ResourceManager.GetString("Filter_MaximumFilter"),
                FolderType = FilterFolderEnum.FocalFilters,
                Rows = 3,
                Columns = 3, 
                FocalFilterType = FocalFilterTypeEnum.Maximum
            };
            maximumFilter.Populatevalues();
            _filterList.Add(maximumFilter);
            MajorityFilter majorityFilter = new MajorityFilter
            {
                Name = Resources.Strings.ResourceManager.GetString("Filter_MajorityFilter"),
                Description = Resources.Strings.ResourceManager.GetString("Filter_MajorityFilter"),
                FolderType = FilterFolderEnum.FocalFilters,
                Rows = 3,
                Columns = 3,
                FocalFilterType = FocalFilterTypeEnum.Majority
            };
            majorityFilter.Populatevalues();
            _filterList.Add(majorityFilter);
            StandardDeviationFilter standardDeviationFilter = new StandardDeviationFilter
            {
                Name = Resources.Strings.ResourceManager.GetString("Filter_SDFilter"),
                Description = Resources.Strings.ResourceManager.GetString("Filter_SDFilter"),
                FolderType = FilterFolderEnum.FocalFilters,
                Rows = 3,
                Columns = 3,
                FocalFilterType = FocalFilterTypeEnum.StandardDeviation
            };
            standardDeviationFilter.Populatevalues();
            _filterList.Add(standardDeviationFilter);
        }
    }
}
