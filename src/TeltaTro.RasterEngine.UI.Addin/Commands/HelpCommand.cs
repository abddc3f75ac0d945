/*
 * Opens the product help: a HelpViewerInvoker is pointed at the QT folder under the host
 * application directory and shows the introduction page from the miraster.qhc collection in the
 * add-in's base directory.
 */
using TeltaTro.Types;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.OM;
using Teltatro.MiPro.Help;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Helpers;
using System.IO;
using System;
using System.Windows;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
	public class HelpCommand<T> : AddInCommandBase<T> where T : IRibbonButtonControl
	{
		public HelpCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
			: base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.None)
		{ }

		public override void Execute(object parameter)
		{
			// The trailing backslash keeps the combined value a directory path.
			var directory = Path.Combine(Helper.GetHostApplicationDirectory(), "QT" + @"\");

			Teltatro.MiPro.Help.HelpViewerInvoker invoker = new Teltatro.MiPro.Help.HelpViewerInvoker(directory);
			string user_guide_source = AppDomain.CurrentDomain.BaseDirectory;
			invoker.InvokeHelp(Path.Combine(user_guide_source, @"miraster.qhc"), "qthelp://miraster/doc/help/introduction/introduction.html", "");
		}
	}
}
