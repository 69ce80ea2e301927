// Заглушка вместо DevExpress.Xpf.Editors (коммерческая библиотека, здесь недоступна); это не DevExpress.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Editors
{
    // числовое поле: значение берется из текста и ограничивается MinValue..MaxValue
    public class SpinEdit : TextBox
    {
        /// <summary>
        /// A plain text box with no spin buttons, unlike the DevExpress SpinEdit, which has them.
        /// </summary>
        public SpinEdit()
        {
            MinValue = decimal.MinValue;
            MaxValue = decimal.MaxValue;
            Text = "0";
        }

        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }

        public decimal Value
        {
            get
            {
                decimal value;
                if (!decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value)) value = 0;
                return Math.Min(Math.Max(decimal.Truncate(value), MinValue), MaxValue);
            }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }
    }

    public class ListBoxEdit : ListBox
    {
        public event RoutedEventHandler SelectedIndexChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }
    }
}

namespace DevExpress.Xpf.Editors.Filtering
{
    // правит строку фильтра той таблицы, для которой создан
    public class FilterControl : TextBox
    {
        readonly GridControl grid;

        /// <summary>
        /// The filter is edited here as raw text, unlike the DevExpress FilterControl, which builds
        /// conditions as a visual tree.
        /// </summary>
        public FilterControl(GridControl grid)
        {
            this.grid = grid;
            Text = grid.FilterString;
        }

        public void ApplyFilter()
        {
            grid.FilterString = Text;
        }
    }
}
