/*
 * Reads localized strings from the assembly's Resources table, either in the current UI culture or
 * in a given one, and re-texts a WPF element tree for a language. SetLanguageText walks panels,
 * borders, tab controls and combo boxes recursively, and on leaf controls it uses each element's
 * Name as the resource key, so a control's name and its resource key must match.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using WbLinkInterfaceNet8.Interface;


namespace WbLinkInterfaceNet8.Helpers
{
    public static class ResourceHelpers
    {
        // Name of resouces files
        static private ResourceManager rm = new ResourceManager("WbLinkInterfaceNet8.Resources.Resources", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Reads CurrentUICulture at call time, so a culture change only affects lookups made after
        /// it; a key that is found in no culture, fallbacks included, gives null.
        /// </summary>
        public static string GetString(string key)
        {
            // Resource manager can resolve current culture
            return rm.GetString(key, CultureInfo.CurrentUICulture);
        }

        // Return texte to a specified language
        internal static string GetLanguageText(string key, CultureInfo cultureInfo)
        {
            // Takes the culture explicitly so a tree can be translated into a language other than
            // the current UI culture; the usual fallback to the parent and neutral cultures still
            // applies.
            return rm.GetString(key, cultureInfo);
        }

        // Set language text on a control and its children
        internal static void SetLanguageText(FrameworkElement control, CultureInfo cultureInfo)
        {
            // We need to check the type of item
            // with the appropriate type we can get sub items and we get language
            // and we can read language text into resource files
            
            // If control implements IWBTranslate then
            // directly call UpdateLanguage() method
            
            switch (control)
            {
                // Checked first, so a control that translates itself is not also walked by the
                // cases below, even if it is a Grid or another handled type; it is given no
                // culture argument.
                case IWBTranslate iwbControl:
                    iwbControl.UpdateLanguage();
                    break;

                case Grid grid:
                    foreach (FrameworkElement child in grid.Children)
                    {
                        SetLanguageText(child, cultureInfo);
                    }
                    break;

                case TextBlock textBlock:
                // These three names are skipped so the text they show at run time is kept; a key
                // missing from the resources sets the text to null, which shows as blank.
                if (textBlock.Name != "Filename" &&
                    textBlock.Name != "Pathname" &&
                    textBlock.Name != "Txt_info_1")
                    {
                        textBlock.Text = GetLanguageText(textBlock.Name, cultureInfo);
                    }
                    break;

                case Button button:
                    if (button.Name != "BtnOpenWorkingDir")
                    {
                        button.Content = GetLanguageText(button.Name, cultureInfo);
                    }
                    break;


                case ComboBox comboBox:
                    // The listed combo boxes keep their items. In the others every item must be a
                    // FrameworkElement, because the foreach casts each one, and ComboBoxItem
                    // entries are then translated by the case below.
                    if (comboBox.Name != "CmbSoc" &&
                        comboBox.Name != "CmbBookyear" &&
                        comboBox.Name != "cmb_period")
                    {
                        foreach (FrameworkElement child in comboBox.Items)
                        {
                            SetLanguageText(child, cultureInfo);
                        }
                    }
                    break;

                case ComboBoxItem comboBoxItem:
                    comboBoxItem.Content = GetLanguageText(comboBoxItem.Name, cultureInfo);
                    break;

                case StackPanel stackPanel:
                    foreach (FrameworkElement child in stackPanel.Children)
                    {
                        SetLanguageText(child, cultureInfo);
                    }
                    break;

                case CheckBox checkBox:
                    checkBox.Content = GetLanguageText(checkBox.Name, cultureInfo);
                    break;

                case Border border:
                // The four named borders are skipped whole, child included; any other border
                // passes its single child on only when that child is a FrameworkElement.
                if (border.Name != "Border1" &&
                    border.Name != "Border2" &&
                    border.Name != "Border3" &&
                    border.Name != "Border4")
                    {
                        if (border.Child is FrameworkElement feChild)
                        {
                            SetLanguageText(feChild, cultureInfo);
                        }
                    }
                    break;

                case TabControl tabControl:
                    foreach (FrameworkElement child in tabControl.Items)
                    {
                        SetLanguageText(child, cultureInfo);
                    }
                    break;

                case TabItem tabItem:
                    tabItem.Header = GetLanguageText(tabItem.Name, cultureInfo);
                    if (tabItem.Content is FrameworkElement childItem)
                    {
                        SetLanguageText(childItem, cultureInfo);
                    }
                    break;

                // Any other type, such as a TextBox, keeps its text, and its children, if it has
                // any, are not visited.
                default:
                    break;
            }
        }
    }
}
