/*
 * Negates a bool in both binding directions.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Dorlaren.xSyncUILib.UI
{
	public class BooleanToInvertedBooleanConverter : IValueConverter
	{
		public BooleanToInvertedBooleanConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Anything that is not a bool, including null, becomes false rather than passing
			// through.
			if (value is bool)
			{
				return !(bool)value;
			}
			return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is bool)
			{
				return !(bool)value;
			}
			return false;
		}
	}
}
