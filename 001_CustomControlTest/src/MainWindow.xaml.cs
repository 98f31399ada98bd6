using System.Windows;

namespace CustomControlTest
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Builds awrdsDataGrid1 from the XAML; the field is null before this call.
            InitializeComponent();
        }
    }
}
