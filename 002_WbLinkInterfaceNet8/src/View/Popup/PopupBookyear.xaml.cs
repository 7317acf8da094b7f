/*
 * Lets the user pick one bookyear from the list passed in, in a modal window. OK stores the
 * selected item's text in SelectedBookyear and closes with DialogResult true. Pressing OK with
 * nothing selected only shows a prompt and keeps the dialog open. Cancel closes with false and
 * leaves SelectedBookyear null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FensaRia;

namespace WbLinkInterfaceNet8.View.Popup
{
    /// <summary>
    /// Logique d'interaction pour PopupBookyear.xaml
    /// </summary>
    public partial class PopupBookyear : Window
    {
        public string SelectedBookyear { get; private set; }
        public PopupBookyear(List<string> listFolder)
        {
            InitializeComponent();
            this.BookyearListBox.ItemsSource = listFolder;
        }

        private void Selection_button(object sender, RoutedEventArgs e)
        {
            if (this.BookyearListBox.SelectedItem != null)
            {
                // The selected item's ToString is stored, so callers get the text shown in the
                // list.
                SelectedBookyear = this.BookyearListBox.SelectedItem.ToString();
                this.DialogResult = true;
                this.Close();
            }
            else
            {
                // Shown with no caption, and the dialog stays open so the user can still choose or
                // cancel.
                WbLinkInterfaceNet8.View.Popup.CenterMessageBox.ShowMessage("Please select a bookyear.", null, MessageBoxButton.OK);
            }
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
