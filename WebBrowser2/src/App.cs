using System.Windows;
using System.Windows.Controls;

namespace WebBrowser2
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
