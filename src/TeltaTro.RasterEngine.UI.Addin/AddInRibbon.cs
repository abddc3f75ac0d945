/*
 * Builds the raster add-in's ribbon inside the host application and keeps it in step with the
 * active raster layer. AddRasterTab drives setup: CreateRasterTab inserts the raster tab and
 * builds controls from an embedded XML menu, with CreateChildControl invoking
 * AddChildRasterControls by reflection. CreateColorSection then fills both the tab's and the
 * contextual tab's Rendering groups around one shared ColorViewModel. Host window and layer events
 * lead into Instance_FrontWindowChangedEvent, which loads settings for the table GetActiveTable
 * finds. View model property changes refresh the dropdowns and save render settings. CleanUp
 * detaches the host event handlers and removes the tab, contextual group and backstage entries.
 */
using TeltaTro.RasterEngine.UI.Addin.Commands;
using TeltaTro.RasterEngine.UI.Addin.Utililty;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.ViewModels.Rendering;
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Linq;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.UI.Common.Commands;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Controls.Preferences;
using TeltaTro.RasterEngine.UI.Models;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.Types;
using TeltaTro.RasterEngine.OM;

namespace TeltaTro.RasterEngine.UI.Addin
{
    /// <summary>
    /// Hooking up Ribbons to the handling object model.
    /// </summary>
    public class AddInRibbon
    {
        /// <summary>
        /// Tab created by CreateRasterTab. The XML gives it the "Rendering" and "GridCreation"
        /// groups that AddRasterTab looks up by name, and CleanUp removes it from the ribbon.
        /// </summary>
        private IRibbonTab _rasterTab;
        /// <summary>
        /// The "Rendering" group inside the contextual style tab. AddRasterTab hides it at the end
        /// of setup, and MiAppEvents_LayerSelectionChanged shows or hides it as layers are picked
        /// in the legend.
        /// </summary>
        private IRibbonControlGroup _contexualTabGroup;
        /// <summary>
        /// Set only in the constructor, and only when the host already has contextual tab groups;
        /// otherwise it stays null. AddRasterTab, CleanUp and any XML item marked IsContexualTab
        /// all read its Groups, so those contextual groups must exist when this object is built.
        /// </summary>
        private readonly IRibbonTab _contextualStyleTab;
        /// <summary>
        /// Add-in instance handed to every proxy and command object built here, together with the
        /// host application.
        /// </summary>
        private readonly RasterAddIn _thisAddIn;
        /// <summary>
        /// Custom control inserted into the backstage About tab by CreateBackStageRasterTab; kept
        /// so CleanUp can remove the same instance.
        /// </summary>
        public IRibbonCustomControl AddinAdvancedAboutSection;
        /// <summary>
        /// Backstage options button, created only when IsPreferenceEnabled is true and the option
        /// tab exists. CleanUp removes it under the same registry check.
        /// </summary>
        private IRibbonButtonControl _addInOptionPreferences;
        /// <summary>
        /// Delegate handed to the display settings and hillshade view models so they can ask for
        /// the active raster file name. GetActiveFileName yields an empty string, not null, when no
        /// raster table is found.
        /// </summary>
        private readonly Func<string> _activefileNameExtractor = GetActiveFileName;
        /// <summary>
        /// Casts the HelpTopic value to int for Helper.InvokeHelp. The color view model, the
        /// hillshade view models and the preferences dialog all share this one delegate.
        /// </summary>
        private readonly Action<HelpTopic> _helpInvoker = (x) => Helper.InvokeHelp((int)x);
        /// <summary>
        /// Single color view model shared by the raster tab's and the contextual tab's Rendering
        /// groups, so both show the same state. CreateColorTable creates it on its first run. It
        /// must exist before the host event handlers fire, because they call into it without a null
        /// check.
        /// </summary>
        private ColorViewModel _colorMenuViewModel;
        /// <summary>
        /// Created on the first CreateManageRenderingTemplateRibbon call and reused on the second,
        /// so both rendering template menus bind to one instance.
        /// </summary>
        private DisplaySettingsViewModel _displaySettingsViewModel;

        /// <summary>
        /// Only stores the add-in and finds the contextual tab. All ribbon construction waits for
        /// AddRasterTab.
        /// </summary>
        public AddInRibbon(RasterAddIn addIn)
        {
            _thisAddIn = addIn;
            // Without this guard, indexing an empty ContextualTabGroups collection would fail. In
            // that case _contextualStyleTab stays null.
            if (MiApplication.MiApp.Ribbon.ContextualTabGroups.Count > 0)
            {
                // Looks up the contextual group and its tab by fixed names. Both must exist in the
                // host ribbon whenever any contextual group is present.
                _contextualStyleTab = MiApplication.MiApp.Ribbon.ContextualTabGroups["LayerTools"].Tabs["TabLayerStyle"];
            }            
        }
        /// <summary>
        /// Values are cast to int for button Tag and CommandParameter and sent through
        /// UnderviewInterpolationCommand, the same command the underview buttons use. The view
        /// model's SelectedUnderviewInterpolationMethod is cast back to this enum to choose the
        /// smoothness icon.
        /// </summary>
        public enum MapSmoothnessOptions
        {
            None = 100,
            Low = 101,
            High = 102,
        }

        /// <summary>
        /// Entry point for setup, and the order matters. CreateRasterTab must run first because its
        /// XML creates the groups and named controls that the Create*Section methods look up. The
        /// color section for the raster tab runs before the contextual one and creates the shared
        /// view model. Event handlers are attached only after that view model exists.
        /// </summary>
        public void AddRasterTab()
        {
            CreateRasterTab();
            // This group is filled by XML items flagged IsContexualTab, which CreateChildControl
            // adds to _contextualStyleTab rather than to the raster tab.
            _contexualTabGroup = _contextualStyleTab.Groups["Rendering"];

            // The first call creates _colorMenuViewModel inside CreateColorTable. The second call
            // reuses it, so a change made from either ribbon location updates both.
            CreateColorSection(_rasterTab.Groups["Rendering"]);
            CreateColorSection(_contexualTabGroup);
            CreateGridCreationSection(_rasterTab.Groups["GridCreation"]);

            // Adds the About section and, if the registry allows, the preferences option in the
            // backstage.
            CreateBackStageRasterTab();

            LookupDataManager.LoadLookupData();

            // A name lookup returning null means the label does not exist yet. The check stops a
            // second AddRasterTab call from adding a duplicate label. Both labels start empty.
            if (MiApplication.MiApp.StatusBar.Controls["CellValueStatus"] == null)
            {
                MiApplication.MiApp.StatusBar.Controls.Add("CellValueStatus",
                    string.Empty, ControlType.Label);
            }
            if (MiApplication.MiApp.StatusBar.Controls["TemporalEventTime"] == null)
            {
                MiApplication.MiApp.StatusBar.Controls.Add("TemporalEventTime",
                    string.Empty, ControlType.Label);
            }
            
            // Subscribes to host events only now, because their handlers use _colorMenuViewModel
            // and _contexualTabGroup, which are set above.
            AttacheEventHandlers();
            // Any exception is swallowed inside, so a locale problem cannot abort the rest of
            // setup.
            InitLocalizationCall();
            
            // The contextual Rendering group stays hidden until a raster or grid layer is picked
            // in the legend.
            _contexualTabGroup.Visible = false;
        }

        /// <summary>
        /// Undoes AddRasterTab. It detaches the four host event handlers, then removes the
        /// contextual group, the raster tab, the About section and, when IsPreferenceEnabled is
        /// still true, the backstage option. Status bar labels and handlers attached to the view
        /// model's PropertyChanged are not touched here.
        /// </summary>
        public void CleanUp()
        {
            MiUtility.Instance.FrontWindowChangedEvent -= Instance_FrontWindowChangedEvent;
            MiUtility.Instance.LayerSelectionChangedEvent -= Instance_LayerSelectionChangedEvent;
            MiUtility.Instance.ClosedAllTablesEvent -= Instance_ClosedAllTablesEvent;
            MiApplication.MiAppEvents.LayerSelectionChanged -= MiAppEvents_LayerSelectionChanged;
            _contextualStyleTab.Groups.Remove(_contexualTabGroup);
            MiApplication.MiApp.Ribbon.Tabs.Remove(_rasterTab);
            MiApplication.MiApp.BackStage.GetBackStageTab(BackStageTabs.About).Controls.Remove(AddinAdvancedAboutSection);
            // IsPreferenceEnabled reads the registry again, so removal follows the current value
            // of EnablePreference, not the value seen during setup.
            if (IsPreferenceEnabled)
                MiApplication.MiApp.BackStage.GetBackStageOptionTab().RemoveOption(_addInOptionPreferences, "AdvancedRasterPreferenceGroup");
        }

        /// <summary>
        /// Each handler is removed before it is added, so a second call leaves one subscription per
        /// event instead of two, and one event does not run a handler twice.
        /// </summary>
        private void AttacheEventHandlers()
        {
            // Front window changes reload render settings for the newly active raster table.
            MiUtility.Instance.FrontWindowChangedEvent -= Instance_FrontWindowChangedEvent;
            MiUtility.Instance.FrontWindowChangedEvent += Instance_FrontWindowChangedEvent;

            MiUtility.Instance.LayerSelectionChangedEvent -= Instance_LayerSelectionChangedEvent;
            MiUtility.Instance.LayerSelectionChangedEvent += Instance_LayerSelectionChangedEvent;

            // Closing all tables resets the shared color settings through
            // Instance_ClosedAllTablesEvent.
            MiUtility.Instance.ClosedAllTablesEvent -= Instance_ClosedAllTablesEvent;
            MiUtility.Instance.ClosedAllTablesEvent += Instance_ClosedAllTablesEvent;

            //Hook up the application level layer selection changed event, invoked when mouse double clicks on a layer in 
            //layer control legends. Requried since the double click does not invoks the window selector changed event.
            MiApplication.MiAppEvents.LayerSelectionChanged -= MiAppEvents_LayerSelectionChanged;
            MiApplication.MiAppEvents.LayerSelectionChanged += MiAppEvents_LayerSelectionChanged;
        }

