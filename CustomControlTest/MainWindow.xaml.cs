/*
 * Code-behind for the main window: builds the XAML-defined content, then gives awrdsDataGrid1
 * three sample rows of anonymous objects.
 */
using System.Windows;

namespace CustomControlTest
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // This must follow InitializeComponent, which creates awrdsDataGrid1 from the XAML;
            // before that call the field is null.
            awrdsDataGrid1.DataSource = new[]
            {
                new { Name = "Best Picture", Year = 2019 },
                new { Name = "Best Director", Year = 2020 },
                new { Name = "Lifetime Achievement", Year = 2021 },
            };
        }
    }
}
