using System.Windows;
using DevExpress.Xpf.Editors.Filtering;

namespace DXSample
{
    /// <summary>
    /// Окно редактора фильтра таблицы каналов
    /// </summary>
    public partial class FilterWindow : Window
    {
        readonly FilterControl filterControl;

        public FilterWindow(FilterControl filterControl)
        {
            InitializeComponent();
            this.filterControl = filterControl;
        }

        //применяем фильтр к таблице и закрываем окно (Отмена закрывает окно без применения)
        void OkButton_Click(object sender, RoutedEventArgs e)
        {
            filterControl.ApplyFilter();
            Close();
        }
    }
}