        /// <summary>
        /// Each item is a window id paired with a layer id. Items with layer -1 are skipped. The
        /// handler stops at the first window that fails the map check, at a null or 1 result from
        /// the LayerListInfo query, or after acting on a layer type. A raster or grid layer found
        /// while the group is already visible lets the loop go on, so a later non-raster item can
        /// still hide the group. Example: items (7,3 raster) then (7,5 vector), with the group
        /// visible: the first continues, the second hides it.
        /// </summary>
        private void MiAppEvents_LayerSelectionChanged(object sender, LayerSelectionEventArgs e)
        {
            foreach (var item in e.Items)
            {
                int windowId = item.Key;
                int layerId = item.Value;
                if (item.Value == -1)   //If it is an empty (window, layer), skip
                    continue;
                // The host expression result goes through int.Parse, so a non-numeric answer
                // throws here. A non-map window ends the whole scan, not just this item.
                if (int.Parse(MiMapBasicUtility.EvalMapBasicCommand(string.Format("WindowInfo({0}, {1})", windowId, 3))) != 1) //If the window is not a Map window, stop
                    return;
                // Queries the host with attribute 1 of LayerListInfo. A null answer or a value of
                // 1 ends the handler without changing visibility.
                string isVisible = MiMapBasicUtility.EvalMapBasicCommand(string.Format("LayerListInfo({0},{1},{2})", windowId, layerId, 1));
                if (isVisible == null)
                    return;
                if (int.Parse(isVisible) == 1)
                    return;
                int layerType = -1;
                // TryParse means an unreadable layer type simply moves on to the next item. The
                // existing comment names 4 and 2 as raster and grid.
                if (int.TryParse(MiMapBasicUtility.EvalMapBasicCommand(string.Format("LayerInfo({0},{1}, {2})", windowId, layerId, 24)), out layerType))
                {
                    if (layerType == 4 || layerType == 2) //Raster or Grid layer
                    {
                        // Already visible: nothing to change for this layer, so keep scanning the
                        // remaining items.
                        if (_contexualTabGroup.Visible)
                            continue;
                        else
                        {
                            // The first hidden-to-visible switch ends the scan, so items after it
                            // cannot hide the group again in this event.
                            _contexualTabGroup.Visible = true;
                            return;
                        }
                    }
                    else
                    {
                        // Any other recognised layer type hides the group and ends the scan.
                        _contexualTabGroup.Visible = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Called when selecting a new raster layer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Instance_LayerSelectionChangedEvent(object sender, EventArgs e)
        {
            // Delegates to the front window handler with null arguments. That handler ignores them
            // and looks up the active table itself, so a new layer selection reloads render
            // settings the same way a window change does.
            Instance_FrontWindowChangedEvent(null, null);
        }

        /// <summary>
        /// Close all layers event handler
        /// All layers of the current mapper closed
        /// </summary>
        private void Instance_ClosedAllTablesEvent(object sender, EventArgs e)
        {
            // Uses the shared view model directly. It relies on AddRasterTab having created it
            // before this handler was attached.
            _colorMenuViewModel.ResetColourSettings();
        }

        /// <summary>
        /// Creates one ribbon control of the given kind in the group and configures it.
        /// CreateChildControl finds this method by name through reflection with Instance and
        /// NonPublic binding and passes all thirteen arguments positionally. Renaming it,
        /// overloading it, or changing its parameter list compiles fine but breaks that call at run
        /// time. The result is cast with as, so a control that is not a T gets no configuration and
        /// comes back null.
        /// </summary>
        private T AddChildRasterControls<T>(IControlGroup group, XElement element, ControlType controlType, string name,
            string captionId, string tooltipTextId, string tooltipDescriptionId, string largeIcon,
            string smallIcon, HelpTopic topicId, string keyTip = "",
            string tooltipDisabledDescID = "", bool isLargeIconDisplay = true)
            where T : class, IRibbonItem
        {
            // ResourceManager.GetString returns null for a key it does not hold. A null or empty
            // tooltip text suppresses the tooltip below.
            string toolTipText = Strings.ResourceManager.GetString(tooltipTextId);
            string toolTipDescription = Strings.ResourceManager.GetString(tooltipDescriptionId);
            // The disabled description is looked up only when an id is supplied; otherwise it is
            // an empty string.
            string toolDisabledDescription = !string.IsNullOrEmpty(tooltipDisabledDescID) ? Strings.ResourceManager.GetString(tooltipDisabledDescID) : "";

            // A missing resource makes the id itself the caption. Example: the field dropdown
            // passes a field name such as "Band 1" as captionId; there is no resource with that
            // key, so "Band 1" is shown as-is.
            string captionString = Strings.ResourceManager.GetString(captionId);
            if (string.IsNullOrEmpty(captionString))
                captionString = captionId;

            // The host creates the control from its name, caption and ControlType. Casting with as
            // yields null when the created control does not implement T.
            T obj = group.Controls.Add(name, captionString, controlType) as T;
            var control = obj as ITeltaTroControl;
            if (control != null)
            {
                // Context help uses a fixed "RasterHelp" key with the HelpTopic as int. Every
                // control from this helper gets one, even those passed the placeholder topic.
                var id = new Tuple<string, int>("RasterHelp", (int)topicId);
                control.ContextHelpIdentifier = id;
            }
            // if my object, set the command parameter
            var myObj = obj as IRibbonToolButtonControl;

            // Only tool buttons read extra XML attributes. Calls from code pass a null element and
            // skip this block.
            if (myObj != null)
            {
                if (element != null)
                {
                    if (element.Attribute("Cursor") != null)
                        myObj.Cursor = element.Attribute("Cursor").Value;
                    // DrawMode must be an integer string and IsLarge a bool.Parse string such as
                    // "true" or "False"; any other text throws.
                    if (element.Attribute("DrawMode") != null)
                        myObj.DrawMode = int.Parse(element.Attribute("DrawMode").Value);
                    if (element.Attribute("IsLarge") != null)
                        myObj.IsLarge = bool.Parse(element.Attribute("IsLarge").Value);
                }
            }

            if (obj != null)
            {
                // An empty icon name leaves that icon unset rather than resolving an empty path.
                var imageControl = obj as IImageControl;
                if (imageControl != null)
                {
                    if (!string.IsNullOrEmpty(largeIcon))
                        imageControl.LargeIcon = Helper.GetImagePathUri(largeIcon);

                    if (!string.IsNullOrEmpty(smallIcon))
                        imageControl.SmallIcon = Helper.GetImagePathUri(smallIcon);

                    // Gallery items keep their own size, so isLargeIconDisplay applies only to
                    // other image controls.
                    if (!(imageControl is IRibbonGalleryItem))
                    {
                        imageControl.IsLarge = isLargeIconDisplay;
                    }
                }

                // The tooltip exists only when the text resource resolved, and it always opens
                // below the control, offset 10 across and 5 down.
                if (!string.IsNullOrEmpty(toolTipText))
                    (obj as IControl).ToolTip = new TeltaTroRibbonToolTip
                    {
                        ToolTipDescription = toolTipText,
                        ToolTipText = toolTipDescription,
                        ToolTipDisabledText = toolDisabledDescription,
                        Placement = PlacementMode.Bottom,
                        HorizontalOffSet = 10,
                        VerticalOffSet = 5
                    };

                // Gallery items are set to not toggle a check state on click and are excluded from
                // the quick access toolbar.
                if (obj is IRibbonGalleryItem)
                {
                    (obj as IRibbonGalleryItem).CheckOnClick = false;
                    (obj as ITeltaTroControl).IsQatItem = false;
                }

                // Split controls are forced large and remember their last command, whatever the
                // XML says.
                if (obj is IRibbonSplitControl)
                {
                    (obj as IRibbonSplitControl).RememberLastCommand = true;
                    (obj as IRibbonSplitControl).IsLarge = true;
                }

                // A key tip is set only for a non-empty key, and never on stack panels or custom
                // controls. The key is a resource id, not the key tip text.
                if (keyTip != string.Empty && !(obj is IStackPanel) && !(obj is IRibbonCustomControl))
                {
                    obj.KeyTip = Strings.ResourceManager.GetString(keyTip);
                }
            }
            // May be null, either when the host returned nothing or when the control is not a T.
            // Callers in this class use the result without checking.
            return obj;
        }
        
        /// <summary>
        /// Places the raster tab directly after the tab named TabLayout and then builds its
        /// contents from the embedded XML menu. Example: TabLayout at index 3 puts the raster tab
        /// at 4. If TabLayout is missing, or is the very first tab so that index stays 0, the tab
        /// is appended at the end instead.
        /// </summary>
        private void CreateRasterTab()
        {
            var tabCount = MiApplication.MiApp.Ribbon.Tabs.Count;
            int index = 0;
            //find TabLayout position
            for (int i = 0; i < tabCount; i++)
            {
                // Compares the tab Name, not its caption, so the match does not depend on the
                // display language.
                if (MiApplication.MiApp.Ribbon.Tabs[i].Name.Equals("TabLayout"))
                {
                    index = i;
                    break;
                }
            }
            //Raster tab will next to Layout tab
            if (index > 0)
            {
                // Both branches give the same name, caption resource and key tip; only the insert
                // position differs.
                _rasterTab = MiApplication.MiApp.Ribbon.Tabs.Insert(index + 1, "rasterTab",
                    Strings.ResourceManager.GetString("Ribbon_RasterTab"));
                _rasterTab.KeyTip = Strings.ResourceManager.GetString("KeyTip_RasterTab");
            }
            else
            {
                _rasterTab = MiApplication.MiApp.Ribbon.Tabs.Insert(tabCount,
                   "rasterTab", Strings.ResourceManager.GetString("Ribbon_RasterTab"));
                _rasterTab.KeyTip = Strings.ResourceManager.GetString("KeyTip_RasterTab");
            }
            // Grab the XML file from the embedded resources
            XDocument xdoc = null;
            // The resource name must match the embedded file's full manifest name exactly. It is
            // read from the assembly that defines HelpTopicProvider, not necessarily this one.
            using (Stream stream = Assembly.GetAssembly(typeof(HelpTopicProvider)).GetManifestResourceStream("TeltaTro.RasterEngine.UI.Resources.RasterRibbonMenu.xml"))
            {
                // A missing resource gives a null stream and leaves xdoc null, so no XML controls
                // are built. The named lookups in AddRasterTab then find nothing.
                if (stream != null)
                {
                    xdoc = XDocument.Load(stream);
                }
            }
            // Only TabItem children of the root are read; elements with other names are ignored at
            // every level.
            if (xdoc != null && xdoc.Root != null)
            {
                // Recursively iterates through the XML creating the RibbonButtons
                CreateNestedElements(xdoc.Root.Elements("TabItem"));
            }
        }

        /// <summary>
        /// This recursively iterates through the XML document found in the ribbon resources
        /// </summary>
        /// <param name="elementList">An enumerable list of XML elements</param>
        /// <param name="parent">Optional: The Parent to be used for this child control, if a child has children</param>
        private void CreateNestedElements(IEnumerable<XElement> elementList, object parent = null)
        {
            // Iterates through list of Child/Parent nodes
            foreach (XElement el in elementList)
            {
                // Calls a method to instantiate a RibbonButton control from the given XML element
                var child = CreateChildControl(el, parent);
                // If the RibbonControl has sub-controls, it recursively calls this method to instantiate those as well
                if (el.HasElements)
                    CreateNestedElements(el.Elements("TabItem"), child);
            }
        }

        /// <summary>
        /// Turns one TabItem element into a ribbon item and returns it, so CreateNestedElements can
        /// pass it as the parent of the element's children. TabGroup, GalleryControl and
        /// GalleryGroup are built directly. Every other ControlType goes through
        /// AddChildRasterControls, optionally gets a routed button beside it, and then a command
        /// resolved by type name from the Command attribute. Top-level elements are expected to be
        /// TabGroup, since only that branch ignores the parent.
        /// </summary>
        private IRibbonItem CreateChildControl(XElement el, object parent = null)
        {
            // ControlType is required on every element; a missing attribute throws when Value is
            // read.
            string controlTypeStr = el.Attribute("ControlType").Value;
            if (controlTypeStr.Equals("TabGroup"))
            {
                IRibbonControlGroup tabGroup;
                // IsContexualTab="true" (exact lowercase) puts the group on the contextual style
                // tab; anything else puts it on the raster tab. The Caption attribute is a
                // resource key.
                if (el.Attribute("IsContexualTab") != null &&
                    el.Attribute("IsContexualTab").Value.Equals("true"))
                    tabGroup =
                        _contextualStyleTab.Groups.Add(el.Attribute("Name").Value,
                            Strings.ResourceManager.GetString(el.Attribute("Caption").Value));
                else
                    tabGroup = _rasterTab.Groups.Add(el.Attribute("Name").Value,
                        Strings.ResourceManager.GetString(el.Attribute("Caption").Value));

                // Group launchers are always hidden, whatever the XML says.
                tabGroup.IsLauncherVisible = false;
                // The CollapsedImagePath attribute must be present on every TabGroup; an empty
                // value means no collapsed image.
                if (!string.IsNullOrEmpty(el.Attribute("CollapsedImagePath").Value))
                    tabGroup.CollapsedImage = Helper.GetImagePathUri(el.Attribute("CollapsedImagePath").Value);
                return tabGroup;
            }

            if (controlTypeStr.Equals("GalleryControl"))
            {
                // Each numeric attribute holds a resource key whose resource text is parsed as an
                // int, not the number itself. The defaults are width 80, height 70, three items,
                // item width 105, expand height 120, an empty key tip, and the placeholder help
                // topic.
                return AddRasterGalleryControl(parent as IControlGroup,
                    el.Attribute("Name").Value,
                    Strings.ResourceManager.GetString(el.Attribute("Caption").Value), el.Attribute("Width") != null ? int.Parse(Strings.ResourceManager.GetString(el.Attribute("Width").Value)) : 80,
                    el.Attribute("Height") != null ? int.Parse(Strings.ResourceManager.GetString(el.Attribute("Height").Value)) : 70,
                    el.Attribute("ItemCount") != null ? int.Parse(Strings.ResourceManager.GetString(el.Attribute("ItemCount").Value)) : 3,
                    el.Attribute("ItemWidth") != null ? int.Parse(Strings.ResourceManager.GetString(el.Attribute("ItemWidth").Value)) : 105,
                    el.Attribute("ExpandHeight") != null ? int.Parse(Strings.ResourceManager.GetString(el.Attribute("ExpandHeight").Value)) : 120,
                    el.Attribute("KeyTip") != null ? el.Attribute("KeyTip").Value : string.Empty,
                    el.Attribute("HelpTopicID") != null ? (HelpTopic)Enum.Parse(typeof(HelpTopic), el.Attribute("HelpTopicID").Value) : HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc);
            }
            // A gallery group must be nested directly under a gallery control. Its caption is
            // added both as the group caption and as a new filter of the parent gallery.
            if (controlTypeStr.Equals("GalleryGroup"))
            {
                var galleryGroup = (parent as IRibbonGalleryControl).Groups.Add(el.Attribute("Name").Value,
                            Strings.ResourceManager.GetString(el.Attribute("Caption").Value)) as IRibbonGalleryGroup;
                (parent as IRibbonGalleryControl).AddFilter(Strings.ResourceManager.GetString(el.Attribute("Caption").Value));
                // Count is read after the Add, so it includes the new group. The first group gets
                // {0, 1}, the second {0, 2}, and so on, matching the order of the GalleryGroup
                // elements.
                galleryGroup.FilterIndex = new int[] { 0, (parent as IRibbonGalleryControl).Groups.Count };
                return galleryGroup;
            }
            // Enum.Parse throws for text that is not a ControlType name. The Name attribute is
            // then read unconditionally, so every element reaching this point needs one. An
            // element named UnderviewInterpolationMethods returns null, and creates nothing, when
            // the user preference's Handler.BlockAccess is false; CreateUnderviewSection checks
            // for that case.
            ControlType type = (ControlType)Enum.Parse(typeof(ControlType), controlTypeStr);
            Type controlType = null;
            //Raster Ribbon xml file contains only the below type control
            switch (type)
            {
                // The chosen interface becomes the T of AddChildRasterControls and, for generic
                // commands, the command's type argument.
                case ControlType.Button:
                    controlType = typeof(IRibbonButtonControl);
                    break;
                case ControlType.GalleryItem:
                    controlType = typeof(IRibbonGalleryItem);
                    break;
                case ControlType.ToolButton:
                    controlType = typeof(IRibbonToolButtonControl);
                    break;
                case ControlType.StackPanel:
                    controlType = typeof(IStackPanel);
                    break;
                case ControlType.Custom:
                    controlType = typeof(IRibbonCustomControl);
                    break;
                case ControlType.Split:
                    controlType = typeof(IRibbonSplitControl);
                    break;
                case ControlType.DropDown:
                    controlType = typeof(IRibbonDropDownControl);
                    break;
                // Any other ControlType is created through the button interface.
                default:
                    controlType = typeof(IRibbonButtonControl);
                    break;
            }

            //Skip the underview interpolation controls depending on the configured access
            // to underview functionalities
            if (el.Attribute("Name").Value == "UnderviewInterpolationMethods" &&
                !RasterConfig.GetUserPreferences().Handler.BlockAccess)
                return null;

            // GetMethod by name alone requires exactly one method with this name.
            // MakeGenericMethod closes it over the interface picked above.
            MethodInfo method = typeof(AddInRibbon).GetMethod("AddChildRasterControls",
                BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo generic = method.MakeGenericMethod(controlType);
            // Reflection does not fill optional parameters, so all thirteen arguments are given in
            // declaration order. Missing attributes become empty strings and the placeholder help
            // topic. IsLargeIcon counts as true when absent or exactly "true". The parent must be
            // an IControlGroup.
            var obj = generic.Invoke(this, new object[]
            {
                parent,
                el,
                (ControlType)Enum.Parse(typeof(ControlType), el.Attribute("ControlType").Value),
                el.Attribute("Name") != null ? el.Attribute("Name").Value : string.Empty,
                el.Attribute("Caption") != null ? el.Attribute("Caption").Value : string.Empty,
                el.Attribute("ToolTipText") != null ? el.Attribute("ToolTipText").Value : string.Empty,
                el.Attribute("ToolTipDesc") != null ? el.Attribute("ToolTipDesc").Value : string.Empty,
                el.Attribute("LargeIcon") != null ? el.Attribute("LargeIcon").Value : string.Empty,
                el.Attribute("SmallIcon") != null ? el.Attribute("SmallIcon").Value : string.Empty,
                el.Attribute("HelpTopicID") != null ? (HelpTopic)Enum.Parse(typeof(HelpTopic), el.Attribute("HelpTopicID").Value) : HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc,
                el.Attribute("KeyTip") != null ? el.Attribute("KeyTip").Value : string.Empty,
                el.Attribute("ToolTipDisabledDesc") != null ? el.Attribute("ToolTipDisabledDesc").Value : string.Empty,
                el.Attribute("IsLargeIcon") == null || el.Attribute("IsLargeIcon").Value == "true" ? true : false
            });

            //to create routed button control inside rgb band mapping panel
            if (el.Attribute("IsRoutedButtonControl") != null && el.Attribute("IsRoutedButtonControl").Value.Equals("true"))
            {
                // Adds a second, plain button to the same parent, named by ButtonControlName and
                // reusing the element's other attributes. Its result is discarded, so the Command
                // wiring below applies only to obj.
                this.AddChildRasterControls<IRibbonButtonControl>(parent as IControlGroup, el,
                    ControlType.Button,
                    el.Attribute("ButtonControlName") != null ? el.Attribute("ButtonControlName").Value : string.Empty,
                    el.Attribute("Caption") != null ? el.Attribute("Caption").Value : string.Empty,
                    el.Attribute("ToolTipText") != null ? el.Attribute("ToolTipText").Value : string.Empty,
                    el.Attribute("ToolTipDesc") != null ? el.Attribute("ToolTipDesc").Value : string.Empty,
                    el.Attribute("LargeIcon") != null ? el.Attribute("LargeIcon").Value : string.Empty,
                    el.Attribute("SmallIcon") != null ? el.Attribute("SmallIcon").Value : string.Empty,
                    el.Attribute("HelpTopicID") != null ? (HelpTopic)Enum.Parse(typeof(HelpTopic), el.Attribute("HelpTopicID").Value) : HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc,
                    el.Attribute("KeyTip") != null ? el.Attribute("KeyTip").Value : string.Empty,
                    el.Attribute("ToolTipDisabledDesc") != null ? el.Attribute("ToolTipDisabledDesc").Value : string.Empty,
                    el.Attribute("IsLargeIcon") == null || el.Attribute("IsLargeIcon").Value == "true" ? true : false
                    );
            }

            // Commands are wired only for command-capable controls that name a Command. Custom
            // controls are excluded even when they name one.
            if (obj is ICommandControl && el.Attribute("Command") != null &&
                controlType != typeof(IRibbonCustomControl))
            {
                // Type.GetType with a namespace-qualified name searches this assembly and the core
                // library, so command classes must live there. The "`1" suffix asks for the
                // generic version first. Example: Command="ZoomTool" looks up ZoomTool`1, closes
                // it over the control's interface and constructs it with the add-in, the host
                // application and the control. The new instance is not stored or assigned here.
                Type mType = Type.GetType("TeltaTro.RasterEngine.UI.Addin.Commands." + el.Attribute("Command").Value + "`1");
                if (mType != null)
                {
                    //Constructor has three parameters
                    Activator.CreateInstance(mType.MakeGenericType(controlType), _thisAddIn,
                        MiApplication.MiApp, obj);
                }
                else
                {
                    // Fallback: a non-generic command with a parameterless constructor, cast to
                    // ICommand and assigned through the contract adapter. If neither type exists,
                    // the control gets no command.
                    mType = Type.GetType("TeltaTro.RasterEngine.UI.Addin.Commands." + el.Attribute("Command").Value);

                    if (mType != null)
                    {
                        //Constructor has no parameters
                        (obj as ICommandControl).Command = CommandAdapters.ViewToContractAdapter(
                            Activator.CreateInstance(mType) as ICommand);

                    }
                }
            }
            // Null when the underview dropdown was skipped above.
            return obj as IRibbonItem;
        }

        /// <summary>
        /// Creates the operations gallery with fixed styling and the sizes passed in. The popup
        /// width is derived as itemCount × itemWidth + 40; with the defaults from
        /// CreateChildControl that is 3 × 105 + 40 = 355. CreateChildControl passes no itemHeight,
        /// so items built from the XML are 40 high.
        /// </summary>
        private IRibbonGalleryControl AddRasterGalleryControl(IControlGroup parentControl, string name,
            string caption, int width, int height, int itemCount, int itemWidth, int expandHeight,
            string keyTip, HelpTopic helpTopic, int itemHeight = 40)
        {
            // If the host does not return a gallery control, no styling is applied and null is
            // returned, so GalleryGroup children would then fail on their parent cast.
            var rasterOpsControl = parentControl.Controls.Add(name, caption, ControlType.GalleryControl) as IRibbonGalleryControl;
            if (rasterOpsControl != null)
            {
                rasterOpsControl.Inline = false;
                rasterOpsControl.IsLarge = true;
                rasterOpsControl.IsMenuIconBarEnabled = true;
                rasterOpsControl.IsManipulationEnabled = true;
                // The large icon is fixed, whatever icon attributes the XML element carries.
                rasterOpsControl.LargeIcon = Helper.GetImagePathUri("operations_32x32.png");
                rasterOpsControl.BorderBrush = "White";
                rasterOpsControl.Width = width;
                rasterOpsControl.Height = height;
                rasterOpsControl.ItemWidth = itemWidth;
                rasterOpsControl.ItemHeight = itemHeight;
                rasterOpsControl.ExpandHeight = expandHeight;
                rasterOpsControl.ExpandWidth = itemCount * itemWidth + 40;

                rasterOpsControl.ToolTip = new TeltaTroRibbonToolTip
                {
                    ToolTipDescription = Strings.ResourceManager.GetString("Ribbon_GalleryGroup_Operations_TooltipText"),
                    ToolTipText = Strings.ResourceManager.GetString("Ribbon_GalleryGroup_Operations_TooltipDescription"),
                    ToolTipDisabledText = "",
                    Placement = PlacementMode.Bottom,
                    HorizontalOffSet = 10,
                    VerticalOffSet = 5
                };
                // The "All" filter is added here, before any GalleryGroup child adds its own, so
                // it always comes first.
                rasterOpsControl.AddFilter(Strings.ResourceManager.GetString("Ribbon_Group_All"));
                // keyTip is a resource key. CreateChildControl passes an empty string when the
                // attribute is missing.
                rasterOpsControl.KeyTip = Strings.ResourceManager.GetString(keyTip);
                // Context help uses the same "RasterHelp" key format as AddChildRasterControls.
                var id = new Tuple<string, int>("RasterHelp", (int)helpTopic);
                rasterOpsControl.ContextHelpIdentifier = id;
            }
            return rasterOpsControl;
        }
        
        /// <summary>
        /// Create the controls to be host in the color menu
        /// Color table, color stretch menu (adv. stretch, hillshade), display mode, field mapping, band mapping
        /// </summary>
        /// <param name="tabGroup"></param>
        private void CreateColorSection(IRibbonControlGroup tabGroup)
        {
            // Must run first: it creates _colorMenuViewModel, and the later calls receive the
            // field's value only after this returns. Every step looks up fixed control names from
            // the XML in the given group, so both groups must define them. Only the underview and
            // smoothness steps tolerate a missing control.
            CreateColorTable(tabGroup);
            CreateColorStrech(tabGroup, _colorMenuViewModel);
            CreateHillShading(tabGroup);
            CreateFieldMapping(tabGroup, _colorMenuViewModel);
            CreateDisplayMode(tabGroup, _colorMenuViewModel);
            CreateBandMapping(tabGroup, _colorMenuViewModel);
            CreateUnderviewSection(tabGroup, _colorMenuViewModel);
            CreateSmoothnessSection(tabGroup, _colorMenuViewModel);
            CreateManageRenderingTemplateRibbon(tabGroup);
        }

        /// <summary>
        /// Pairs a visible ribbon button with a hidden custom control that hosts the WPF display
        /// settings menu. Pressing the button runs a proxy command whose handler focuses the menu
        /// and toggles its popup, if CanCustomizeTemplate allows. The same stack panel pattern is
        /// used for color table, color stretch, hillshade, RGB band mapping and grid creation.
        /// </summary>
        private void CreateManageRenderingTemplateRibbon(IRibbonControlGroup tabGroup)
        {
            ITeltaTroControl renderingTempContainer = tabGroup.Controls["RenderingTemplate"];
            // "LoadTemplate" and "ButtonRenderingTemplate" must be children of the
            // "RenderingTemplate" stack panel in the XML; otherwise these casts yield null and the
            // settings below fail.
            var customRenderingTempContainer = (renderingTempContainer as IControlGroup).Controls["LoadTemplate"] as IRibbonCustomControl;
            var ribbonButtonRenderingTemp = (renderingTempContainer as IControlGroup).Controls["ButtonRenderingTemplate"] as IRibbonButtonControl;

            (renderingTempContainer as IStackPanel).Orientation = Orientation.Horizontal;
            renderingTempContainer.HorizontalAlignment = HorizontalAlignment.Left;
            // One pixel wide here and one pixel high below, so the ribbon effectively shows only
            // the button while the hosted menu stays live to open its popup.
            customRenderingTempContainer.Width = 1;

            var displaySettingsMenu = new DisplaySettingsMenuControl();
            displaySettingsMenu.Height = 1;

            // The proxy wraps the real ribbon button so its press can be routed to the hosted WPF
            // control.
            var commandRenderingTempProxy = new ProxyCommandForCustomControl<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, ribbonButtonRenderingTemp);
            // fire off popup when either ribbon button is pressed
            commandRenderingTempProxy.ProxyToCustomControl += (o, e) =>
            {
                displaySettingsMenu.Focus();
                displaySettingsMenu.ToggleColorPopup(false);
            };
            // The enabled state follows ColorViewModel.CanApplyColorSetting for the active raster
            // table and the customize template option.
            commandRenderingTempProxy.CanExecuteValidator = CanCustomizeTemplate;
            ribbonButtonRenderingTemp.Command = CommandAdapters.ViewToContractAdapter(commandRenderingTempProxy);

            // Built with a null control because it is only handed to the view model, not attached
            // to a ribbon item.
            var commandLoadDisplaySetting = new LoadDisplayTemplateCommand<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, null);
            if (_displaySettingsViewModel == null)
            {
                // The view model gets delegates for the active file name and for running host
                // commands, rather than calling the host itself.
                _displaySettingsViewModel = new DisplaySettingsViewModel(commandLoadDisplaySetting)
                {
                    ActiveFileNameExtractor = _activefileNameExtractor,
                    ExecuteMapBasicCommand = MiMapBasicUtility.ExecuteMapBasicCommand
                }
                ;
             }

            displaySettingsMenu.DataContext = _displaySettingsViewModel;

            // The WPF menu is turned into an add-in pipeline contract so the host's custom control
            // can display it across the add-in boundary.
            var hostedcontentRenderingTemp = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(displaySettingsMenu));
            customRenderingTempContainer.SetContent(hostedcontentRenderingTemp);
        }

        /// <summary>
        /// Create the color band dropdown
        /// </summary>
        /// <param name="tabGroup"></param>
        private void CreateFieldMapping(IRibbonControlGroup tabGroup, ColorViewModel viewModel)
        {
            // The dropdown starts disabled and is enabled only once fields are listed. The handler
            // below is attached once per Rendering group, so each group rebuilds its own copy of
            // the buttons.
            var spbtnfield = tabGroup.Controls["FieldMapping"] as IRibbonDropDownControl;
            spbtnfield.Enabled = false;
            spbtnfield.IsLarge = true;
            spbtnfield.HorizontalAlignment = HorizontalAlignment.Left;
            spbtnfield.VerticalAlignment = VerticalAlignment.Top;

            // Reacts to two properties. FieldItemSource rebuilds the field buttons and updates the
            // neighbouring display mode and band dropdowns. SelectedFieldInfo updates the
            // dropdown's icon and caption and marks the matching button. Both groups' handlers run
            // for each change, because the view model is shared.
            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName.Equals("FieldItemSource"))
                {
                    // Looked up on each change, so "DisplayMode" and "PseudoBandMapping" must
                    // exist in the same group.
                    var displayMode = tabGroup.Controls["DisplayMode"] as IRibbonDropDownControl;
                    var spbtnPseudoBand = tabGroup.Controls["PseudoBandMapping"] as IRibbonDropDownControl;
                    //iterate only bands that can be used to render
                    spbtnfield.Controls.Clear();
                    // Counts the buttons added; it stays 0 when the source is null, which rules
                    // out the auto-selection below.
                    int i = 0;
                    if (viewModel.FieldItemSource != null)
                    {
                        spbtnfield.Enabled = viewModel.IsRasterHandlerUsed;
                        foreach (var fieldInfo in viewModel.FieldItemSource)
                        {
                            // GetRasterFieldIcon returns the small icon first and the large one
                            // second, the reverse of the other icon helpers, which is why icons[1]
                            // is passed as the large icon. An unlisted field type gives empty
                            // names, and the helper then leaves the icons unset.
                            string[] icons = GetRasterFieldIcon(fieldInfo.Type);
                            
                            // Done inside the loop, so an empty but non-null list enables the
                            // field dropdown yet leaves display mode and band mapping as they
                            // were.
                            if (viewModel.IsRasterHandlerUsed != displayMode.Enabled)
                            {
                                displayMode.Enabled = viewModel.IsRasterHandlerUsed;
                            }
                            if (!spbtnPseudoBand.Enabled)
                            {
                                spbtnPseudoBand.Enabled = viewModel.IsRasterHandlerUsed;
                            }
                            // Buttons are named btnField0, btnField1 and so on in list order. The
                            // caption is the raw field name, which AddChildRasterControls shows
                            // directly because no resource has that key.
                            var ribbonButton = AddChildRasterControls<IRibbonButtonControl>(spbtnfield, null,
                                ControlType.Button,
                                "btnField" + i,
                                fieldInfo.Name,
                                string.Empty,
                                string.Empty,
                                icons[1],
                                icons[0],
                                HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc,
                                string.Empty,
                                "",
                                false);
                            ribbonButton.Width = 150;
                            // Tag and CommandParameter hold the field's index in FieldItemSource.
                            // IndexOf returns the first equal entry, so duplicate fields would
                            // share an index.
                            ribbonButton.Tag = viewModel.FieldItemSource.IndexOf(fieldInfo);
                            ribbonButton.CommandParameter = viewModel.FieldItemSource.IndexOf(fieldInfo);
                            ribbonButton.Command = CommandAdapters.ViewToContractAdapter(viewModel.FieldMappingCommand);
                            i++;
                        }
                    }
                    else
                    {
                        // With no fields, the dropdowns go back to their default icons and
                        // captions and are disabled, so nothing from the previous layer stays
                        // visible.
                        spbtnfield.Enabled = false;
                        spbtnfield.SmallIcon = Helper.GetImagePathUri("fieldMapping_16x16.png");
                        spbtnfield.LargeIcon = Helper.GetImagePathUri("fieldMapping_32x32.png");
                        spbtnfield.Caption = Strings.ResourceManager.GetString("Ribbon_ColorMenu_FieldMapping");

                        displayMode.Enabled = false;                        
                        displayMode.LargeIcon = Helper.GetImagePathUri("displayMode_32x32.png");
                        displayMode.SmallIcon = Helper.GetImagePathUri("displayMode_16x16.png");
                        displayMode.Caption = Strings.ResourceManager.GetString("Ribbon_ColorMenu_DisplayMode");                     
                        
                        spbtnPseudoBand.Enabled = false;                      
                        spbtnPseudoBand.Caption = Strings.ResourceManager.GetString("Ribbon_ColorMenu_BandMapping");
                    }
                    // A source with exactly one field selects it immediately by running its
                    // button's command. With two or more fields the user must pick.
                    if (i == 1)
                    {
                        ((ICommand)(spbtnfield.Controls[0] as IRibbonButtonControl).Command).Execute((spbtnfield.Controls[0] as IRibbonButtonControl).CommandParameter);
                    }
                }
                else if (e.PropertyName.Equals("SelectedFieldInfo"))
                {
                    // A cleared selection leaves the caption and button states untouched.
                    if (viewModel.SelectedFieldInfo == null)
                        return;
                    string[] icons = GetRasterFieldIcon(viewModel.SelectedFieldInfo.Type);
                    spbtnfield.SmallIcon = Helper.GetImagePathUri(icons[0]);
                    spbtnfield.LargeIcon = Helper.GetImagePathUri(icons[1]);
                    // Captions are cut to six characters plus "...", e.g. "Elevation" becomes
                    // "Elevat...".
                    spbtnfield.Caption = GetDisplaySplitCaption(viewModel.SelectedFieldInfo.Name);

                    // Clears every selection, then Single marks the one button whose Tag equals
                    // the selected field's index. It expects exactly one match among the current
                    // buttons.
                    foreach (ITeltaTroControl item in spbtnfield.Controls)
                    {
                        (item as IRibbonButtonControl).IsSelected = false;
                    }
                    (spbtnfield.Controls.Cast<IRibbonButtonControl>().Single(x =>
                        ((int)x.Tag).Equals(viewModel.FieldItemSource.IndexOf(viewModel.SelectedFieldInfo)))).IsSelected = true;                    
                }
            };
        }

