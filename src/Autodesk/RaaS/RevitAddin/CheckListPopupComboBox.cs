using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>
    /// One entry of the views list: a 3D view, shown by its name.
    /// </summary>
    internal class CheckedListBoxItem
    {
        internal CheckedListBoxItem(string name, int id, bool isSolarStudy)
        {
            Name = name;
            Id = id;
            IsSolarStudy = isSolarStudy;
        }

        internal string Name { get; private set; }
        internal int Id { get; private set; }
        internal bool IsSolarStudy { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A combo box whose drop-down is a checked list: entry 0 checks or unchecks all the views, the
    /// entries after it are the views. The box shows what is checked.
    /// </summary>
    internal class CheckListPopupComboBox : ComboBox
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int MaxVisibleItems = 10;
        private const int NoViewId = -1;

        private readonly CheckedListBox _list = new CheckedListBox();
        private readonly ToolStripControlHost _host;
        private readonly ToolStripDropDown _dropDown = new ToolStripDropDown();
        private readonly int _capacity;
        private bool _checkingAll = false;

        /// <summary>
        /// Raised when the drop-down list closes.
        /// </summary>
        internal event ToolStripDropDownClosedEventHandler ComboBoxDropDownClosed;

        /// <param name="capacity">The number of views the list is sized for.</param>
        internal CheckListPopupComboBox(int capacity)
        {
            _capacity = capacity;
            _list.CheckOnClick = true;
            _list.BorderStyle = BorderStyle.None;
            _list.ItemCheck += List_ItemCheck;
            _host = new ToolStripControlHost(_list);
            _host.AutoSize = false;
            _host.ControlAlign = System.Drawing.ContentAlignment.TopLeft;
            _host.Margin = Padding.Empty;
            _host.Padding = Padding.Empty;
            _dropDown.Padding = Padding.Empty;
            _dropDown.Items.Add(_host);
            _dropDown.Closed += DropDown_Closed;
        }

        /// <summary>
        /// The number of checked views.
        /// </summary>
        internal int CheckedItemsCount
        {
            get { return CheckedViews().Count(); }
        }

        /// <summary>
        /// The id of the checked view; -1 when no view is checked.
        /// </summary>
        internal int SingleCheckedItemId
        {
            get
            {
                CheckedListBoxItem item = CheckedViews().FirstOrDefault();
                return item == null ? NoViewId : item.Id;
            }
        }

        /// <summary>
        /// Fills the list: the "All" entry, then the views.
        /// </summary>
        internal void AddItems(CheckedListBoxItem[] items, string allText)
        {
            _list.Items.Clear();
            _list.Items.Add(allText);
            _list.Items.AddRange(items);
            UpdateText();
        }

        /// <summary>
        /// Checks entry i; entry 0 checks all the views.
        /// </summary>
        internal void SetItemChecked(int i)
        {
            _list.SetItemChecked(i, true);
            UpdateText();
        }

        /// <summary>
        /// Leaves only the first checked view checked.
        /// </summary>
        internal void CheckDefaultItemFromCheckedSet()
        {
            CheckedListBoxItem kept = CheckedViews().FirstOrDefault();
            for (int i = 1; i < _list.Items.Count; i++)
            {
                if (_list.Items[i] != kept)
                    _list.SetItemChecked(i, false);
            }
            UpdateText();
        }

        /// <summary>
        /// Gives the ids of the checked views and whether each is a solar study.
        /// </summary>
        internal void GetSelectedItemIdsProperties(ref List<int> ids, ref List<bool> isSolarStudy)
        {
            foreach (CheckedListBoxItem item in CheckedViews())
            {
                ids.Add(item.Id);
                isSolarStudy.Add(item.IsSolarStudy);
            }
        }

        /// <summary>
        /// A click on the box opens the checked list in place of the combo box's own list.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
            {
                Focus();
                _list.Font = Font;
                _host.Size = _list.Size = new System.Drawing.Size(
                    Width, _list.ItemHeight * Math.Min(_capacity + 1, MaxVisibleItems) + 4);
                _dropDown.Show(this, 0, Height);
                return;
            }
            base.WndProc(ref m);
        }

        private IEnumerable<CheckedListBoxItem> CheckedViews()
        {
            return _list.CheckedItems.OfType<CheckedListBoxItem>();
        }

        /// <summary>
        /// Checking "All" checks every view and unchecking it unchecks them; "All" is checked
        /// exactly when every view is.
        /// </summary>
        private void List_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_checkingAll)
                return;
            _checkingAll = true;
            bool isChecked = e.NewValue == CheckState.Checked;
            if (e.Index == 0)
            {
                for (int i = 1; i < _list.Items.Count; i++)
                    _list.SetItemChecked(i, isChecked);
            }
            else
            {
                bool allChecked = isChecked;
                for (int i = 1; i < _list.Items.Count && allChecked; i++)
                    allChecked = i == e.Index || _list.GetItemChecked(i);
                _list.SetItemChecked(0, allChecked);
            }
            _checkingAll = false;
        }

        private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            UpdateText();
            if (ComboBoxDropDownClosed != null)
                ComboBoxDropDownClosed(this, e);
        }

        /// <summary>
        /// Shows "All" when every view is checked, else the names of the checked views.
        /// </summary>
        private void UpdateText()
        {
            string text = _list.GetItemChecked(0) ? _list.Items[0].ToString()
                : string.Join(", ", CheckedViews().Select(item => item.Name));
            Items.Clear();
            Items.Add(text);
            SelectedIndex = 0;
        }
    }
}
