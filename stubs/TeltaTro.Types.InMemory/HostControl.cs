// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A control of the in-memory host: it keeps what the add-in sets and runs its command when clicked.
    /// </summary>
    public class HostControl : ITeltaTroControl, IControl, IRibbonItem, IImageControl
    {
        /// <summary>
        /// Creates a control.
        /// </summary>
        public HostControl(string name, string caption)
        {
            Name = name;
            Caption = caption;
            Enabled = true;
        }

        /// <summary>
        /// The name the control was created with.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The text shown on the control.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Whether the control can be used.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// A System.Windows.Visibility value.
        /// </summary>
        public object Visibility { get; set; }

        /// <summary>
        /// The width.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// A System.Windows.HorizontalAlignment value.
        /// </summary>
        public object HorizontalAlignment { get; set; }

        /// <summary>
        /// A System.Windows.VerticalAlignment value.
        /// </summary>
        public object VerticalAlignment { get; set; }

        /// <summary>
        /// The help context.
        /// </summary>
        public object ContextHelpIdentifier { get; set; }

        /// <summary>
        /// Whether the control may go to the quick access toolbar.
        /// </summary>
        public bool IsQatItem { get; set; }

        /// <summary>
        /// The tooltip.
        /// </summary>
        public object ToolTip { get; set; }

        /// <summary>
        /// The key tip.
        /// </summary>
        public string KeyTip { get; set; }

        /// <summary>
        /// The large icon.
        /// </summary>
        public Uri LargeIcon { get; set; }

        /// <summary>
        /// The small icon.
        /// </summary>
        public Uri SmallIcon { get; set; }

        /// <summary>
        /// Whether the large icon is shown.
        /// </summary>
        public bool IsLarge { get; set; }

        /// <summary>
        /// The command of a command control.
        /// </summary>
        public ICommandContract Command { get; set; }

        /// <summary>
        /// The parameter handed to the command.
        /// </summary>
        public object CommandParameter { get; set; }

        /// <summary>
        /// What the host does when the user clicks the control: runs its command if it can execute.
        /// </summary>
        public void Click()
        {
            if (Enabled && Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