        /// <summary>
        /// Create the band drop down
        /// </summary>
        /// <param name="tabGroup"></param>
        private void CreateBandMapping(IRibbonControlGroup tabGroup, ColorViewModel viewModel)
        {
            //drop down for psuedo color
            var spbtnPseudoBand = tabGroup.Controls["PseudoBandMapping"] as IRibbonDropDownControl;
            // Fills the pseudocolor band dropdown whenever BandItemSource changes, marks the
            // selected band, and builds the hidden RGB band mapping panel next to it. The pseudo
            // dropdown and the RGB panel are alternatives: CreateDisplayMode shows one and
            // collapses the other.
            spbtnPseudoBand.Enabled = false;
            spbtnPseudoBand.HorizontalAlignment = HorizontalAlignment.Left;
            spbtnPseudoBand.VerticalAlignment = VerticalAlignment.Top;

            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName.Equals("BandItemSource"))
                {
                    // Old band buttons are always cleared, even when the new source is null.
                    spbtnPseudoBand.Controls.Clear();
                    //iterate only bands that can be used to render
                    int i = 0;
                    if (viewModel.BandItemSource != null)
                    {
                        // A multiband field lists only continuous bands, or its single band when
                        // it has exactly one. Continuous, thematic and classified fields list
                        // continuous and ordered bands. SelectedFieldInfo must already be set.
                        // Example: a multiband field with bands [Continuous, Thematic, Continuous]
                        // lists buttons btnBand0 and btnBand1, tagged 0 and 2, because names count
                        // the listed buttons while tags keep source indexes.
                        foreach (var bandInfo in viewModel.BandItemSource)
                        {
                            //If bands types are continuous or ordered or thematic band types are used for grayscale or 
                            // Pseudo color rendering. Prohibited band types will hide in case of single band and also 
                            // where there is only one band in the image
                            if ((viewModel.SelectedFieldInfo.Type.Equals(RasterFieldType.Multiband) &&
                                (bandInfo.BandType.Equals(RasterBandType.Continuous) || viewModel.BandItemSource.Count == 1)) ||
                                 ((viewModel.SelectedFieldInfo.Type.Equals(RasterFieldType.Continuous) ||
                                 viewModel.SelectedFieldInfo.Type.Equals(RasterFieldType.Thematic) ||
                                 viewModel.SelectedFieldInfo.Type.Equals(RasterFieldType.Classified)) &&
                                 (bandInfo.BandType.Equals(RasterBandType.Continuous) || bandInfo.BandType.Equals(RasterBandType.Ordered))))
                            {
                                // The dropdown is enabled only when at least one band passes the
                                // filter and the raster handler is in use.
                                if (spbtnPseudoBand.Enabled != viewModel.IsRasterHandlerUsed)
                                {
                                    spbtnPseudoBand.Enabled = viewModel.IsRasterHandlerUsed;
                                }
                                // Band buttons use the 16-pixel image for both sizes and take
                                // their caption directly from the band name.
                                var ribbonButton = AddChildRasterControls<IRibbonButtonControl>(spbtnPseudoBand, null,
                                    ControlType.Button,
                                    "btnBand" + i,
                                    bandInfo.Name,
                                    string.Empty,
                                    string.Empty,
                                    "bandMapping_16x16.png",
                                    "bandMapping_16x16.png",
                                    HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc,
                                    string.Empty,
                                    "",
                                    false);
                                ribbonButton.Width = 150;
                                ribbonButton.Tag = viewModel.BandItemSource.IndexOf(bandInfo);
                                ribbonButton.CommandParameter = viewModel.BandItemSource.IndexOf(bandInfo);
                                ribbonButton.Command = CommandAdapters.ViewToContractAdapter(viewModel.PseudoBandMappingCommand);
                                i++;
                            }
                        }
                        // The first listed band is applied automatically whenever any band is
                        // listed, unlike fields, which auto-apply only when there is exactly one.
                        if (i > 0)
                        {
                            ((ICommand)(spbtnPseudoBand.Controls[0] as IRibbonButtonControl).Command).Execute((spbtnPseudoBand.Controls[0] as IRibbonButtonControl).CommandParameter);
                        }
                    }
                    else
                    {
                        // A null source disables the dropdown and restores its default caption.
                        spbtnPseudoBand.Enabled = false;
                        spbtnPseudoBand.Caption = Strings.ResourceManager.GetString("Ribbon_ColorMenu_BandMapping");
                    }
                }
                else if (e.PropertyName.Equals("SelectedPseudoBandInfo"))
                {
                    // SelectedPseudoBandInfo must be non-null here. Its name is cut to six
                    // characters, as with fields.
                    spbtnPseudoBand.Caption = GetDisplaySplitCaption(
                        viewModel.SelectedPseudoBandInfo.Name);
                    foreach (ITeltaTroControl item in spbtnPseudoBand.Controls)
                    {
                        (item as IRibbonButtonControl).IsSelected = false;
                    }
                    // FirstOrDefault accepts a selected band that has no button, for example one
                    // the filter above excluded; then no button is marked.
                    var res = spbtnPseudoBand.Controls.Cast<IRibbonButtonControl>().FirstOrDefault(x =>
                        ((int)x.Tag).Equals(viewModel.BandItemSource.IndexOf(viewModel.SelectedPseudoBandInfo)));
                    if (res != null)
                    {
                        res.IsSelected = true;
                    }
                }
            };
            
