// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System.Collections.Generic;

namespace TeltaTro.Types
{
    /// <summary>
    /// The child controls of a control group, found by name or position.
    /// </summary>
    public interface IControlCollection : IEnumerable<ITeltaTroControl>
    {
        /// <summary>
        /// The control of that name, or null.
        /// </summary>
        ITeltaTroControl this[string name] { get; }

        /// <summary>
        /// The control at that position.
        /// </summary>
        ITeltaTroControl this[int index] { get; }

        /// <summary>
        /// Creates a control of the given type at the end.
        /// </summary>
        ITeltaTroControl Add(string name, string caption, ControlType type);

        /// <summary>
        /// Creates a control of the given type at a position.
        /// </summary>
        ITeltaTroControl Insert(int index, string name, string caption, ControlType type);

        /// <summary>
        /// Removes a control.
        /// </summary>
        bool Remove(ITeltaTroControl control);

        /// <summary>
        /// Removes all controls.
        /// </summary>
        void Clear();
    }
}
