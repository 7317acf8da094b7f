/*
 * Lets the user pick one folder from the list passed in, in a modal window that shows the entries
 * sorted ascending. OK stores the selected item's text in SelectedFolder and closes with
 * DialogResult true. Pressing OK with nothing selected only shows a prompt and keeps the dialog
 * open. Cancel closes with false and leaves SelectedFolder null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FensaRia;

namespace WbLinkInterfaceNet8.View.Popup
{
    /// <summary>
    /// Logique d'interaction pour PopupFolder.xaml
    /// </summary>
    public partial class PopupFolder : Window
    {
        public string SelectedFolder { get; private set; }

        public PopupFolder(List<string> listFolder)
        {
            InitializeComponent();
            // An empty property name sorts the strings by their own value. The sort applies to the
            // list's view, so the caller's list keeps its order.
            FolderListBox.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("", System.ComponentModel.ListSortDirection.Ascending));
            this.FolderListBox.ItemsSource = listFolder;
        }

        private void Selection_button(object sender, RoutedEventArgs e)
        {
            if (this.FolderListBox.SelectedItem != null)
            {
                // SelectedItem is the item itself, not a position, so the sorting does not change
                // which folder is returned.
                SelectedFolder = this.FolderListBox.SelectedItem.ToString();
                this.DialogResult = true;
                this.Close();
            }
            else
            {
                WbLinkInterfaceNet8.View.Popup.CenterMessageBox.ShowMessage("Please select a folder.", null, MessageBoxButton.OK);
            }
        }
        
        private void Cancel(object sender, RoutedEventArgs e)
        {
            // Callers tell Cancel from OK by DialogResult false.
            this.DialogResult = false;
            this.Close();
        }
    }
}
