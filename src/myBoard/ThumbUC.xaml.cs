using System.Windows.Controls;

namespace myBoard
{
    public partial class ThumbUC : UserControl
    {
        public ThumbUC()
        {
            InitializeComponent();
        }
    }

}
