using System.Windows;
using System.Windows.Controls;

namespace WbLinkInterfaceNet8.Sample
{
    /// <summary>
    /// Logique d'interaction pour SampleUc2.xaml
    /// </summary>
    public partial class SampleUc2 : UserControl
    {
        /// <summary>
        /// The control has no logic of its own; its XAML holds an empty grid.
        /// </summary>
        public SampleUc2()
        {
            InitializeComponent();
        }
    }
}
