// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// The child controls, groups or tabs of a control of the in-memory host, found by name or position.
    /// </summary>
    public class ControlCollection : IControlCollection, IRibbonControlGroupCollection, IRibbonGalleryGroupCollection,
        IRibbonTabCollection, IRibbonContextualTabGroupCollection
    {
        private readonly List<HostControl> _items = new List<HostControl>();
        private readonly InMemoryTeltaTroPro _host;
        private readonly Func<string, string, HostControl> _itemFactory;

        /// <summary>
        /// Creates a collection whose typed controls the host creates and whose groups or tabs the factory creates.
        /// </summary>
        public ControlCollection(InMemoryTeltaTroPro host, Func<string, string, HostControl> itemFactory)
        {
            _host = host;
            _itemFactory = itemFactory;
        }

        /// <summary>
        /// The number of items.
        /// </summary>
        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// The item of that name, or null.
        /// </summary>
        public HostControl this[string name]
        {
            get { return _items.FirstOrDefault(x => x.Name == name); }
        }

        /// <summary>
        /// The item at that position.
        /// </summary>
        public HostControl this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// Creates a control of the given type at the end.
        /// </summary>
        public ITeltaTroControl Add(string name, string caption, ControlType type)
        {
            return Insert(_items.Count, name, caption, type);
        }

        /// <summary>
        /// Creates a control of the given type at a position.
        /// </summary>
        public ITeltaTroControl Insert(int index, string name, string caption, ControlType type)
        {
            return InsertItem(index, _host.CreateControl(type, name, caption));
        }

        /// <summary>
        /// Creates a group or tab at the end.
        /// </summary>
        public HostControl Add(string name, string caption)
        {
            return Insert(_items.Count, name, caption);
        }

        /// <summary>
        /// Creates a group or tab at a position.
        /// </summary>
        public HostControl Insert(int index, string name, string caption)
        {
            return InsertItem(index, _itemFactory(name, caption));
        }

        /// <summary>
        /// Removes an item.
        /// </summary>
        public bool Remove(ITeltaTroControl control)
        {
            return _items.Remove(control as HostControl);
        }

        /// <summary>
        /// Removes all items.
        /// </summary>
        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Enumerates the items.
        /// </summary>
        public IEnumerator<ITeltaTroControl> GetEnumerator()
        {
            return _items.Cast<ITeltaTroControl>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private HostControl InsertItem(int index, HostControl control)
        {
            _items.Insert(Math.Min(index, _items.Count), control);
            return control;
        }

        ITeltaTroControl IControlCollection.this[string name]
        {
            get { return this[name]; }
        }

        ITeltaTroControl IControlCollection.this[int index]
        {
            get { return this[index]; }
        }

        IRibbonControlGroup IRibbonControlGroupCollection.this[string name]
        {
            get { return this[name] as IRibbonControlGroup; }
        }

        IRibbonControlGroup IRibbonControlGroupCollection.Add(string name, string caption)
        {
            return (IRibbonControlGroup)Add(name, caption);
        }

        bool IRibbonControlGroupCollection.Remove(IRibbonControlGroup group)
        {
            return Remove(group);
        }

        ITeltaTroControl IRibbonGalleryGroupCollection.Add(string name, string caption)
        {
            return Add(name, caption);
        }

        IRibbonTab IRibbonTabCollection.this[int index]
        {
            get { return (IRibbonTab)this[index]; }
        }

        IRibbonTab IRibbonTabCollection.this[string name]
        {
            get { return this[name] as IRibbonTab; }
        }

        IRibbonTab IRibbonTabCollection.Insert(int index, string name, string caption)
        {
            return (IRibbonTab)Insert(index, name, caption);
        }

        bool IRibbonTabCollection.Remove(IRibbonTab tab)
        {
            return Remove(tab);
        }

        IRibbonContextualTabGroup IRibbonContextualTabGroupCollection.this[string name]
        {
            get { return this[name] as IRibbonContextualTabGroup; }
        }
    }
}
