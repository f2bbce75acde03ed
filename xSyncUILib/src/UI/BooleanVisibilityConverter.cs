using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dorlaren.xSyncUILib.UI
{
	/// <summary>
	/// IValueConverter that helps to convert between boolean and visibility.
	/// </summary>
	public class BooleanVisibilityConverter : IValueConverter
	{
		public bool FalseToCollapsed { get; set; }

		public bool Inverted { get; set; }

		public BooleanVisibilityConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool flag = false;

			// Check to see if the value passed in is a valid Boolean.
			if (parameter != null)
			{
				bool result = System.Convert.ToBoolean(parameter.ToString());

				if (System.Convert.ToBoolean(value.ToString()) == result)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
			else if (System.Convert.ToBoolean(value.ToString()))
			{
				flag = true;
			}
			else
			{
				flag = false;
			}

			// Check if the instance of the converter has had the Inversion parameter set
			// specifically if we're doing Visible=false instead of Collapsed=true
			if (Inverted)
			{
				flag = !flag;
			}

			// If we wanted a visibility enum returned...
			if (flag == true)
			{
				return Visibility.Visible;
			}
			else
			{
				if (FalseToCollapsed == true)
				{
					return Visibility.Collapsed;
				}
				else
				{
					return Visibility.Hidden;
				}
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
