// Заглушка вместо DevExpress.Xpf.Printing (коммерческая библиотека, здесь недоступна); это не DevExpress.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Printing
{
    public interface IPrintableControl
    {
    }

    // печатает таблицу представления через стандартный PrintDialog, без предпросмотра
    public class PrintableControlLink
    {
        readonly IPrintableControl control;

        public PrintableControlLink(IPrintableControl control)
        {
            this.control = control;
        }

        public void ShowPrintPreviewDialog(Window owner)
        {
            GridControl grid = ((TableView)control).DataControl;
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == true) dialog.PrintVisual(grid, owner.Title);
        }
    }
}
