/*
 * Shows an element only while a bound enum equals the member named by the converter parameter, and
 * hides it otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Dorlaren.xSyncUILib.UI
{
    public class EnumVisibilityConverter : IValueConverter
    {
        public bool FalseToCollapsed { get; set; }

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            var enumStr = parameter as string;
            if (enumStr == null)
                return DependencyProperty.UnsetValue;

            if ((Enum.IsDefined(value.GetType(), value) == false))
                return DependencyProperty.UnsetValue;

            var enumVal = Enum.Parse(value.GetType(), enumStr);

            // Values are compared as ints. A mismatch gives Collapsed when FalseToCollapsed is
            // set, which frees the element's layout space, and Hidden otherwise, which keeps that
            // space.
            return ((int)enumVal == (int)value) ? Visibility.Visible : (FalseToCollapsed ? Visibility.Collapsed : Visibility.Hidden);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            var enumStr = parameter as string;
            if (enumStr == null)
                return DependencyProperty.UnsetValue;

            // Back-conversion reads the value as a bool: true yields the named member of
            // targetType, and false yields UnsetValue.
            var checkboxval = (bool)value;
            if (!checkboxval)
                return DependencyProperty.UnsetValue;

            return Enum.Parse(targetType, enumStr);
        }
    }
}
