using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.UI.Common.Commands;
using Smoothness = TeltaTro.RasterEngine.UI.Addin.AddInRibbon.MapSmoothnessOptions;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The colour settings of the active raster shown in the ribbon: its fields and bands read through the engine,
    /// the selected field, bands, display mode and underview, saved beside the raster.
    /// </summary>
    public class ColorViewModel : ColorVMBase
    {
        private const string FieldKey = "Field";
        private const string PseudoBandKey = "PseudoBand";
        private const string ColorTableKey = "ColorTable";
        private const string UnderviewKey = "Underview";
        private const string SmoothnessKey = "Smoothness";
        private const string DefaultColorTable = "Default";
        private static readonly string[] RgbKeys = { "Red", "Green", "Blue" };

        private Dictionary<string, string> _settings = new Dictionary<string, string>();
        private RenderStyleType _selectedRenderStyleType;
        private int _selectedUnderviewMethod;
        private int _selectedUnderviewInterpolationMethod = (int)Smoothness.None;

        /// <summary>
        /// A view model whose advanced action runs the given command (the colour tool).
        /// </summary>
        public ColorViewModel(ICommand advancedColorCommand)
        {
            AdvancedColorCommand = advancedColorCommand;
            FieldMappingCommand = new RelayCommand(p => SelectField(Convert.ToInt32(p)));
            PseudoBandMappingCommand = new RelayCommand(p => SelectPseudoBand(BandItemSource[Convert.ToInt32(p)]));
            DisplayModeCommand = new RelayCommand(p => SelectedRenderStyleType = (RenderStyleType)Convert.ToInt32(p));
            UnderviewInterpolationCommand = new RelayCommand(p => SelectUnderview(Convert.ToInt32(p)));
            HelpCommand = new RelayCommand(_ => HelpInvoker?.Invoke(HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc));
        }

        /// <summary>
        /// Opens the colour tool; null when there is none.
        /// </summary>
        public ICommand AdvancedColorCommand { get; }

        /// <summary>
        /// Selects the field of the given index.
        /// </summary>
        public ICommand FieldMappingCommand { get; }

        /// <summary>
        /// Selects the band of the given index for pseudocolour display.
        /// </summary>
        public ICommand PseudoBandMappingCommand { get; }

        /// <summary>
        /// Selects the display mode: 0 pseudocolour, 1 RGB, 2 classified.
        /// </summary>
        public ICommand DisplayModeCommand { get; }

        /// <summary>
        /// Selects an underview method (an <see cref="UnderviewInterpolation"/> value) or a smoothness (100 to 102).
        /// </summary>
        public ICommand UnderviewInterpolationCommand { get; }

        /// <summary>
        /// Shows the help.
        /// </summary>
        public ICommand HelpCommand { get; }

        /// <summary>
        /// Shows a help topic.
        /// </summary>
        public Action<HelpTopic> HelpInvoker { get; set; }

        /// <summary>
        /// The active raster's file, or null.
        /// </summary>
        public string ActiveFileName { get; private set; }

        /// <summary>
        /// Whether the host reads the active raster through the raster handler.
        /// </summary>
        public bool IsRasterHandlerUsed { get; private set; }

        /// <summary>
        /// The active raster's fields; null without a raster.
        /// </summary>
        public ObservableCollection<RasterField> FieldItemSource { get; private set; }

        /// <summary>
        /// The selected field.
        /// </summary>
        public RasterField SelectedFieldInfo { get; private set; }

        /// <summary>
        /// The bands of the selected field.
        /// </summary>
        public ObservableCollection<RasterBand> BandItemSource { get; private set; }

        /// <summary>
        /// The band shown in pseudocolour or classified display.
        /// </summary>
        public RasterBand SelectedPseudoBandInfo { get; private set; }

        /// <summary>
        /// The bands shown in RGB display.
        /// </summary>
        public RgbBandMappingViewModel RgbBandMappingVm { get; } = new RgbBandMappingViewModel();

        /// <summary>
        /// The colour table of the active raster.
        /// </summary>
        public ColorTableInfo ActiveColorTable { get; private set; }

        /// <summary>
        /// The display mode.
        /// </summary>
        public RenderStyleType SelectedRenderStyleType
        {
            get { return _selectedRenderStyleType; }
            set { SetProperty(ref _selectedRenderStyleType, value); }
        }

        /// <summary>
        /// The underview method, an <see cref="UnderviewInterpolation"/> value.
        /// </summary>
        public int SelectedUnderviewMethod
        {
            get { return _selectedUnderviewMethod; }
            private set { SetProperty(ref _selectedUnderviewMethod, value); }
        }

        /// <summary>
        /// The map smoothness (100 none, 101 low, 102 high).
        /// </summary>
        public int SelectedUnderviewInterpolationMethod
        {
            get { return _selectedUnderviewInterpolationMethod; }
            set { SetProperty(ref _selectedUnderviewInterpolationMethod, value); }
        }

        /// <summary>
        /// Whether colour settings can be applied to a raster: there must be a raster, read through the raster
        /// handler (the same for every option).
        /// </summary>
        public static bool CanApplyColorSetting(string fileName, ColorChangeOptions option, bool isRasterHandlerUsed)
        {
            return !string.IsNullOrEmpty(fileName) && isRasterHandlerUsed;
        }

        /// <summary>
        /// Makes a raster the active one: reads its fields and bands and its saved settings, and reports them.
        /// </summary>
        public void SetActiveRenderSettings(string fileName, bool isRasterHandlerUsed)
        {
            ActiveFileName = fileName;
            IsRasterHandlerUsed = isRasterHandlerUsed;
            _settings = ReadRenderSettings(fileName);
            Raster raster = OpenRaster(fileName);
            FieldItemSource = raster == null ? null : new ObservableCollection<RasterField>(raster.Fields);
            ActiveColorTable = raster == null ? null : new ColorTableInfo(Saved(ColorTableKey) ?? DefaultColorTable);
            _selectedUnderviewMethod = int.Parse(Saved(UnderviewKey) ?? ((int)UnderviewInterpolation.NoInterpolation).ToString());
            OnPropertyChanged(nameof(IsRasterHandlerUsed));
            OnPropertyChanged(nameof(ActiveColorTable));
            OnPropertyChanged(nameof(FieldItemSource));
            if (FieldItemSource == null)
            {
                SelectedFieldInfo = null;
                BandItemSource = null;
                SelectedPseudoBandInfo = null;
                OnPropertyChanged(nameof(SelectedFieldInfo));
                OnPropertyChanged(nameof(BandItemSource));
            }
            else
            {
                SelectField(Math.Max(0, FieldItemSource.ToList().FindIndex(f => f.Name == Saved(FieldKey))));
            }

            OnPropertyChanged(nameof(SelectedUnderviewMethod));
        }

        /// <summary>
        /// Forgets the active raster.
        /// </summary>
        public void ResetColourSettings()
        {
            SetActiveRenderSettings(null, false);
        }

        /// <summary>
        /// The active raster's saved smoothness, else none (100).
        /// </summary>
        public int SetDefaultUnderviewInterpolationMethod()
        {
            return int.Parse(Saved(SmoothnessKey) ?? ((int)Smoothness.None).ToString());
        }

        /// <summary>
        /// Saves the active raster's render settings in the file beside it.
        /// </summary>
        public void SaveRenderSettings(ColorChangeType changeType)
        {
            if (SelectedFieldInfo == null)
            {
                return;
            }

            RasterBand[] rgb = { RgbBandMappingVm.RedBandInfo, RgbBandMappingVm.GreenBandInfo, RgbBandMappingVm.BlueBandInfo };
            _settings = new Dictionary<string, string>
            {
                { StyleKey, SelectedRenderStyleType.ToString() },
                { FieldKey, SelectedFieldInfo.Name },
                { PseudoBandKey, SelectedPseudoBandInfo?.Name },
                { ColorTableKey, ActiveColorTable?.DisplayName },
                { UnderviewKey, SelectedUnderviewMethod.ToString() },
                { SmoothnessKey, SelectedUnderviewInterpolationMethod.ToString() }
            };
            for (int i = 0; i < RgbKeys.Length; i++)
            {
                _settings[RgbKeys[i]] = rgb[i]?.Name;
            }

            WriteRenderSettings(ActiveFileName, _settings, changeType);
        }

        private string Saved(string key)
        {
            return _settings.TryGetValue(key, out string value) && !string.IsNullOrEmpty(value) ? value : null;
        }

        private void SelectField(int index)
        {
            RasterField field = FieldItemSource[index];
            bool isSavedField = field.Name == Saved(FieldKey);
            SelectedFieldInfo = field;
            OnPropertyChanged(nameof(SelectedFieldInfo));
            BandItemSource = new ObservableCollection<RasterBand>(field.Bands);
            RgbBandMappingVm.SetBands(BandItemSource, Saved(RgbKeys[0]), Saved(RgbKeys[1]), Saved(RgbKeys[2]));
            _selectedRenderStyleType = isSavedField && Saved(StyleKey) != null
                ? (RenderStyleType)Enum.Parse(typeof(RenderStyleType), Saved(StyleKey))
                : DefaultRenderStyle(field.Type);
            OnPropertyChanged(nameof(SelectedRenderStyleType));
            OnPropertyChanged(nameof(BandItemSource));
            SelectPseudoBand(BandItemSource.FirstOrDefault(b => isSavedField && b.Name == Saved(PseudoBandKey))
                ?? (BandItemSource.Contains(SelectedPseudoBandInfo) ? SelectedPseudoBandInfo : BandItemSource.FirstOrDefault()));
        }

        private void SelectPseudoBand(RasterBand band)
        {
            if (band != null)
            {
                SelectedPseudoBandInfo = band;
                OnPropertyChanged(nameof(SelectedPseudoBandInfo));
            }
        }

        private void SelectUnderview(int value)
        {
            if (value >= (int)Smoothness.None)
            {
                SelectedUnderviewInterpolationMethod = value;
            }
            else
            {
                SelectedUnderviewMethod = value;
            }

            SaveRenderSettings(ColorChangeType.PropertyChange);
        }
    }
}