            // The RGB mapping stack panel holds a hidden custom control hosting ColorBandMapping
            // and the visible button that opens it.
            ITeltaTroControl bandMappingContainer = tabGroup.Controls["RgbBandMapping"];
            var customControlBandMapping = (bandMappingContainer as IControlGroup).Controls["CustomBandMapping"] as IRibbonCustomControl;
            var ribbonButtonBandMapping = (bandMappingContainer as IControlGroup).Controls["ButtonBandMapping"] as IRibbonButtonControl;

            // The container is fixed at 50 wide, while the custom control inside is one pixel
            // wide.
            bandMappingContainer.Width = 50;
            (bandMappingContainer as IStackPanel).Orientation = Orientation.Horizontal;
            bandMappingContainer.HorizontalAlignment = HorizontalAlignment.Left;
            customControlBandMapping.Width = 1;

            var controlBandMapping = new ColorBandMapping();
            // Binds to the RGB sub view model of the shared color view model, so its band changes
            // reach PropertyChangeHandler through the RgbBandMappingVm subscription.
            controlBandMapping.DataContext = viewModel.RgbBandMappingVm;

            // The hosted control is 16 high, unlike the one-pixel menus of other sections.
            controlBandMapping.Height = 16;

            var commandRBandMappingProxy = new ProxyCommandForCustomControl<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, ribbonButtonBandMapping);
            // fire off popup when either ribbon button is pressed
            commandRBandMappingProxy.ProxyToCustomControl += (o, e) =>
            {
                controlBandMapping.Focus();
                controlBandMapping.ToggleColorPopup(false);
            };
            // The button is enabled only for image rasters using the handler that have a
            // continuous, multiband or thematic field.
            commandRBandMappingProxy.CanExecuteValidator = CanExecuteRgbSplitMenuCommand;
            ribbonButtonBandMapping.Command = CommandAdapters.ViewToContractAdapter(commandRBandMappingProxy);

            var hostedcontentrgbSplit = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(controlBandMapping));
            customControlBandMapping.SetContent(hostedcontentrgbSplit);
            // Starts collapsed; only a Multiband render style makes it visible.
            bandMappingContainer.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Create the display mode for active raster layer
        /// MiAPP > Window.Active > Layers.selected > Raster Layer > Render Settings
        /// </summary>
        /// <param name="tabGroup"></param>
        /// <param name="viewModel"></param>
        private void CreateDisplayMode(IRibbonControlGroup tabGroup, ColorViewModel viewModel)
        {
            // The three display mode buttons come from the XML inside the "DisplayMode" dropdown.
            // All share DisplayModeCommand and differ only by parameter, the RenderStyleType as
            // int.
            var displaySplit = tabGroup.Controls["DisplayMode"] as IRibbonDropDownControl;
            var pseudoDSplit = displaySplit.Controls["PseudoDisplayMode"] as IRibbonButtonControl;
            var rgbSplit = displaySplit.Controls["RgbDisplayMode"] as IRibbonButtonControl;
            var unclassSplit = displaySplit.Controls["ClassifiedDisplayMode"] as IRibbonButtonControl;

            displaySplit.Enabled = false;
            displaySplit.HorizontalAlignment = HorizontalAlignment.Left;
            displaySplit.VerticalAlignment = VerticalAlignment.Top;

            pseudoDSplit.CommandParameter = (int)RenderStyleType.Pseudocolor;
            // Tag is stored as a boxed int. The Single below unboxes it straight to
            // RenderStyleType, which works only while that enum's underlying type is int.
            pseudoDSplit.Tag = (int)RenderStyleType.Pseudocolor;
            pseudoDSplit.Command = CommandAdapters.ViewToContractAdapter(viewModel.DisplayModeCommand);

            rgbSplit.CommandParameter = (int)RenderStyleType.Multiband;
            rgbSplit.Tag = (int)RenderStyleType.Multiband;
            rgbSplit.Command = CommandAdapters.ViewToContractAdapter(viewModel.DisplayModeCommand);

            unclassSplit.CommandParameter = (int)RenderStyleType.Classified;
            unclassSplit.Tag = (int)RenderStyleType.Classified;
            unclassSplit.Command = CommandAdapters.ViewToContractAdapter(viewModel.DisplayModeCommand);

            //to show commands disabled, pseudocolor case
            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName.Equals("SelectedRenderStyleType"))
                {
                    // Enabled follows the handler flag on every style change, regardless of which
                    // style was chosen.
                    displaySplit.Enabled = viewModel.IsRasterHandlerUsed;
                        // Looked up inside the handler, so "PseudoBandMapping" and
                        // "RgbBandMapping" must exist in the same group.
                        var spbtnPseudoBand = tabGroup.Controls["PseudoBandMapping"] as IRibbonDropDownControl;
                        var bandMapping = tabGroup.Controls["RgbBandMapping"];

                    switch (viewModel.SelectedRenderStyleType)
                    {
                        case RenderStyleType.Pseudocolor:
                            displaySplit.LargeIcon = Helper.GetImagePathUri("pseudoDisplay_32x32.png");
                            displaySplit.SmallIcon = Helper.GetImagePathUri("pseudoDisplay_16x16.png");

                            displaySplit.Caption = GetDisplaySplitCaption(Strings.ResourceManager.GetString("Ribbon_Button_PseudoDisplayMode"));

                            spbtnPseudoBand.Visibility = Visibility.Visible;
                            bandMapping.Visibility = Visibility.Collapsed;
                            break;
                        case RenderStyleType.Multiband:
                            displaySplit.LargeIcon = Helper.GetImagePathUri("rgbDisplay_32x32.png");
                            displaySplit.SmallIcon = Helper.GetImagePathUri("rgbDisplay_16x16.png");

                            displaySplit.Caption = GetDisplaySplitCaption(Strings.ResourceManager.GetString("Ribbon_Button_RgbDisplayMode"));
                            
                            spbtnPseudoBand.Visibility = Visibility.Collapsed;
                            bandMapping.Visibility = Visibility.Visible;
                            break;
                        case RenderStyleType.Classified:
                            displaySplit.LargeIcon = Helper.GetImagePathUri("classifiedDisplay_32x32.png");
                            displaySplit.SmallIcon = Helper.GetImagePathUri("classifiedDisplay_16x16.png");

                            displaySplit.Caption = GetDisplaySplitCaption(Strings.ResourceManager.GetString("Ribbon_Button_ClassifiedDisplayMode"));
                            
                            spbtnPseudoBand.Visibility = Visibility.Visible;
                            bandMapping.Visibility = Visibility.Collapsed;
                            break;
                    }

                    // Clears every selection before marking one. Single expects exactly one of the
                    // three buttons to carry the selected style.
                    foreach (ITeltaTroControl item in displaySplit.Controls)
                    {
                        (item as IRibbonButtonControl).IsSelected = false;
                    }
                        (displaySplit.Controls.Cast<IRibbonButtonControl>().Single(x =>
                            ((RenderStyleType)x.Tag).Equals(viewModel.SelectedRenderStyleType))).IsSelected = true;
                }
            };
        }

        #region ColorTable
        /// <summary>
        /// Builds the color table button and its hidden popup control, and creates the shared color
        /// view model on the first call. It also attaches a caption updater that can show the
        /// active color table's name on the button.
        /// </summary>
        private void CreateColorTable(IRibbonControlGroup tabGroup)
        {
            ITeltaTroControl colorTableContainer = tabGroup.Controls["ColorTableContainer"];
            var customControlColorTable = (colorTableContainer as IControlGroup).Controls["CustomColorTable"] as IRibbonCustomControl;
            var advColorButton = (colorTableContainer as IControlGroup).Controls["ButtonColorTable"] as IRibbonButtonControl;

            (colorTableContainer as IStackPanel).Orientation = Orientation.Horizontal;
            colorTableContainer.HorizontalAlignment = HorizontalAlignment.Left;
            // Only this container gets an explicit width of 120, wide enough for the caption that
            // may show a color table name.
            colorTableContainer.Width = 120;
            customControlColorTable.Width = 1;

            var colordropdown = new ColorMenuControl();

            // Sixteen high, like the RGB mapping control, unlike the one-pixel menus elsewhere.
            colordropdown.Height = 16;

            var commandProxy = new ProxyCommandForCustomControl<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, advColorButton);
            // fire off popup when either ribbon button is pressed
            commandProxy.ProxyToCustomControl += (o, e) => { colordropdown.Focus(); colordropdown.ToggleColorPopup(false); };
            // The check also reloads the view model when the active file changed since the last
            // load; see CanExecuteColorTable.
            commandProxy.CanExecuteValidator = CanExecuteColorTable;
            advColorButton.Command = CommandAdapters.ViewToContractAdapter(commandProxy);

            // Handed only to the view model, so it is built without a ribbon control.
            var commandAdvnResetColor = new AdvColorOptionsCommand<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, null);

            // Runs only on the raster tab's pass; the contextual pass reuses the instance, so both
            // color menus share its state.
            if (_colorMenuViewModel == null)
            {
                _colorMenuViewModel = new ColorViewModel(commandAdvnResetColor)
                {
                    HelpInvoker = _helpInvoker
                };
            }

            // Added once per pass, so each group's button gets its own caption updater. The
            // preference is checked on every property change, so toggling ShowColorNameEnabled
            // takes effect at the next change.
            _colorMenuViewModel.PropertyChanged += (sender, e) =>
            {
                if (PreferenceProvider.ShowColorNameEnabled)
                {
                    if (e.PropertyName.Equals("ActiveColorTable") && (sender as ColorViewModel).ActiveColorTable != null)
                    {
                        string colorTableName = (sender as ColorViewModel).ActiveColorTable.DisplayName;
                        // Names are cut to 15 characters plus "...". Example: "Rainbow Extended
                        // Blue" becomes "Rainbow Extende...", and a name of 15 characters or fewer
                        // is shown whole.
                        string displayName = colorTableName.Substring(0, colorTableName.Length < 15 ? colorTableName.Length : 15);
                        if (colorTableName != displayName)
                            displayName += "...";
                        advColorButton.Caption = displayName;
                    }
                }
                else
                {
                    // With the preference off, any property change resets the caption to the fixed
                    // resource text.
                    advColorButton.Caption = Strings.ResourceManager.GetString("Ribbon_Color");
                }
            };

            colordropdown.DataContext = _colorMenuViewModel;

            // Same contract wrapping as the other hosted menus.
            var hostedcontentadvColor = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(colordropdown));
            customControlColorTable.SetContent(hostedcontentadvColor);
        }
        #endregion

        #region ColorStretch
        /// <summary>
        /// Same button and hidden menu pattern, using the color stretch popup and the shared color
        /// view model passed in.
        /// </summary>
        private void CreateColorStrech(IRibbonControlGroup tabGroup,
            ColorViewModel colorMenuViewModel)
        {
            ITeltaTroControl colorStretchContainer = tabGroup.Controls["ColorStretchContainer"];
            var customControl = (colorStretchContainer as IControlGroup).Controls["CustomColorStretch"] as IRibbonCustomControl;
            var ribbonButtonAdvColor = (colorStretchContainer as IControlGroup).Controls["ButtonColorStretch"] as IRibbonButtonControl;

            var colorstretchmenu = new ColorStretchMenuControl();

            // One pixel high and, through the custom control, one pixel wide, so only the button
            // is visible in the ribbon.
            colorstretchmenu.Height = 1;
            
            (colorStretchContainer as IStackPanel).Orientation = Orientation.Horizontal;
            customControl.Width = 1;

            var commandProxy = new ProxyCommandForCustomControl<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, ribbonButtonAdvColor);
            // fire off popup when either ribbon button is pressed
            commandProxy.ProxyToCustomControl += (o, e) =>
            {
                colorstretchmenu.Focus();
                // Calls ToggleColorStretchPopup without an argument, unlike the color table and
                // band mapping menus.
                colorstretchmenu.ToggleColorStretchPopup();
            };
            // Enabled through CanApplyColorSetting with the color stretch option.
            commandProxy.CanExecuteValidator = CanExecuteColorStretchWidget;
            ribbonButtonAdvColor.Command = CommandAdapters.ViewToContractAdapter(commandProxy);

            colorstretchmenu.DataContext = colorMenuViewModel;

            var hostedcontentcolorStretch = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(colorstretchmenu));
            customControl.SetContent(hostedcontentcolorStretch);
        }
        #endregion

        #region HillShading
        /// <summary>
        /// Same pattern for hillshading, except that each call builds its own HillShadeMenuVm. The
        /// raster tab and the contextual group therefore do not share hillshade state, unlike the
        /// color view model.
        /// </summary>
        private void CreateHillShading(IRibbonControlGroup tabGroup)
        {
            ITeltaTroControl hillshadeContainer = tabGroup.Controls["HillshadeContainer"];
            var customControlHillShade = (hillshadeContainer as IControlGroup).Controls["CustomHillShade"] as IRibbonCustomControl;
            var ribbonButtonHillShade = (hillshadeContainer as IControlGroup).Controls["ButtonHillShade"] as IRibbonButtonControl;

            (hillshadeContainer as IStackPanel).Orientation = Orientation.Horizontal;
            customControlHillShade.Width = 1;

            var hillShadeMenu = new HillShadeMenu();

            hillShadeMenu.Height = 1;
            var commandHillShade = new ProxyCommandForCustomControl<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, ribbonButtonHillShade);
            // fire off popup when either ribbon button is pressed
            commandHillShade.ProxyToCustomControl += (o, e) =>
            {
                hillShadeMenu.Focus();
                hillShadeMenu.ToggleHillShadePopup();
            };
            // Reuses the color table check, so the hillshade button also reloads color settings
            // when the active file changed.
            commandHillShade.CanExecuteValidator = CanExecuteColorTable;
            ribbonButtonHillShade.Command = CommandAdapters.ViewToContractAdapter(commandHillShade);

            // Handed only to the view model, so it has no ribbon control.
            var command = new HillShadeCommand<IRibbonButtonControl>(_thisAddIn,
                                                MiApplication.MiApp, null);
            // Gets the same file name and host command delegates as the display settings view
            // model.
            var hillShadeViewModel = new HillShadeMenuVm(command)      
                                    {
                                        ActiveFileNameExtractor = _activefileNameExtractor,
                                        ExecuteMapBasicCommand = MiMapBasicUtility.ExecuteMapBasicCommand
                                    };
            //Set Help Invoker
            hillShadeViewModel.HelpInvoker = _helpInvoker;
            //until the presenter accepts a view model, don't create singletons
            hillShadeMenu.DataContext = hillShadeViewModel;

            // Same contract wrapping as the other hosted menus.
            var hostedcontenthillshade = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(hillShadeMenu));
            customControlHillShade.SetContent(hostedcontenthillshade);

        }
        #endregion

        #region UnderviewSection
        /// <summary>
        /// Sets up the underview interpolation dropdown, which may be absent: CreateChildControl
        /// skips it when BlockAccess is false, and this method then returns. The handler below
        /// enables it from the field state and tracks the selected method. The icons variable is
        /// shared by that handler and the button loop; each assigns it before reading.
        /// </summary>
        private void CreateUnderviewSection(IRibbonControlGroup tabGroup, ColorViewModel viewModel)
        {
            var spbtnUnderview = tabGroup.Controls["UnderviewInterpolationMethods"] as IRibbonDropDownControl;
            if (spbtnUnderview == null)
            {
                return;
            }
            spbtnUnderview.Enabled = false;
            spbtnUnderview.IsLarge = false;
            spbtnUnderview.HorizontalAlignment = HorizontalAlignment.Left;
            spbtnUnderview.VerticalAlignment = VerticalAlignment.Top;

            // The view model holds the method as an int, cast here to pick the initial icons.
            string[] icons = GetUnderviewInterpolationIcon((UnderviewInterpolation)viewModel.SelectedUnderviewMethod);
            spbtnUnderview.LargeIcon = Helper.GetImagePathUri(icons[0]);
            spbtnUnderview.SmallIcon = Helper.GetImagePathUri(icons[1]);

            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName.Equals("FieldItemSource"))
                {
                    // Enabled only while the handler is used and fields are listed.
                    spbtnUnderview.Enabled = viewModel.IsRasterHandlerUsed && viewModel.FieldItemSource != null;
                }
                else if (e.PropertyName == "SelectedFieldInfo")
                {
                    if (viewModel.SelectedFieldInfo != null)
                    {
                        // Thematic and classified fields disable the dropdown; continuous and
                        // multiband fields enable it when the handler is used.
                        spbtnUnderview.Enabled = viewModel.IsRasterHandlerUsed && (viewModel.SelectedFieldInfo.Type != RasterFieldType.Thematic &&
                                                                                   viewModel.SelectedFieldInfo.Type != RasterFieldType.Classified);
                    }
                }
                else if (e.PropertyName == "SelectedUnderviewMethod")
                {
                    // Updates the icons, then marks the button whose Tag equals the selected
                    // method. FirstOrDefault tolerates a value that has no button.
                    icons = GetUnderviewInterpolationIcon((UnderviewInterpolation)viewModel.SelectedUnderviewMethod);
                    spbtnUnderview.LargeIcon = Helper.GetImagePathUri(icons[0]);
                    spbtnUnderview.SmallIcon = Helper.GetImagePathUri(icons[1]);
                    foreach (ITeltaTroControl item in spbtnUnderview.Controls)
                    {
                        (item as IRibbonButtonControl).IsSelected = false;
                    }
                    var res = spbtnUnderview.Controls.Cast<IRibbonButtonControl>().FirstOrDefault(x =>
                            ((int)x.Tag).Equals(viewModel.SelectedUnderviewMethod));
                    if (res != null)
                    {
                        res.IsSelected = true;
                    }
                }
            };

            int i = 0;
            // Enum.GetValues lists members in ascending value order, so the buttons follow that
            // order.
            foreach (UnderviewInterpolation method in Enum.GetValues(typeof(UnderviewInterpolation)))
            {
                icons = GetUnderviewInterpolationIcon(method);
                var ribbonButton = AddChildRasterControls<IRibbonButtonControl>(spbtnUnderview, null,
                    ControlType.Button,
                    "InterpBtn" + i++,
                    Strings.ResourceManager.GetString("Interp_" + method),
                    string.Empty,
                    string.Empty,
                    icons[0],
                    icons[1],
                    HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc,
                    string.Empty,
                    "",
                    true);
                // Tag and CommandParameter carry the method as int, which the selection lookup
                // above compares against SelectedUnderviewMethod.
                ribbonButton.Tag = (int)method;
                ribbonButton.CommandParameter = (int)method;
                ribbonButton.Command = CommandAdapters.ViewToContractAdapter(viewModel.UnderviewInterpolationCommand);
                // The initial selection comes from the view model's current value, not from a
                // fixed default.
                ribbonButton.IsSelected = viewModel.SelectedUnderviewMethod == (int)method;
                i++;
            }
        }

        /// <summary>
        /// Returns {large, small}. Every value other than the four listed, including
        /// NoInterpolation, falls back to the "None" images.
        /// </summary>
        private string[] GetUnderviewInterpolationIcon(UnderviewInterpolation underviewMethod)
        {
            string large = string.Empty;
            string small = string.Empty;
            switch (underviewMethod)
            {
                case UnderviewInterpolation.NearestNeighbor:
                    large = "DisplayQuality_Nearest_32x32.png";
                    small = "DisplayQuality_Nearest_16x16.png";
                    break;
                case UnderviewInterpolation.Bilinear:
                    large = "DisplayQuality_Bilinear_32x32.png";
                    small = "DisplayQuality_Bilinear_16x16.png";
                    break;
                case UnderviewInterpolation.LocalSpline:
                    large = "DisplayQuality_Cubic_Local_32x32.png";
                    small = "DisplayQuality_Cubic_Local_16x16.png";
                    break;
                case UnderviewInterpolation.GlobalSpline:
                    large = "DisplayQuality_Cubic_Global_32x32.png";
                    small = "DisplayQuality_Cubic_Global_16x16.png";
                    break;
                default:            //Case: UnderviewInterpolation.NoInterpolation
                    large = "DisplayQuality_None_32x32.png";
                    small = "DisplayQuality_None_16x16.png";
                    break;
            }
            return new string[] { large, small };
        }

        /// <summary>
        /// Returns {large, small} for the three smoothness options. Any other value, which is
        /// possible after an int cast, falls back to the underview "None" images.
        /// </summary>
        private string[] GetSmoothnessIcon(MapSmoothnessOptions smoothnessMethod)
        {
            string large = string.Empty;
            string small = string.Empty;
            switch (smoothnessMethod)
            {
                case MapSmoothnessOptions.None:
                    large = "MapSmooth_None_32x32.png";
                    small = "MapSmooth_None_16x16.png";
                    break;
                case MapSmoothnessOptions.Low:
                    large = "MapSmooth_Low_32x32.png";
                    small = "MapSmooth_Low_16x16.png";
                    break;
                case MapSmoothnessOptions.High:
                    large = "MapSmooth_High_32x32.png";
                    small = "MapSmooth_High_16x16.png";
                    break;
                default:            
                    large = "DisplayQuality_None_32x32.png";
                    small = "DisplayQuality_None_16x16.png";
                    break;
            }
            return new string[] { large, small };
        }
        #endregion

        #region MapSmoothnessSection
        /// <summary>
        /// Builds the map smoothness dropdown, if present. It is enabled only while the raster
        /// handler is used and the underview method is NoInterpolation. Its buttons share
        /// UnderviewInterpolationCommand with the underview dropdown and send 100, 101 or 102. The
        /// view model's SelectedUnderviewInterpolationMethod drives their icon and selection.
        /// </summary>
        private void CreateSmoothnessSection(IRibbonControlGroup tabGroup, ColorViewModel viewModel)
        {
            var spbtnSmoothness = tabGroup.Controls["Smoothness"] as IRibbonDropDownControl;
            if (spbtnSmoothness == null)
            {
                return;
            }
            spbtnSmoothness.Enabled = false;
            spbtnSmoothness.IsLarge = false;
            spbtnSmoothness.HorizontalAlignment = HorizontalAlignment.Left;
            spbtnSmoothness.VerticalAlignment = VerticalAlignment.Top;

            // Starts with the None icons and disabled until the view model reports the handler
            // flag or underview method.
            string[] icons = GetSmoothnessIcon(MapSmoothnessOptions.None);
            spbtnSmoothness.LargeIcon = Helper.GetImagePathUri(icons[0]);
            spbtnSmoothness.SmallIcon = Helper.GetImagePathUri(icons[1]);

            viewModel.PropertyChanged += (sender, e) =>
            {
                if ((e.PropertyName == "IsRasterHandlerUsed") || (e.PropertyName == "SelectedUnderviewMethod"))
                {
                    // Example: handler in use with Bilinear selected leaves it disabled; switching
                    // to NoInterpolation enables it.
                    spbtnSmoothness.Enabled = (viewModel.IsRasterHandlerUsed && (viewModel.SelectedUnderviewMethod == (int)UnderviewInterpolation.NoInterpolation));
                }
                else if (e.PropertyName == "SelectedUnderviewInterpolationMethod")
                {
                    icons = GetSmoothnessIcon((MapSmoothnessOptions)viewModel.SelectedUnderviewInterpolationMethod);
                    spbtnSmoothness.LargeIcon = Helper.GetImagePathUri(icons[0]);
                    spbtnSmoothness.SmallIcon = Helper.GetImagePathUri(icons[1]);
                    foreach (ITeltaTroControl item in spbtnSmoothness.Controls)
                    {
                        (item as IRibbonButtonControl).IsSelected = false;
                    }
                    // Marks the button whose Tag equals the selected value. No button matches
                    // outside 100 to 102, and then none is marked.
                    var res = spbtnSmoothness.Controls.Cast<IRibbonButtonControl>().FirstOrDefault(x =>
                            ((int)x.Tag).Equals(viewModel.SelectedUnderviewInterpolationMethod));
                    if (res != null)
                    {
                        res.IsSelected = true;
                    }
                }
            };

            // One button per option, in value order: None, Low, High.
            foreach (MapSmoothnessOptions method in Enum.GetValues(typeof(MapSmoothnessOptions)))
            {
                icons = GetSmoothnessIcon(method);
                var ribbonButton = AddChildRasterControls<IRibbonButtonControl>(spbtnSmoothness, null,
                    ControlType.Button,
                    method.ToString(),
                    method.ToString(),
                    string.Empty,
                    string.Empty,
                    icons[0],
                    icons[1],
                    HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc,
                    string.Empty,
                    "",
                    true);
                ribbonButton.Tag = (int)method;
                ribbonButton.CommandParameter = (int)method;
                // Shares the underview command; the value range 100 to 102 is what tells a
                // smoothness choice apart.
                ribbonButton.Command = CommandAdapters.ViewToContractAdapter(viewModel.UnderviewInterpolationCommand);
                ribbonButton.IsSelected = viewModel.SelectedUnderviewInterpolationMethod == (int)method;
            }
        }
        #endregion

        /// <summary>
        /// Reloads the shared color view model for the current active raster table. Its own save
        /// handler is detached during the load, so property changes raised while the new layer's
        /// settings are applied are not saved back through PropertyChangeHandler. Removing it first
        /// also keeps one subscription when this runs repeatedly, as it does from window changes,
        /// layer selection and CanExecuteColorTable.
        /// </summary>
        private void Instance_FrontWindowChangedEvent(object sender, IWindowInfo e)
        {        
            _colorMenuViewModel.PropertyChanged -= ColorMenuViewModel_PropertyChanged;
            _colorMenuViewModel.RgbBandMappingVm.PropertyChanged -= ColorMenuViewModel_PropertyChanged;

            var activeTable = GetActiveTable();
            // No active raster table loads a null file name with the handler flag off.
            var isRasterHandler = activeTable != null ? activeTable.IsRasterHandlerUsed : false;

            _colorMenuViewModel.SetActiveRenderSettings(activeTable != null ? activeTable.ImageFileName : null, isRasterHandler);
            
            // Re-attached only after the load, so later user edits are saved again.
            _colorMenuViewModel.PropertyChanged += ColorMenuViewModel_PropertyChanged;
            _colorMenuViewModel.RgbBandMappingVm.PropertyChanged += ColorMenuViewModel_PropertyChanged;

            // Runs after re-attaching, so the smoothness and underview handlers see the new value;
            // PropertyChangeHandler ignores this property name.
            _colorMenuViewModel.SelectedUnderviewInterpolationMethod = _colorMenuViewModel.SetDefaultUnderviewInterpolationMethod();
        }

        /// <summary>
        /// Events from both the color view model and its RGB sub view model end up here. The sender
        /// is ignored and the shared color view model is always used, so RGB band names are judged
        /// against its render style.
        /// </summary>
        private void ColorMenuViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PropertyChangeHandler(_colorMenuViewModel, e);            
        }

        /// <summary>
        /// Saves render settings for three kinds of change. A new render style saves as
        /// DisplayMode. A pseudo band change saves as PropertyChange unless the style is Multiband.
        /// A red, green or blue band change saves only under Multiband. Example: changing
        /// GreenBandInfo while in Pseudocolor saves nothing.
        /// </summary>
        private void PropertyChangeHandler(ColorViewModel viewModel, System.ComponentModel.PropertyChangedEventArgs e)
        {
            string[] pseudoCPropertiesList = new string[] { "SelectedPseudoBandInfo" };
            string[] rgbPropertiesList = new string[] { "RedBandInfo", "GreenBandInfo", "BlueBandInfo" };
            //save render settings
            if (e.PropertyName.Equals("SelectedRenderStyleType") ||
                (pseudoCPropertiesList.Contains(e.PropertyName) && !viewModel.SelectedRenderStyleType.Equals(RenderStyleType.Multiband))
                ||
                (rgbPropertiesList.Contains(e.PropertyName) && viewModel.SelectedRenderStyleType.Equals(RenderStyleType.Multiband)))
            {
                viewModel.SaveRenderSettings(e.PropertyName.Equals("SelectedRenderStyleType") ? 
                    ColorChangeType.DisplayMode : ColorChangeType.PropertyChange);
            }            
        }

        /// <summary>
        /// Enabled check for the rendering template button. No active raster table means a null
        /// file name with the handler flag off, and ColorViewModel.CanApplyColorSetting decides
        /// from those.
        /// </summary>
        private bool CanCustomizeTemplate()
        {
            var activeTable = GetActiveTable();
            var activeFileName = activeTable != null ? activeTable.ImageFileName : null;
            bool isDataHandlerUsed = activeTable != null ? activeTable.IsRasterHandlerUsed : false;
            return ColorViewModel.CanApplyColorSetting(activeFileName,
                        ColorChangeOptions.CustomizeTemplate, isDataHandlerUsed);
        }

        /// <summary>
        /// Before answering, reloads the color view model when the active table's file differs from
        /// the one it holds, so the menu reflects the current layer even without a window or
        /// selection event.
        /// </summary>
        private bool CanExecuteColorTable()
        {
            var activeTable = GetActiveTable();
            string activeFileName = activeTable != null ? activeTable.ImageFileName : null;
            bool isDataHandlerUsed = activeTable != null ? activeTable.IsRasterHandlerUsed : false;
            if (_colorMenuViewModel != null)
            {
                if (activeFileName != _colorMenuViewModel.ActiveFileName)
                    Instance_FrontWindowChangedEvent(null, null);
            }
            return ColorViewModel.CanApplyColorSetting(activeFileName, ColorChangeOptions.ColorTableChange, isDataHandlerUsed);
        }

        /// <summary>
        /// Enabled check for the color stretch button; same inputs as the other checks, with the
        /// color stretch option.
        /// </summary>
        private bool CanExecuteColorStretchWidget()
        {
            var activeTable = GetActiveTable();
            var activeFileName = activeTable != null ? activeTable.ImageFileName : null;
            bool isDataHandlerUsed = activeTable != null ? activeTable.IsRasterHandlerUsed : false;
            return ColorViewModel.CanApplyColorSetting(activeFileName,
                        ColorChangeOptions.ColorStretchChange, isDataHandlerUsed);
        }

        /// <summary>
        /// Enables the RGB band mapping button only for the active table's raster item when that
        /// item is an image and lists at least one continuous, multiband or thematic field. A
        /// raster with only classified fields returns false.
        /// </summary>
        private bool CanExecuteRgbSplitMenuCommand()
        {
            var activeTable = GetActiveTable();
            var activeFileName = activeTable != null ? activeTable.ImageFileName : null;

            // A null table gives a null file name, which returns here before IsRasterHandlerUsed
            // is read.
            if (string.IsNullOrEmpty(activeFileName) || !activeTable.IsRasterHandlerUsed) return false;
            // Matches the raster item by full name against the active image file name, exactly and
            // case-sensitively.
            var rasterItem =
                TeltaTro.RasterEngine.UI.ViewModels.ViewModelBase.RasterItems.FirstOrDefault(x =>
                    x.RasterItemFullName == activeFileName);
            if (rasterItem != null && rasterItem.GetRasterItemFieldTypes() != null && rasterItem.RasterImageType.Equals(RasterItemType.Image))
            {
                if (rasterItem.GetRasterItemFieldTypes().Any(x =>
                    x.Value.Equals(RasterFieldType.Continuous) ||
                    x.Value.Equals(RasterFieldType.Multiband) ||
                    x.Value.Equals(RasterFieldType.Thematic)))
                {
                    return true;
                }
            }

            return false;
        }

        #region Custom color table support
       /// <summary>
       /// Gets the name of active file, the MiAPP > Window.Active > Layers.selected > Raster
       /// </summary>
        /// <returns></returns>
        public static string GetActiveFileName()
        {
            // Returns an empty string, never null, when no raster table is found.
            IMiTable miTable = GetActiveTable();
            if (miTable != null)
                return miTable.ImageFileName;
            return "";
        }

        /// <summary>
        /// Finds the raster table for the active window. It first tries the window's selected
        /// layers, taking the first raster table among them in AssociatedLayers order, then falls
        /// back to the first raster table among all the window's layers. It returns null if the
        /// active window is not an IMiWindow, is not in WindowList, or shows no raster. Example:
        /// layers A vector, B raster, C raster with C selected gives C; with only A selected it
        /// gives B.
        /// </summary>
        public static IMiTable GetActiveTable()
        {
            IMiWindow miWindow = MiUtility.Instance.CurrentActiveWindow as IMiWindow;

            if (miWindow == null)
                return null;

            MiWindow miWnd = MiUtility.Instance.WindowList.FirstOrDefault(v => v.WindowId == miWindow.WindowId);
            if (miWnd == null)
                return null;

            Tuple<int, List<int>> selectedLayers = null;
            // SelectedLayers pairs a window id with the selected layer numbers, and may be null.
            if (MiUtility.Instance.SelectedLayers != null)
            {
                selectedLayers = MiUtility.Instance.SelectedLayers.FirstOrDefault(v => v.Item1 == miWindow.WindowId);
            }

            if (selectedLayers != null)
            {
                foreach (var layer in miWnd.AssociatedLayers.Where(v => selectedLayers.Item2.Contains(v.LayerNumber)))
                {
                    // Layers map to tables by comparing the layer name with the table alias.
                    IMiTable cl = MiUtility.Instance.TableList.FirstOrDefault(v => v.TableAlias == layer.LayerName );
                    if (cl != null && cl.IsRasterImage)
                        return cl;
                }
            }

            // Fallback when nothing selected is a raster: the first raster among all the window's
            // layers, in layer order.
            foreach (var t in miWnd.AssociatedLayers.Select(
            l => MiUtility.Instance.TableList.FirstOrDefault(v => v.TableAlias == l.LayerName))
                .Where(cl => cl != null && cl.IsRasterImage))
                return t;

            return null;
        }

        /// <summary>
        /// Gets the active vector filename.
        /// </summary>
        /// <returns></returns>
        public static string GetActiveVectorFileName()
        {
            // Same search as GetActiveTable but for vector tables. It returns the table's file
            // name, or an empty string when there is no suitable window or vector layer.
            IMiWindow miWindow = MiUtility.Instance.CurrentActiveWindow as IMiWindow;

            if (miWindow == null)
                return "";

            MiWindow miWnd = MiUtility.Instance.WindowList.FirstOrDefault(v => v.WindowId == miWindow.WindowId);
            if (miWnd == null)
                return "";

            Tuple<int, List<int>> selectedlayers = null;
            if (MiUtility.Instance.SelectedLayers != null)
            {
                selectedlayers = MiUtility.Instance.SelectedLayers.FirstOrDefault(v => v.Item1 == miWindow.WindowId);
            }

            if (selectedlayers != null)
            {
                foreach (var layer in miWnd.AssociatedLayers.Where(v => selectedlayers.Item2.Contains(v.LayerNumber)))
                {
                    IMiTable cl = MiUtility.Instance.TableList.FirstOrDefault(v => v.TableAlias == layer.LayerName);
                    if (cl != null && cl.IsVectorTable)
                        return cl.TableFileName;
                }
            }

            // Fallback to the first vector table among all the window's layers.
            foreach (
                IMiTable cl in
                    miWnd.AssociatedLayers.Select(
                        l => MiUtility.Instance.TableList.FirstOrDefault(v => v.TableAlias == l.LayerName))
                        .Where(cl => cl != null && cl.IsVectorTable))
                return cl.TableFileName;

            return "";
        }
        #endregion

        /// <summary>
        /// Gets the display split caption.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public string GetDisplaySplitCaption(string caption)
        {
            // Keeps at most six characters and appends "..." only when something was cut. Example:
            // "Pseudocolor" becomes "Pseudo...", while "Red" stays "Red". A null caption throws.
            string displayName = caption.Substring(0, caption.Length < 6 ? caption.Length : 6);
            if (caption != displayName)
                displayName += "...";
            return displayName;
        }

        /// <summary>
        /// Return the image for each of the given raster field types
        /// </summary>
        private string[] GetRasterFieldIcon(RasterFieldType fieldType)
        {
            // Thematic and Classified share the classified images. Any other field type leaves
            // both names empty.
            string large = string.Empty;
            string small = string.Empty;
            switch (fieldType)
            {
                case RasterFieldType.Continuous:
                    large = "continuousField_32x32.png";
                    small = "continuousField_16x16.png";
                    break;
                case RasterFieldType.Thematic:
                    large = "classifiedDisplay_32x32.png";
                    small = "classifiedDisplay_16x16.png";
                    break;
                case RasterFieldType.Multiband:
                    large = "rgbDisplay_32x32.png";
                    small = "rgbDisplay_16x16.png";
                    break;
                case RasterFieldType.Classified:
                    large = "classifiedDisplay_32x32.png";
                    small = "classifiedDisplay_16x16.png";
                    break;
            }
            // Small first, large second: callers use index 0 as the small icon and index 1 as the
            // large one.
            return new string[] { small, large };
        }

        #region GridCreation
        /// <summary>
        /// Builds two buttons with hidden create raster menus, one for a single file and one for
        /// multiple files. Both use the same pattern as the color menus and share one
        /// GriddingCommand. No CanExecuteValidator is set on either proxy, unlike the rendering
        /// buttons.
        /// </summary>
        private void CreateGridCreationSection(IRibbonControlGroup tabGroup)
        {
            ITeltaTroControl gridCreationContainer = tabGroup.Controls["GridCreationContainer"];
            var customGridCreation = (gridCreationContainer as IControlGroup).Controls["CustomGridCreation"] as IRibbonCustomControl;
            // "GridCreationContainer" and its two children must be defined in the GridCreation
            // group of the XML.
            var ribbonButtonGridCreation = (gridCreationContainer as IControlGroup).Controls["ButtonGridCreation"] as IRibbonButtonControl;

            (gridCreationContainer as IStackPanel).Orientation = Orientation.Horizontal;
            customGridCreation.Width = 1;

            var createrasterMenu = new CreateRasterMenuControl();

            var commandProxy = new ProxyCommandForCustomControl<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, ribbonButtonGridCreation);
            // fire off popup when either ribbon button is pressed
            commandProxy.ProxyToCustomControl += (o, e) =>
            {
                createrasterMenu.Focus();
                createrasterMenu.ToggleCreateRasterPopup();
            };
            ribbonButtonGridCreation.Command = CommandAdapters.ViewToContractAdapter(commandProxy);

            // Handed only to the view models, so it has no ribbon control; both menus run the same
            // command instance.
            var commandGridCreation = new GriddingCommand<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, null);
            var presenterCreateRaster = new CreateRasterMenuViewModel(commandGridCreation);
            createrasterMenu.DataContext = presenterCreateRaster;

            var hostedcontentGridCreation = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(createrasterMenu));
            customGridCreation.SetContent(hostedcontentGridCreation);
            // Second container, set up the same way as the first.
            ITeltaTroControl multiFilesGridCreationContainer = tabGroup.Controls["MultiFileGridCreationContainer"];
            var customMultiFileGridCreation = (multiFilesGridCreationContainer as IControlGroup).Controls["MultiFileCustomGridCreation"] as IRibbonCustomControl;
            var ribbonButtonMultiFileGridCreation = (multiFilesGridCreationContainer as IControlGroup).Controls["MultiFileButtonGridCreation"] as IRibbonButtonControl;

            (multiFilesGridCreationContainer as IStackPanel).Orientation = Orientation.Horizontal;
            customMultiFileGridCreation.Width = 1;

            var createMultiFilerasterMenu = new CreateRasterMenuControl();

            var commandMultiFileProxy = new ProxyCommandForCustomControl<IRibbonButtonControl>(_thisAddIn, MiApplication.MiApp, ribbonButtonMultiFileGridCreation);
            // fire off popup when either ribbon button is pressed
            commandMultiFileProxy.ProxyToCustomControl += (o, e) =>
            {
                createMultiFilerasterMenu.Focus();
                createMultiFilerasterMenu.ToggleCreateRasterPopup();
            };
            ribbonButtonMultiFileGridCreation.Command = CommandAdapters.ViewToContractAdapter(commandMultiFileProxy);

            // The extra true argument is the only difference between the single-file and
            // multi-file view models.
            var multiFilepresenterCreateRaster = new CreateRasterMenuViewModel(commandGridCreation, true);
            createMultiFilerasterMenu.DataContext = multiFilepresenterCreateRaster;

            // Same contract wrapping as the other hosted menus.
            var hostedcontentMultiFileSplit = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(createMultiFilerasterMenu));
            customMultiFileGridCreation.SetContent(hostedcontentMultiFileSplit);

        }
        #endregion

        #region BackStage
        /// <summary>
        /// Inserts the add-in's About section at position 1 of the backstage About tab and hosts
        /// AdvancedAboutSection in it. When the registry allows, it also adds a preferences option
        /// whose command opens a modal preferences dialog. CleanUp removes both entries.
        /// </summary>
        private void CreateBackStageRasterTab()
        {
            IBackStageTabItem aboutSection = MiApplication.MiApp.BackStage.GetBackStageTab(BackStageTabs.About);
            AddinAdvancedAboutSection =
                aboutSection.Controls.Insert(1, "AdvancedRasterAddInSection",
                    "TeltaTro Pro Advanced Raster Addin", ControlType.Custom) as IRibbonCustomControl;

            // If the host does not return a custom control, the About section gets no content.
            if (AddinAdvancedAboutSection != null)
            {
                var addInCustomAboutControl = new NativeHandleContractInsulator(
                    FrameworkElementAdapters.ViewToContractAdapter(new BackStageAddIn.AdvancedAboutSection()));
                AddinAdvancedAboutSection.SetContent(addInCustomAboutControl);
            }

            // The registry flag is read now; CleanUp reads it again when it removes the option.
            if (IsPreferenceEnabled)
            {
                // A missing option tab leaves _addInOptionPreferences null, and nothing else is
                // added.
                IBackStageOptionTab optionTab = MiApplication.MiApp.BackStage.GetBackStageOptionTab();
                if (optionTab != null)
                {
                    _addInOptionPreferences =
                optionTab.AddOption("AdvancedRasterPreferenceGroup", "AdvancedRasterPreferences",
                Strings.ResourceManager.GetString("BackStage_RasterPreferences"),
                Strings.ResourceManager.GetString("BackStage_RasterOptions"), ControlType.Button) as IRibbonButtonControl;

                    if (_addInOptionPreferences != null)
                    {
                        _addInOptionPreferences.SmallIcon = Helper.GetImagePathUri("TeltatroRaster_16x16.png");
                        _addInOptionPreferences.LargeIcon = Helper.GetImagePathUri("TeltatroRaster_32x32.png");
                        _addInOptionPreferences.IsLarge = false;
                        _addInOptionPreferences.ToolTip = new TeltaTroRibbonToolTip
                        {
                            ToolTipDescription = Strings.ResourceManager.GetString("BackStage_RasterPreferences_TooltipDescription"),
                            ToolTipText = Strings.ResourceManager.GetString("BackStage_RasterPreferences_TooltipText"),
                            ToolTipDisabledText = Strings.ResourceManager.GetString("BackStage_RasterPreferences_TooltipText")
                        };
                        // The preferences button uses its own help topic, unlike the placeholder
                        // topic given to generated buttons.
                        var id = new Tuple<string, int>("RasterHelp", (int)HelpTopic.Adv_Raster_Preferences_Dlg);
                        _addInOptionPreferences.ContextHelpIdentifier = id;

                        _addInOptionPreferences.Command = CommandAdapters.ViewToContractAdapter(new RelayCommand((x) =>
                        {
                            var preferencesDialog = new PreferencesDialog(_helpInvoker);
                            WindowInteropHelper helper = new WindowInteropHelper(preferencesDialog);
                            // Owner is the host's main window handle, so the WPF dialog stays tied
                            // to and above the host window while ShowDialog blocks.
                            helper.Owner = MiApplication.MiApp.MainHwnd;
                            preferencesDialog.ShowDialog();

                            // After the dialog closes, this forces a full collection, waits for
                            // finalizers, and collects again, so objects freed by those finalizers
                            // are reclaimed as well.
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            GC.Collect();
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Reads HKEY_LOCAL_MACHINE on every access, read-only. A missing key or missing
        /// EnablePreference value means enabled. A stored 0 disables the option, and any other
        /// value enables it.
        /// </summary>
        public static bool IsPreferenceEnabled
        {
            get
            {
                var enablePref = true;
                Microsoft.Win32.RegistryKey key =
                    Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        "Software\\TeltaTro\\TeltaTro\\Raster\\400", false);
                if (key != null)
                {
                    // The cast to int expects a DWORD value; a value of another registry type
                    // throws here.
                    enablePref = (int)key.GetValue("EnablePreference", 1) != 0;
                    key.Close();
                }

                return enablePref;
            }
        }
        #endregion

        /// <summary>
        /// Sets the resource locale from the culture of the current thread's dispatcher, mapping
        /// any Chinese culture to "zh-CN". Failures are swallowed so setup continues.
        /// </summary>
        private void InitLocalizationCall()
        {
            try
            {
                // Dispatcher.CurrentDispatcher returns the calling thread's dispatcher, creating
                // one if needed. Any "zh" culture, whatever its region or casing, maps to "zh-CN".
                if (Dispatcher.CurrentDispatcher.Thread.CurrentCulture.TwoLetterISOLanguageName.Equals("ZH", StringComparison.InvariantCultureIgnoreCase))
                    RasterConfig.SetResourceLocale("zh-CN");
                else
                    RasterConfig.SetResourceLocale(Dispatcher.CurrentDispatcher.Thread.CurrentCulture.TwoLetterISOLanguageName);
            }
            catch (Exception)
            { }
        }
    }
}
