using System.Windows;

namespace WbLinkInterfaceNet8
{
    /// <summary>
    /// Logique d'interaction pour App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
