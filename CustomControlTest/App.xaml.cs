using System.Windows;

namespace CustomControlTest
{
    public partial class App : Application
    {
    }
}
