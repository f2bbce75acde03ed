/*
 * Holds one combo-box entry as three change-notifying strings: an ID name, a display name and a
 * file name. Each is stored through SetProperty, so bound views are told of updates.
 */
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
	public class ComboItemViewModel : ViewModelBase
	{
		/// <summary>
		/// ID名のプロパティ
		/// </summary>
		private string _IdName;
		public string IdName
		{
			get { return _IdName; }
			set { SetProperty(ref _IdName, value); }
		}

		/// <summary>
		/// 表示名のプロパティ
		/// </summary>
		private string _ViewName;
		public string ViewName
		{
			get { return _ViewName; }
			set { SetProperty(ref _ViewName, value); }
		}

		/// <summary>
		/// ファイル名のプロパティ
		/// </summary>
		private string _FileName;
		public string FileName
		{
			get { return _FileName; }
			set { SetProperty(ref _FileName, value); }
		}

		public ComboItemViewModel(
			string idName,
			string viewName,
			string fileName
		)
		{
			IdName = idName;
			ViewName = viewName;
			FileName = fileName;
		}

		/// <summary>
		/// Makes a separate entry with the same three strings, so later edits to the copy leave
		/// this entry unchanged.
		/// </summary>
		public ComboItemViewModel Clone()
		{
			return new ComboItemViewModel(IdName, ViewName, FileName);
		}
	}
}
