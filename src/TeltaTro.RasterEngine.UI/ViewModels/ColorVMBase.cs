// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System;
using TeltaTro.RasterEngine.Common;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class ColorVMBase : ViewModelBase
    {
        public event EventHandler<ColorVMBase> ViewModelChanged;
        public ITeltaTroPro CurrTeltaTroApplication { get; set; }
        public static ColorVMBase CreateViewModelContext(RenderStyleType renderStyle, string fileName, bool flag) { throw new NotImplementedException(); }
        public static RenderStyleType GetRenderStyle(string fileName) { throw new NotImplementedException(); }
        protected void OnViewModelChanged() { ViewModelChanged?.Invoke(this, this); }
    }
}
