// Заглушка вместо DevExpress.Xpf.NavBar (коммерческая библиотека, здесь недоступна); это не DevExpress.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.NavBar
{
    public class NavBarControl : ItemsControl
    {
    }

    // группа: заголовок и под ним ее элементы
    public class NavBarGroup : HeaderedItemsControl
    {
        /// <summary>
        /// Groups here cannot be collapsed, unlike the DevExpress NavBarGroup, which expands and
        /// collapses.
        /// </summary>
        public NavBarGroup()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            panel.AppendChild(header);
            panel.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            Template = new ControlTemplate(typeof(NavBarGroup)) { VisualTree = panel };
        }
    }

    public class NavBarItem : Button
    {
    }
}
