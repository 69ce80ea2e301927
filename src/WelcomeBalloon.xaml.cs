using System.Windows.Controls;

namespace MySat
{
    /// <summary>
    /// Всплывающее сообщение в трее об изменениях на спутниках
    /// </summary>
    public partial class WelcomeBalloon : UserControl
    {
        public WelcomeBalloon()
        {
            InitializeComponent();
        }

        public string BalloonText
        {
            get { return textBlock.Text; }
            set { textBlock.Text = value; }
        }
    }
}
