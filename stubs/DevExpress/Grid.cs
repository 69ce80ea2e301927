// Заглушка вместо DevExpress.Xpf.Grid (коммерческая библиотека, здесь недоступна); это не DevExpress.
// Таблица показывает строки через ListView с GridView; строку фильтра хранит и сохраняет, но не применяет.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Editors.Filtering;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Grid
{
    public enum GridControlStringId
    {
        [Description("Filter Editor")]
        FilterWindowTitle
    }

    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Header { get; set; }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        // колонка по имени поля или по заголовку, иначе null
        public GridColumn this[string key]
        {
            get { return this.FirstOrDefault(c => c.FieldName == key || c.Header == key); }
        }
    }

    public class GridControl : ContentControl
    {
        readonly ListView list = new ListView();
        readonly GridColumnCollection columns = new GridColumnCollection();
        TableView view;

        public GridControl()
        {
            Content = list;
            ContextMenu = new ContextMenu();
            MenuItem filterItem = new MenuItem { Header = "Filter Editor..." };
            filterItem.Click += delegate { if (View != null) View.ShowFilterEditor(); };
            ContextMenu.Items.Add(filterItem);
        }

        public GridColumnCollection Columns
        {
            get { return columns; }
        }

        public TableView View
        {
            get { return view; }
            set { view = value; if (view != null) view.DataControl = this; }
        }

        public object ItemsSource
        {
            get { return list.ItemsSource; }
            set { list.ItemsSource = value as IEnumerable; }
        }

        public string FilterString { get; set; }

        public bool ShowLoadingPanel
        {
            // Only the wait cursor is set here; the DevExpress GridControl shows a loading panel
            // over its rows instead.
            get { return Cursor == Cursors.Wait; }
            set { Cursor = value ? Cursors.Wait : null; }
        }

        // все связанные строки видимы: групп и фильтрации нет
        public int VisibleRowCount
        {
            get { return Rows().Count(); }
        }

        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            return visibleIndex;
        }

        public bool IsGroupRowHandle(int rowHandle)
        {
            return false;
        }

        public object GetCellValue(int rowHandle, GridColumn column)
        {
            object row = Rows().ElementAt(rowHandle);
            PropertyDescriptor property = TypeDescriptor.GetProperties(row)[column.FieldName];
            return property == null ? null : property.GetValue(row);
        }

        public void SaveLayoutToXml(string path)
        {
            // Only the filter string is written; a DevExpress layout also keeps columns, sorting
            // and grouping.
            new XElement("Layout", new XElement("FilterString", FilterString)).Save(path);
        }

        public void RestoreLayoutFromXml(string path)
        {
            FilterString = (string)XElement.Load(path).Element("FilterString");
        }

        IEnumerable<object> Rows()
        {
            return (ItemsSource as IEnumerable ?? new object[0]).Cast<object>();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Columns are read once at initialization, so columns added later are not shown,
            // unlike DevExpress, which follows changes to the collection.
            GridView gridView = new GridView();
            foreach (GridColumn column in Columns)
            {
                gridView.Columns.Add(new GridViewColumn { Header = column.Header, DisplayMemberBinding = new Binding(column.FieldName) });
            }
            list.View = gridView;
        }
    }

    public delegate void FilterEditorEventHandler(object sender, FilterEditorEventArgs e);

    public class FilterEditorEventArgs : EventArgs
    {
        public FilterEditorEventArgs(FilterControl filterControl)
        {
            FilterControl = filterControl;
        }

        public FilterControl FilterControl { get; private set; }
        public bool Handled { get; set; }
    }

    public class TableView : FrameworkElement, IPrintableControl
    {
        public GridControl DataControl { get; internal set; }

        public event FilterEditorEventHandler FilterEditorCreated;

        // создает редактор фильтра; если обработчик его не забрал, показывает в своем окне
        public void ShowFilterEditor()
        {
            FilterEditorEventArgs e = new FilterEditorEventArgs(new FilterControl(DataControl));
            if (FilterEditorCreated != null) FilterEditorCreated(this, e);
            if (e.Handled) return;
            Window window = new Window { Title = XtraLocalizer<GridControlStringId>.Active.GetLocalizedString(GridControlStringId.FilterWindowTitle), Content = e.FilterControl, Width = 400, Height = 150, Owner = Window.GetWindow(DataControl) };
            // The window has no OK or Cancel buttons and applies the filter however it is closed,
            // unlike the DevExpress filter editor window.
            window.Closed += delegate { e.FilterControl.ApplyFilter(); };
            window.ShowDialog();
        }
    }
}
