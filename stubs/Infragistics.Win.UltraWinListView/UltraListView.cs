// Replacement for the Infragistics UltraListView control (assembly Infragistics.Win.UltraWinListView,
// namespaces Infragistics.Win and Infragistics.Win.UltraWinListView), a commercial control that no
// registry serves. It holds only the types and members FormMain uses and is built on Windows
// Forms' own ListView: a details view with the main and sub-item columns in their visible order,
// groups by key, item colours from keyed appearances, and a check box per item whose change is
// first offered to ItemCheckStateChanging. Properties that only set looks are kept as values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised, RaisedSoft, InsetSoft }

    public class FontData
    {
        public float SizeInPoints;
    }

    public class Margins
    {
        public int Top;
    }

    public class Appearance
    {
        public Appearance() { }

        public Appearance(string key, int id)
        {
            Key = key;
        }

        public string Key;
        public Color BackColor = Color.Empty;
        public Color ForeColor = Color.Empty;
        public object Image;
        public FontData FontData = new FontData();
    }

    public class AppearancesCollection : List<Appearance>
    {
        public Appearance this[string key]
        {
            get { return Find(delegate(Appearance a) { return a.Key == key; }); }
        }
    }
}

namespace Infragistics.Win.UltraWinListView
{
    using Infragistics.Win;

    public enum UltraListViewStyle { List, Details, Icons, Thumbnails, Tiles }
    public enum SelectionType { Default, None, Single, Extended }
    public enum CheckBoxStyle { None, CheckBox, RadioButton }

    public delegate void ItemCheckStateChangingEventHandler(object sender, ItemCheckStateChangingEventArgs e);

    public class ItemCheckStateChangingEventArgs : EventArgs
    {
        private UltraListViewItem item;

        public ItemCheckStateChangingEventArgs(UltraListViewItem item)
        {
            this.item = item;
        }

        public UltraListViewItem Item { get { return item; } }

        public bool Cancel = false;
    }

    public class UltraListViewColumnBase
    {
        public Type DataType = typeof(string);
        public string Key = "";
        public string Text = "";
        public int VisiblePositionInDetailsView;
        public int Width = 60;
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase { }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn(string key)
        {
            Key = key;
        }
    }

    public class UltraListViewGroup
    {
        public string Key = "";
        public string Text = "";
        internal ListViewGroup Group;
    }

    public class UltraListViewGroupsCollection : List<UltraListViewGroup>
    {
        public UltraListViewGroup this[string key]
        {
            get { return Find(delegate(UltraListViewGroup g) { return g.Key == key; }); }
        }
    }

    public class UltraListViewSubItem
    {
        public object Value;
    }

    public class UltraListViewItem
    {
        private UltraListView owner;
        internal CheckState checkState = CheckState.Unchecked;
        private Dictionary<string, UltraListViewSubItem> subItems = new Dictionary<string, UltraListViewSubItem>();
        private UltraListViewGroup group;
        internal ListViewItem Item = new ListViewItem();
        internal bool StateSet;

        internal UltraListViewItem(UltraListView owner, string key)
        {
            this.owner = owner;
            Key = key;
            foreach (UltraListViewSubItemColumn column in owner.SubItemColumns)
                subItems[column.Key] = new UltraListViewSubItem();
        }

        public string Key;
        public object Value;
        public object Tag;
        public Appearance Appearance = new Appearance();

        public Dictionary<string, UltraListViewSubItem> SubItems { get { return subItems; } }

        public UltraListViewGroup Group
        {
            get { return group; }
            set
            {
                group = value;
                Item.Group = value == null ? null : value.Group;
            }
        }

        public CheckState CheckState
        {
            get { return checkState; }
            set
            {
                checkState = value;
                StateSet = true;
                owner.ShowCheck(this);
            }
        }

        /// <summary>
        /// Shows the value and sub-item values in the columns' visible order, with the colours.
        /// </summary>
        internal void Refresh(List<UltraListViewColumnBase> columns)
        {
            while (Item.SubItems.Count < columns.Count)
                Item.SubItems.Add("");
            for (int i = 0; i < columns.Count; i++)
            {
                object value = columns[i] == owner.MainColumn ? Value
                    : subItems.ContainsKey(columns[i].Key) ? subItems[columns[i].Key].Value : null;
                Item.SubItems[i].Text = value == null ? "" : value.ToString();
            }
            Item.ForeColor = Appearance.ForeColor;
            if (Appearance.BackColor != Color.Empty)
                Item.BackColor = Appearance.BackColor;
        }
    }

    public class UltraListViewItemsCollection : List<UltraListViewItem>
    {
        private UltraListView owner;

        internal UltraListViewItemsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public UltraListViewItem Add(string key)
        {
            UltraListViewItem item = new UltraListViewItem(owner, key);
            base.Add(item);
            owner.Show(item);
            return item;
        }

        public new void Clear()
        {
            base.Clear();
            owner.ClearShown();
        }
    }

    public class ItemSettings
    {
        public Appearance Appearance = new Appearance();
        public Image DefaultImage;
        public SelectionType SelectionType = SelectionType.Default;
    }

    public class ViewSettingsDetails
    {
        public bool AllowColumnMoving = true;
        public CheckBoxStyle CheckBoxStyle = CheckBoxStyle.None;
        public bool FullRowSelect;
    }

