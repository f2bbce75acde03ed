/*
 * Converts in both directions between an enum value and a bool, with the converter parameter
 * naming one member. Convert returns true when the value equals that member, and ConvertBack turns
 * true back into it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dorlaren.xSyncUILib.UI
{
    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            // Parse throws for an unknown name, and both int casts need an int-based enum. For a
            // value of Mode.B, the parameter "B" gives true and "A" gives false.
            if ((int)Enum.Parse(value.GetType(), parameterString) == (int)value)
                return true;

            return false;

        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            // False returns UnsetValue, so unchecking one option writes nothing back to the
            // source.
            if ((bool)value == false)
                return DependencyProperty.UnsetValue;

            return Enum.Parse(targetType, parameterString);
        }
    }
}
