/*
 * Defines a holder class with one string field, and a user control that, after loading its markup,
 * reads Prop from a SampleWindow parent if there is one.
 */
using System.Windows;
using System.Windows.Controls;

namespace WbLinkInterfaceNet8.Sample
{
    internal class SampleProp
    {
        internal string coucou = "zzz";
    }

    /// <summary>
    /// Logique d'interaction pour SampleUc1.xaml
    /// </summary>
    public partial class SampleUc1 : UserControl
    {
        public SampleUc1()
        {
            InitializeComponent();
            SampleProp? prop = (this.Parent as SampleWindow)?.Prop;
        }
    }
}
