/*
 * One-way binding converter that shows localized placeholder text in place of an empty password
 * and passes every other value through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class NonePasswordConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Only a string or null headed for a string target is affected; an int, or a
                // string bound to a non-string target, is returned as is.
                if ((value == null || value.GetType() == typeof(string)) && targetType == typeof(string))
                {
                    string val = value as string;
                    if (val == null || val == string.Empty || val == "")
                    {
                        return System.Windows.Application.Current.Resources["str_SettingDialog_ExternalDeviceSetting_Wivia_Password_None"] as string;
                    }
                    else
                    {
                        return value;
                    }
                }
                else
                {
                    return value;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported, so the binding must be one-way.
            throw new NotSupportedException();
        }
    }
}
