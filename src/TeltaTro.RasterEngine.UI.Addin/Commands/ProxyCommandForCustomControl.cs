using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin.Extensions;
using System;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Forwards Execute to ProxyToCustomControl subscribers, so the owning ribbon control does the
    /// work. Availability comes from the CanExecuteValidator that the owner assigns.
    /// </summary>
    public class ProxyCommandForCustomControl<T> : AddInCommandBase<T> where T : TeltaTro.Types.ICommandControl
    {
        //here we add delegation method CanExecuteValidator which we can assign outside to state maintain Tool availability state.
        public Func<bool> CanExecuteValidator;

        public ProxyCommandForCustomControl(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.AddinCommunicationWindow)
        {

        }


        #region proxy events
        /// <summary>
        /// occurs when to rise on Execute
        /// </summary>
        public event System.EventHandler ProxyToCustomControl;

        /// <summary>
        /// Handles the Custom Control event on Execute
        /// </summary>
        private void OnRequestProxyToCustomControl()
        {
            // With no subscribers, Execute does nothing.
            if (ProxyToCustomControl != null)
            {
                ProxyToCustomControl(this, new System.EventArgs());
            }
        }

        #endregion

        #region public overrides

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="parameter"></param>
        public override void Execute(object parameter)
        {
            //Fires event which handled by its Ribbon Parent control
            this.OnRequestProxyToCustomControl();
        }


        /// <summary>
        /// returns can Execute Value
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            return OnCanExecuteValidator();
        }
        #endregion

        #region events handling methods

        private bool OnCanExecuteValidator()
        {
            // Without a validator the command is always enabled.
            return (this.CanExecuteValidator != null) ? CanExecuteValidator() : true;
        }

        #endregion
    }
}
