/*
 * Shows a modal message box whose title, icon, button set and button labels come from the caller
 * and the owner window, and reports which button was pressed. A static ShowMessage builds the
 * window and then blocks in ShowDialog. The constructor fills the text and title, lays out the
 * visible buttons, sets the icon and focuses the default button. Each click handler stores its
 * answer in _result and then sets DialogResult, which closes the window. The closing handler
 * refuses any close while _result is still None, so the title-bar close button does nothing. The
 * caller reads _result once ShowDialog returns.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using WbLinkInterfaceNet8.Helpers;
using System.Globalization;

namespace WbLinkInterfaceNet8.View.Popup
{
    public partial class CenterMessageBox : Window
    {
        /// <summary>
        /// Answer handed back to the caller; it stays None until a button is clicked, and while it
        /// is None the window refuses to close.
        /// </summary>
        MessageBoxResult _result;
        /// <summary>
        /// Culture taken from the owner's parameters, used to look up the four button labels.
        /// </summary>
        CultureInfo _cultureInfoUsed;

        public CenterMessageBox(MainWindow owner, string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultButton = MessageBoxResult.None)
        {
            InitializeComponent();
            // Hooked in the constructor, before the window can be shown, so every close attempt
            // passes through the None check.
            Closing += Prevent_Closing;
            Icon = owner.Icon;
            // Must be read before UpdateButton below, which looks up the labels in this culture.
            _cultureInfoUsed = owner.Parameters.CultureInfoUsed;

            // Display text
            if (!string.IsNullOrEmpty(message))
            {
                // A null or empty message leaves the text block as the XAML defines it.
                MessageText.Text = message;
            }
            if (!string.IsNullOrEmpty(caption))
            {
                Title = caption;
            }
            else
            {
                // With no caption, the box borrows the owner's title.
                Title = owner.Title;
            }

            // Other properties
            _result = MessageBoxResult.None;
            Owner = owner;

            // Configure the message box
            UpdateButton(button);
            UpdateImage(icon);
            // Runs after UpdateButton because it only focuses a button that the chosen layout has
            // made visible.
            SetFocusOnDefaultButton(defaultButton);
        }

        /// <summary>
        /// Uses the application's main window as owner, so that window must exist and be a
        /// MainWindow, or construction fails.
        /// </summary>
        public CenterMessageBox(string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultButton = MessageBoxResult.None) : this((MainWindow)Application.Current.MainWindow, message, caption, button, icon, defaultButton)
        {
        }

        #region Private
        /// <summary>
        /// Cancels the close while no answer is set, so only the four button handlers, which set
        /// _result first, can end the dialog.
        /// </summary>
        private void Prevent_Closing(object sender, CancelEventArgs e)
        {
            if (_result == MessageBoxResult.None)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Gives keyboard focus to the requested button if it is visible. None, or a button the
        /// layout hid (Cancel with YesNo, for example), leaves focus unchanged.
        /// </summary>
        private void SetFocusOnDefaultButton(MessageBoxResult defaultButton)
        {
            switch (defaultButton)
            {
                case MessageBoxResult.OK:
                    if (OkButton.Visibility == Visibility.Visible) OkButton.Focus();
                    break;

                case MessageBoxResult.Yes:
                    if (YesButton.Visibility == Visibility.Visible) YesButton.Focus();
                    break;

                case MessageBoxResult.No:
                    if (NoButton.Visibility == Visibility.Visible) NoButton.Focus();
                    break;

                case MessageBoxResult.Cancel:
                    if (CancelButton.Visibility == Visibility.Visible) CancelButton.Focus();
                    break;
            }
        }

        /// <summary>
        /// Maps the four icon kinds to system icons. Enum aliases such as Hand or Exclamation share
        /// these values and land in the same cases.
        /// </summary>
        private void UpdateImage(MessageBoxImage icon)
        {
            switch (icon)
            {
                case MessageBoxImage.Error:
                    ImageIcon.Source = IconHelper.GetSystemIconAsImageSource(System.Drawing.SystemIcons.Error);
                    break;

                case MessageBoxImage.Information:
                    ImageIcon.Source = IconHelper.GetSystemIconAsImageSource(System.Drawing.SystemIcons.Information);
                    break;

                case MessageBoxImage.Warning:
                    ImageIcon.Source = IconHelper.GetSystemIconAsImageSource(System.Drawing.SystemIcons.Warning);
                    break;

                case MessageBoxImage.Question:
                    ImageIcon.Source = IconHelper.GetSystemIconAsImageSource(System.Drawing.SystemIcons.Question);
                    break;

                // No icon: hide the image and let the text start at column 1 and span 7 columns,
                // taking the space the icon would use.
                default:
                    ImageIcon.Source = null;
                    ImageIcon.Visibility = Visibility.Hidden;
                    Grid.SetColumn(MessageText, 1);
                    Grid.SetColumnSpan(MessageText, 7);
                    break;
            }
        }

        /// <summary>
        /// Labels all four buttons and hides them, then shows only the ones the button set needs,
        /// right-aligned. The last button always sits in column 7 and the others step left by two
        /// columns (YesNoCancel: 3, 5, 7).
        /// </summary>
        private void UpdateButton(MessageBoxButton button)
        {
            OkButton.Content = ResourceHelpers.GetLanguageText("btnOk", _cultureInfoUsed);
            CancelButton.Content = ResourceHelpers.GetLanguageText("btnCancel", _cultureInfoUsed);
            YesButton.Content = ResourceHelpers.GetLanguageText("btnYes", _cultureInfoUsed);
            NoButton.Content = ResourceHelpers.GetLanguageText("btnNo", _cultureInfoUsed);

            OkButton.Visibility = Visibility.Hidden;
            CancelButton.Visibility = Visibility.Hidden;
            YesButton.Visibility = Visibility.Hidden;
            NoButton.Visibility = Visibility.Hidden;

            switch (button)
            {
                case MessageBoxButton.OK:
                    Grid.SetColumn(OkButton, 7);
                    OkButton.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButton.OKCancel:
                    Grid.SetColumn(OkButton, 5);
                    Grid.SetColumn(CancelButton, 7);
                    OkButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButton.YesNo:
                    Grid.SetColumn(YesButton, 5);
                    Grid.SetColumn(NoButton, 7);
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButton.YesNoCancel:
                    Grid.SetColumn(YesButton, 3);
                    Grid.SetColumn(NoButton, 5);
                    Grid.SetColumn(CancelButton, 7);
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    break;

                default:
                    // An undefined button value makes the constructor throw before the window is
                    // ever shown.
                    throw new ArgumentOutOfRangeException(nameof(button), button, null);
            }
        }

        /// <summary>
        /// Opens the box as a modal dialog, blocking until a button closes it.
        /// </summary>
        private void Show()
        {
            ShowDialog();
        }
        #endregion Private

        #region Public
        /// <summary>
        /// Builds the box on the application's main window, blocks until a button is clicked and
        /// returns that button's answer. DialogResult is true for every button, so only _result
        /// tells the answers apart.
        /// </summary>
        internal static MessageBoxResult ShowMessage(string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultButton = MessageBoxResult.None)
        {
            CenterMessageBox messageBox = new CenterMessageBox(message, caption, button, icon, defaultButton);
            messageBox.ShowDialog();

            return messageBox._result;
        }

        /// <summary>
        /// Same as above, but with an explicit owner whose icon, title and culture the box takes.
        /// </summary>
        internal static MessageBoxResult ShowMessage(MainWindow owner, string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultButton = MessageBoxResult.None)
        {
            CenterMessageBox messageBox = new CenterMessageBox(owner, message, caption, button, icon, defaultButton);
            messageBox.ShowDialog();

            return messageBox._result;
        }

        #endregion Public

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // _result must be set before DialogResult, because setting DialogResult closes the
            // window and Prevent_Closing would cancel that close if _result were still None.
            _result = MessageBoxResult.OK;
            DialogResult = true;
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            // Same order as OkButton_Click, answering Yes.
            _result = MessageBoxResult.Yes;
            DialogResult = true;
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            _result = MessageBoxResult.No;
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel is an answer like the others and still sets DialogResult to true, so the
            // close goes through.
            _result = MessageBoxResult.Cancel;
            DialogResult = true;
        }
    }
}
