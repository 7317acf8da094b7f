/*
 * XAML markup extension that resolves its Key once, when the markup is processed, through
 * ResourceHelpers.GetString in the current UI culture, so later culture changes do not update the
 * value by themselves.
 */
using System;
using System.Windows.Markup;

namespace WbLinkInterfaceNet8.Helpers
{
    internal class LocExtension : MarkupExtension
    {
        public string Key { get; set; }

        public LocExtension(string key)
        {
            this.Key = key;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Get resource value for the key
            return ResourceHelpers.GetString(this.Key);
        }
    }
}
