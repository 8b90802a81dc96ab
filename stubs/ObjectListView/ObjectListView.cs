// Stand-in for ObjectListView, a list view library that can't be had here. It keeps what the
// program calls: a virtual list whose rows are the objects added, whose cells come from each
// column's AspectName and whose row image comes from the columns' ImageGetter. The designers'
// other properties are accepted and kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Gives a row's image: an image list index, an image key, or -1 for none.
    /// </summary>
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        public bool HeaderCheckBox { get; set; }
        public bool HeaderCheckBoxUpdatesRowCheckBoxes { get; set; }
        public int MaximumWidth { get; set; }
        public int ButtonMaxWidth { get; set; }
        public string HeaderImageKey { get; set; }
        public string ImageAspectName { get; set; }
        public string ToolTipText { get; set; }
        public bool FillsFreeSpace { get; set; }

        /// <summary>
        /// The field or property named by AspectName, as text; empty when the object has no such
        /// member.
        /// </summary>
        public string GetStringValue(object rowObject)
        {
            if (string.IsNullOrEmpty(AspectName) || rowObject == null)
            {
                return "";
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            PropertyInfo property = rowObject.GetType().GetProperty(AspectName, flags);
            FieldInfo field = rowObject.GetType().GetField(AspectName, flags);
            object value = property != null ? property.GetValue(rowObject, null) : field != null ? field.GetValue(rowObject) : null;
            return value == null ? "" : Convert.ToString(value);
        }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu,
            ModelDialog
        }

        private readonly List<object> objects = new List<object>();

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
            RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(OnRetrieveVirtualItem);
        }

        public List<OLVColumn> AllColumns { get; private set; }
        public Color AlternateRowBackColor { get; set; }
        public bool CellEditTabChangesRows { get; set; }
        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public int RowHeight { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public Color UnfocusedSelectedBackColor { get; set; }
        public Color UnfocusedSelectedForeColor { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }

        /// <summary>
        /// The object of the first selected row, or null.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return SelectedIndices.Count > 0 ? objects[SelectedIndices[0]] : null;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void AddObject(object modelObject)
        {
            objects.Add(modelObject);
            VirtualListSize = objects.Count;
            Invalidate();
        }

        public void ClearObjects()
        {
            SelectedIndices.Clear();
            objects.Clear();
            VirtualListSize = 0;
            Invalidate();
        }

        /// <summary>
        /// Redraws the object's row, so that it shows the object's current values.
        /// </summary>
        public void RefreshObject(object modelObject)
        {
            int index = objects.IndexOf(modelObject);
            if (index >= 0)
            {
                RedrawItems(index, index, false);
            }
        }

        /// <summary>
        /// Sizes each column to its header or to its widest cell. ListView's own measures its
        /// items, which a virtual list does not hold.
        /// </summary>
        public new void AutoResizeColumns(ColumnHeaderAutoResizeStyle headerAutoResize)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                int width = TextRenderer.MeasureText(Columns[i].Text, Font).Width;
                if (headerAutoResize == ColumnHeaderAutoResizeStyle.ColumnContent && column != null)
                {
                    width = 0;
                    foreach (object rowObject in objects)
                    {
                        width = Math.Max(width, TextRenderer.MeasureText(column.GetStringValue(rowObject), Font).Width);
                    }
                }
                Columns[i].Width = width;
            }
        }

        public int GetItemCount()
        {
            return objects.Count;
        }

        /// <summary>
        /// The row as the list shows it: one cell per column.
        /// </summary>
        private ListViewItem GetItem(int index)
        {
            object rowObject = objects[index];
            ListViewItem item = new ListViewItem();
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column == null ? "" : column.GetStringValue(rowObject);
                if (i == 0)
                {
                    item.Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
                object image = column == null || column.ImageGetter == null ? -1 : column.ImageGetter(rowObject);
                if (item.ImageIndex < 0 && item.ImageKey == "")
                {
                    if (image is string)
                    {
                        item.ImageKey = (string)image;
                    }
                    else if (image is int)
                    {
                        item.ImageIndex = (int)image;
                    }
                }
            }
            return item;
        }

        private void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = GetItem(e.ItemIndex);
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