    public class UltraListView : UserControl, ISupportInitialize
    {
        private ListView listView = new ListView();
        private AppearancesCollection appearances = new AppearancesCollection();
        private UltraListViewGroupsCollection groups = new UltraListViewGroupsCollection();
        private List<UltraListViewSubItemColumn> subItemColumns = new List<UltraListViewSubItemColumn>();
        private UltraListViewMainColumn mainColumn = new UltraListViewMainColumn();
        private UltraListViewItemsCollection items;
        private List<UltraListViewColumnBase> columns = new List<UltraListViewColumnBase>();
        private bool showingCheck = false;

        public UltraListView()
        {
            items = new UltraListViewItemsCollection(this);
            listView.Dock = DockStyle.Fill;
            listView.ItemCheck += new ItemCheckEventHandler(listView_ItemCheck);
            listView.ItemChecked += new ItemCheckedEventHandler(listView_ItemChecked);
            Controls.Add(listView);
        }

        public event ItemCheckStateChangingEventHandler ItemCheckStateChanging;

        public AppearancesCollection Appearances { get { return appearances; } }
        public UltraListViewGroupsCollection Groups { get { return groups; } }
        public List<UltraListViewSubItemColumn> SubItemColumns { get { return subItemColumns; } }
        public UltraListViewMainColumn MainColumn { get { return mainColumn; } }
        public UltraListViewItemsCollection Items { get { return items; } }

        public new UIElementBorderStyle BorderStyle = UIElementBorderStyle.Default;
        public Margins GroupHeaderMargins = new Margins();
        public ItemSettings ItemSettings = new ItemSettings();
        public ViewSettingsDetails ViewSettingsDetails = new ViewSettingsDetails();
        public UltraListViewStyle View = UltraListViewStyle.Details;

        public void BeginInit() { }

        /// <summary>
        /// Lays out the columns, groups and view settings the designer has set.
        /// </summary>
        public void EndInit()
        {
            // Columns and groups reach the Windows Forms ListView only in this method, so ones
            // added to SubItemColumns or Groups after EndInit never show in this stub, whereas the
            // Infragistics control shows them when they are added.
            columns.Clear();
            columns.Add(mainColumn);
            columns.AddRange(subItemColumns.ToArray());
            columns.Sort(delegate(UltraListViewColumnBase a, UltraListViewColumnBase b)
            {
                return a.VisiblePositionInDetailsView.CompareTo(b.VisiblePositionInDetailsView);
            });
            listView.Columns.Clear();
            foreach (UltraListViewColumnBase column in columns)
                listView.Columns.Add(column.Key, column.Text, column.Width);

            listView.Groups.Clear();
            foreach (UltraListViewGroup group in groups)
            {
                group.Group = new ListViewGroup(group.Key, group.Text);
                listView.Groups.Add(group.Group);
            }

            // Only Details maps to a details view; Icons, Thumbnails and Tiles all show as a plain
            // Windows Forms list here, while the Infragistics control draws each as its own view.
            listView.View = View == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : System.Windows.Forms.View.List;
            // CheckBoxStyle.RadioButton gives ordinary check boxes here, not the radio buttons the
            // Infragistics control shows.
            listView.CheckBoxes = ViewSettingsDetails.CheckBoxStyle != CheckBoxStyle.None;
            listView.FullRowSelect = ViewSettingsDetails.FullRowSelect;
            listView.AllowColumnReorder = ViewSettingsDetails.AllowColumnMoving;
            if (ItemSettings.Appearance.FontData.SizeInPoints > 0)
                listView.Font = new System.Drawing.Font(Font.FontFamily, ItemSettings.Appearance.FontData.SizeInPoints);
        }

        public void BeginUpdate()
        {
            listView.BeginUpdate();
        }

        public void EndUpdate(bool invalidate)
        {
            foreach (UltraListViewItem item in items)
                item.Refresh(columns);
            listView.EndUpdate();
            if (invalidate)
                listView.Invalidate();
        }

        internal void Show(UltraListViewItem item)
        {
            item.Refresh(columns);
            listView.Items.Add(item.Item);
            ShowCheck(item);
        }

        internal void ClearShown()
        {
            listView.Items.Clear();
        }

        internal void ShowCheck(UltraListViewItem item)
        {
            showingCheck = true;
            item.Item.Checked = item.CheckState == CheckState.Checked;
            showingCheck = false;
        }

        /// <summary>
        /// A user's check change is offered to ItemCheckStateChanging first; a handler that sets
        /// the item to another state keeps that state instead, and one that cancels keeps the old.
        /// </summary>
        private void listView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (showingCheck)
                return;
            UltraListViewItem item = items.Find(delegate(UltraListViewItem i) { return i.Item == listView.Items[e.Index]; });
            item.StateSet = false;
            ItemCheckStateChangingEventArgs args = new ItemCheckStateChangingEventArgs(item);
            if (ItemCheckStateChanging != null)
                ItemCheckStateChanging(this, args);
            if (!item.StateSet && !args.Cancel)
                item.checkState = e.NewValue;
            e.NewValue = item.CheckState == CheckState.Checked ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Shows the item's state again where the ListView took the user's change anyway (Mono's
        /// ListView does not honour a changed NewValue).
        /// </summary>
        private void listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UltraListViewItem item = items.Find(delegate(UltraListViewItem i) { return i.Item == e.Item; });
            if (!showingCheck && item != null && e.Item.Checked != (item.CheckState == CheckState.Checked))
                ShowCheck(item);
        }
    }
}
