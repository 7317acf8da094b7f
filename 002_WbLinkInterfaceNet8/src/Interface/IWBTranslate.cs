/*
 * Contract for a control that supplies its own texts and refreshes them when the language changes.
 */
using System.Windows;

namespace WbLinkInterfaceNet8.Interface
{
    internal interface IWBTranslate
    {
        string GetText(string key);
        void UpdateLanguage();
    }
}
