/*
 * Base for view models: setters call SetProperty, which writes the field and raises
 * PropertyChanged only when the value actually differs.
 */
namespace Dorlaren.xSyncUILib.UI
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected bool SetProperty<T>( ref T storage, T value, [CallerMemberName] string propertyName = null )
		{
			// object.Equals handles nulls and boxed values; an equal write returns false and
			// raises nothing.
			if ( object.Equals( storage, value ) )
				return false;

			storage = value;
			this.OnPropertyChanged( propertyName );

			return true;
		}

		protected void OnPropertyChanged( [CallerMemberName] string propertyName = null )
		{
			this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
		}
	}
}
