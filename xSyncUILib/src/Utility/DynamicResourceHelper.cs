/*
 * Points an element's dependency property at a resource key from code, setting the value that a
 * DynamicResourceExtension provides.
 */
using System.Windows;

namespace Dorlaren.xSyncUILib.Utility
{
    public static class DynamicResourceHelper
    {
        public static void SetDynamicResource(string key, FrameworkElement element, DependencyProperty property)
        {
            var ext = new DynamicResourceExtension(key);
            element.SetValue(property, ext.ProvideValue(new ServiceProviderForDynamicResource()));
        }
    }
}
