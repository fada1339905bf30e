// Stand-in for the Infragistics toolbars manager (Infragistics.Win.UltraWinToolbars): menus and toolbars shown as ToolStrips.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Holds the tools (by key) and the toolbars. When initialized it shows each toolbar as a
    /// ToolStrip (the main menu bar as a MenuStrip) in its dock area. A tool placed in a toolbar or
    /// popup stands for the tool of the same key in Tools, whose SharedProps and state it shows.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly KeyedList<ToolBase> _tools = new KeyedList<ToolBase>(t => t.Key);
        private readonly KeyedList<UltraToolbar> _toolbars = new KeyedList<UltraToolbar>(t => t.Key);
        internal readonly List<UltraToolbarsDockArea> DockAreas = new List<UltraToolbarsDockArea>();
        private readonly List<ContextMenuStrip> _contextMenus = new List<ContextMenuStrip>();
        private bool _initialized;

        public UltraToolbarsManager(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
            _tools.Added += tool => tool.Manager = this;
            _toolbars.Added += toolbar => toolbar.Manager = this;
            _toolbars.Changed += () => { if (_initialized) ShowToolbars(); };
        }

        public event ToolClickEventHandler ToolClick;
        public event ToolEventHandler ToolValueChanged;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;

        public int DesignerFlags { get; set; }
        public Control DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        /// <summary>
        /// ShowFullMenusDelay, Style and DesignerFlags are only stored and change nothing, whereas
        /// the library's manager uses Style to choose the look of its toolbars and menus.
        /// </summary>
        public int ShowFullMenusDelay { get; set; }
        public ToolbarStyle Style { get; set; }
        public KeyedList<ToolBase> Tools => _tools;
        public KeyedList<UltraToolbar> Toolbars => _toolbars;

        /// <summary>
        /// Gives the control the popup menu tool of that key as its context menu; null removes it.
        /// The menu is built from the tool each time it opens.
        /// </summary>
        public void SetContextMenuUltra(Control control, string popupMenuKey)
        {
            var old = control.ContextMenuStrip;
            if (old != null && _contextMenus.Remove(old))
            {
                control.ContextMenuStrip = null;
                old.Dispose();
            }
            if (popupMenuKey == null)
            {
                return;
            }
            var menu = new ContextMenuStrip();
            menu.Opening += (sender, e) =>
            {
                var popup = _tools[popupMenuKey] as PopupMenuTool;
                if (popup != null)
                {
                    OnBeforeToolDropdown(popup);
                    FillMenu(menu.Items, popup);
                }
                e.Cancel = menu.Items.Count == 0;
            };
            _contextMenus.Add(menu);
            control.ContextMenuStrip = menu;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            _initialized = true;
            ShowToolbars();
        }

        /// <summary>
        /// Builds every toolbar's strip, in the font of its window, and places the strips in the top dock area by
        /// docked row.
        /// </summary>
        private void ShowToolbars()
        {
            // Only the Top dock area ever shows toolbars: every toolbar goes there whatever its
            // row or column, and the other dock areas stay empty, whereas the library docks
            // toolbars at any edge.
            var area = DockAreas.FirstOrDefault(a => a.DockedPosition == DockedPosition.Top);
            if (area == null)
            {
                return;
            }
            foreach (ToolStrip old in area.Controls.OfType<ToolStrip>().ToList())
            {
                DisposeItems(old.Items);
                old.Dispose();
            }
            // A docked control added later sits further out, so the last row goes in first and the main menu bar,
            // which stays above every row, last.
            foreach (UltraToolbar toolbar in _toolbars.OrderBy(t => t.IsMainMenuBar)
                .ThenByDescending(t => t.DockedRow).ThenByDescending(t => t.DockedColumn))
            {
                ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
                strip.Dock = DockStyle.Top;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Font = area.Font;
                // Mono draws a tool that comes back from the overflow over the first tools.
                strip.CanOverflow = false;
                strip.Visible = toolbar.Visible;
                strip.Tag = toolbar;
                foreach (ToolBase tool in toolbar.NonInheritedTools)
                {
                    AddTool(strip.Items, tool, toolbar.IsMainMenuBar);
                }
                toolbar.Strip = strip;
                area.Controls.Add(strip);
            }
            area.FitToolbars();
        }

        internal void FitToolbars()
        {
            foreach (UltraToolbarsDockArea area in DockAreas)
            {
                area.FitToolbars();
            }
        }

        private ToolBase Resolve(ToolBase tool)
        {
            ToolBase root = _tools[tool.Key] ?? tool;
            root.Manager = this;
            return root;
        }

        private void AddTool(ToolStripItemCollection items, ToolBase instance, bool inMenu)
        {
            ToolBase tool = Resolve(instance);
            if (instance.InstanceProps.IsFirstInGroup && items.Count > 0)
            {
                items.Add(new ToolStripSeparator());
            }
            foreach (ToolStripItem item in tool.CreateItems(inMenu, instance.InstanceProps.Width))
            {
                item.Tag = tool;
                tool.Show(item);
                items.Add(item);
                var popup = tool as PopupMenuTool;
                var dropDown = item as ToolStripDropDownItem;
                if (popup != null && dropDown != null)
                {
                    // Mono disposes neither the drop-down nor its items with the menu item.
                    dropDown.Disposed += (sender, e) => dropDown.DropDown.Dispose();
                    FillMenu(dropDown.DropDownItems, popup);
                    dropDown.DropDownOpening += (sender, e) =>
                    {
                        OnBeforeToolDropdown(popup);
                        FillMenu(dropDown.DropDownItems, popup);
                    };
                }
            }
        }

        private void FillMenu(ToolStripItemCollection items, PopupMenuTool popup)
        {
            DisposeItems(items);
            foreach (ToolBase tool in popup.Tools)
            {
                AddTool(items, tool, true);
            }
        }

        /// <summary>
        /// Removes the items that are replaced and disposes them here, on the window's thread: left to the finalizer,
        /// Mono lays out their old drop-downs there and GDI+ fails, which ends the process. A control of the form
        /// that a ControlHost shows stays the form's.
        /// </summary>
        private static void DisposeItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items.Cast<ToolStripItem>().ToList())
            {
                items.Remove(item);
                if (!(item is ControlContainerTool.ControlHost))
                {
                    item.Dispose();
                }
            }
        }

        /// <summary>
        /// Shows the tool's current state on every item that stands for it.
        /// </summary>
        internal void Sync(ToolBase tool)
        {
            var strips = _toolbars.Select(t => t.Strip).Where(s => s != null).Concat(_contextMenus);
            foreach (ToolStrip strip in strips)
            {
                Sync(strip.Items, tool);
            }
        }

        private static void Sync(ToolStripItemCollection items, ToolBase tool)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Tag == tool)
                {
                    tool.Show(item);
                }
                var dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems)
                {
                    Sync(dropDown.DropDownItems, tool);
                }
            }
        }

        internal void OnToolClick(ToolBase tool)
        {
            ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
        }

        internal void OnToolValueChanged(ToolBase tool)
        {
            ToolValueChanged?.Invoke(this, new ToolEventArgs(tool));
        }

        private void OnBeforeToolDropdown(ToolBase tool)
        {
            BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(tool));
        }
    }

    /// <summary>
    /// The form edge where the manager's toolbars are shown; its size follows the visible toolbars.
    /// </summary>
    public class UltraToolbarsDockArea : Control
    {
        private DockedPosition _dockedPosition;
        private UltraToolbarsManager _manager;

        public DockedPosition DockedPosition
        {
            get { return _dockedPosition; }
            set
            {
                _dockedPosition = value;
                Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right :
                    value == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top;
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return _manager; }
            set
            {
                _manager = value;
                value.DockAreas.Add(this);
            }
        }

        internal void FitToolbars()
        {
            int size = 0;
            foreach (ToolStrip strip in Controls.OfType<ToolStrip>().Where(s => ((UltraToolbar)s.Tag).Visible))
            {
                size += Dock == DockStyle.Left || Dock == DockStyle.Right ? strip.Width : strip.Height;
            }
            if (Dock == DockStyle.Left || Dock == DockStyle.Right)
            {
                Width = size;
            }
            else
            {
                Height = size;
            }
        }
    }

    public class UltraToolbar
    {
        private readonly KeyedList<ToolBase> _tools = new KeyedList<ToolBase>(t => t.Key);
        private readonly ToolbarSettings _settings = new ToolbarSettings();
        private bool _visible = true;
        internal UltraToolbarsManager Manager;
        internal ToolStrip Strip;

        public UltraToolbar(string key) { Key = key; }

        public string Key { get; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        /// <summary>
        /// FloatingLocation, FloatingSize, Text and Settings.AllowFloating are only stored; no
        /// toolbar ever floats here, unlike the library, where toolbars can be floated.
        /// </summary>
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool IsMainMenuBar { get; set; }
        public string Text { get; set; }
        public KeyedList<ToolBase> NonInheritedTools => _tools;
        public ToolbarSettings Settings => _settings;

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (Strip != null)
                {
                    Strip.Visible = value;
                    Manager.FitToolbars();
                }
            }
        }
    }

    public class ToolbarSettings
    {
        public DefaultableBoolean AllowFloating { get; set; }
    }

    public abstract class ToolBase
    {
        private readonly SharedProps _sharedProps;
        internal UltraToolbarsManager Manager;

        protected ToolBase(string key)
        {
            Key = key;
            _sharedProps = new SharedProps(this);
        }

        public string Key { get; }
        public SharedProps SharedProps => _sharedProps;
        public InstanceProps InstanceProps { get; } = new InstanceProps();

        public UltraToolbarsManager ToolbarsManager => Manager;

        internal string Caption => SharedProps.Caption ?? Key;

        internal void Sync()
        {
            if (Manager != null)
            {
                Manager.Sync(this);
            }
        }

        /// <summary>
        /// The items that show this tool in a menu or on a toolbar; width is the instance's width.
        /// </summary>
        internal virtual IEnumerable<ToolStripItem> CreateItems(bool inMenu, int width)
        {
            ToolStripItem item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            item.Click += (sender, e) => OnClick();
            yield return item;
        }

        internal virtual void OnClick()
        {
            if (Manager != null)
            {
                Manager.OnToolClick(this);
            }
        }

        /// <summary>
        /// Brings one item up to date with the tool's shared properties and state.
        /// </summary>
        internal virtual void Show(ToolStripItem item)
        {
            item.Available = SharedProps.Visible;
            item.Enabled = SharedProps.Enabled;
            var host = item as ToolStripControlHost;
            if (host != null)
            {
                host.Control.Visible = SharedProps.Visible;
                return;
            }
            item.Text = Caption;
            if (item is ToolStripLabel)
            {
                return;
            }
            item.Image = Appearance.ImageOf(SharedProps.AppearancesSmall.Appearance);
            Appearance appearance = SharedProps.AppearancesSmall.Appearance;
            if (appearance != null && appearance.ImageBackground != null)
            {
                item.BackgroundImage = appearance.ImageBackground;
                item.BackgroundImageLayout = ImageLayout.Stretch;
            }
            var menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.ShortcutKeys = (Keys)SharedProps.Shortcut;
            }
            else
            {
                ToolDisplayStyle style = SharedProps.DisplayStyle;
                item.DisplayStyle = item.Image == null || style == ToolDisplayStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text :
                    style == ToolDisplayStyle.ImageOnlyOnToolbars ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            }
        }

        /// <summary>
        /// Tools that show a control give it their caption as a label before it, when they have one.
        /// </summary>
        internal IEnumerable<ToolStripItem> WithCaption(ToolStripItem item)
        {
            if (SharedProps.Caption != null)
            {
                yield return new ToolStripLabel();
            }
            if (item != null)
            {
                yield return item;
            }
        }
    }

    public class SharedProps
    {
        private readonly ToolBase _tool;
        private readonly AppearancesSmall _appearancesSmall;
        private string _caption;
        private bool _enabled = true;
        private bool _visible = true;
        private Shortcut _shortcut;

        internal SharedProps(ToolBase tool)
        {
            _tool = tool;
            _appearancesSmall = new AppearancesSmall(tool);
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; _tool.Sync(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; _tool.Sync(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; _tool.Sync(); }
        }

        public Shortcut Shortcut
        {
            get { return _shortcut; }
            set { _shortcut = value; _tool.Sync(); }
        }

        /// <summary>
        /// Unlike Caption or Enabled, a new DisplayStyle or Width does not call Sync, so items
        /// already built keep the old look until they are shown again; the library applies such
        /// changes at once.
        /// </summary>
        public ToolDisplayStyle DisplayStyle { get; set; }
        public int Width { get; set; }
        public bool ShowInCustomizer { get; set; }
        public AppearancesSmall AppearancesSmall => _appearancesSmall;
    }

    public class AppearancesSmall
    {
        private readonly ToolBase _tool;
        private Appearance _appearance;

        internal AppearancesSmall(ToolBase tool) { _tool = tool; }

        public Appearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value; _tool.Sync(); }
        }

        /// <summary>
        /// HotTrackAppearance is only stored; items never change their look under the pointer by
        /// it, unlike the library.
        /// </summary>
        public Appearance HotTrackAppearance { get; set; }
    }

    public class InstanceProps
    {
        /// <summary>
        /// Only IsFirstInGroup and Width are kept per instance; caption, visibility, enabled state
        /// and appearance always come from SharedProps, whereas the library lets an instance
        /// override them for one placement.
        /// </summary>
        public bool IsFirstInGroup { get; set; }
        public int Width { get; set; }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    /// <summary>
    /// A checked item; clicking it flips Checked, and every change of Checked raises ToolClick.
    /// </summary>
    public class StateButtonTool : ToolBase
    {
        private bool _checked;

        /// <summary>
        /// optionSetKey is ignored, so state buttons never form a group in which checking one
        /// unchecks the others, as the library's option sets do.
        /// </summary>
        public StateButtonTool(string key, string optionSetKey) : base(key) { }

        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                Sync();
                base.OnClick();
            }
        }

        internal override void OnClick()
        {
            Checked = !Checked;
        }

        internal override void Show(ToolStripItem item)
        {
            base.Show(item);
            var menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.Checked = _checked;
            }
            var button = item as ToolStripButton;
            if (button != null)
            {
                button.Checked = _checked;
            }
        }
    }

    /// <summary>
    /// A drop-down list of its ValueList; a new Value, chosen or set from code, raises ToolValueChanged.
    /// </summary>
    public class ComboBoxTool : ToolBase
    {
        private ValueList _valueList = new ValueList(0);
        private object _value;

        public ComboBoxTool(string key) : base(key) { }

        public ValueList ValueList
        {
            get { return _valueList; }
            set { _valueList = value; Sync(); }
        }

        public object Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value))
                {
                    return;
                }
                _value = value;
                Sync();
                if (Manager != null)
                {
                    Manager.OnToolValueChanged(this);
                }
            }
        }

        internal override IEnumerable<ToolStripItem> CreateItems(bool inMenu, int width)
        {
            var combo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Width = Math.Max(60, width > 0 ? width : SharedProps.Width);
            combo.SelectedIndexChanged += (sender, e) =>
            {
                if (combo.SelectedIndex >= 0)
                {
                    Value = _valueList.ValueListItems[combo.SelectedIndex].DataValue;
                }
            };
            return WithCaption(combo);
        }

        internal override void Show(ToolStripItem item)
        {
            base.Show(item);
            var combo = item as ToolStripComboBox;
            if (combo == null)
            {
                return;
            }
            List<ValueListItem> items = _valueList.ValueListItems;
            if (combo.Items.Count != items.Count)
            {
                combo.Items.Clear();
                combo.Items.AddRange(items.ToArray());
            }
            combo.SelectedIndex = items.FindIndex(i => Equals(i.DataValue, _value));
        }
    }

    /// <summary>
    /// Shows the control of the docking form named by ControlName, with the caption before it.
    /// </summary>
    public class ControlContainerTool : ToolBase
    {
        public ControlContainerTool(string key) : base(key) { }

        public string ControlName { get; set; }

        internal override IEnumerable<ToolStripItem> CreateItems(bool inMenu, int width)
        {
            Control container = Manager.DockWithinContainer;
            Control control = container == null ? null : container.Controls.Find(ControlName, true).FirstOrDefault();
            return WithCaption(control == null ? null : new ControlHost(control));
        }

        /// <summary>
        /// Keeps the hosted control at the size the form gave it.
        /// </summary>
        internal sealed class ControlHost : ToolStripControlHost
        {
            private readonly Size _size;

            public ControlHost(Control control) : base(control)
            {
                // Its finalizer would dispose the form's control.
                GC.SuppressFinalize(this);
                _size = control.Size;
                // Mono docks an up-down's text box under its spin buttons, which hide right-aligned text.
                if (control is UpDownBase)
                {
                    control.Controls.OfType<TextBox>().First().BringToFront();
                }
            }

            public override Size GetPreferredSize(Size constrainingSize)
            {
                return _size;
            }
        }
    }

    /// <summary>
    /// A menu of its Tools; BeforeToolDropdown is raised each time it opens, and it is rebuilt then.
    /// </summary>
    public class PopupMenuTool : ToolBase
    {
        private readonly KeyedList<ToolBase> _tools = new KeyedList<ToolBase>(t => t.Key);
        private readonly PopupMenuSettings _settings = new PopupMenuSettings();

        public PopupMenuTool(string key) : base(key) { }

        public KeyedList<ToolBase> Tools => _tools;
        public PopupMenuSettings Settings => _settings;
        public DropDownArrowStyle DropDownArrowStyle { get; set; }

        internal override IEnumerable<ToolStripItem> CreateItems(bool inMenu, int width)
        {
            yield return inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
        }
    }

    public class PopupMenuSettings
    {
        /// <summary>
        /// IsSideStripVisible is only stored; menus here never show a side strip, unlike the
        /// library's popup menus.
        /// </summary>
        public DefaultableBoolean IsSideStripVisible { get; set; }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; }
    }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; }
    }

    /// <summary>
    /// These arguments have no Cancel here, so a handler cannot stop a menu from opening, whereas
    /// the library's arguments can cancel the dropdown.
    /// </summary>
    public class BeforeToolDropdownEventArgs : EventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public enum ToolbarStyle { Office2003, WindowsXP }
    public enum DockedPosition { Top, Bottom, Left, Right }
    public enum ToolDisplayStyle { ImageAndText, ImageOnlyOnToolbars, TextOnlyAlways }
    public enum StateButtonMenuDisplayStyle { DisplayCheckmark }
    public enum DropDownArrowStyle { None, Standard }
}
