/*
 * A TreeViewItem that also carries a string Key alongside its header.
 */
using System.Windows.Controls;


namespace WbLinkInterfaceNet8.Model
{
    internal class ResolutionTreeViewCustom : TreeViewItem
    {
        public string Key { get; set; }
    }
}
