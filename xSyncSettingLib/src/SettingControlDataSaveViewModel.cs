/*
 * Holds how long send and receive data history is kept and where each is saved, and exposes these
 * values to a settings view through change notifications. Each save location is a base kind (a
 * special user folder or Absolute) plus a path text. The SavePath properties combine the two on
 * every read. The kind setters rewrite the text when switching into or out of Absolute. Every
 * setter of the term, kind and text properties raises SettingChanged after notifying.
 * SetPreviousDataHistorySavePath snapshots both combined paths so a caller can later compare
 * against them.
 */
using System.Collections.Generic;
using System.IO;

using Dorlaren.xSyncUILib.UI;
using Dorlaren.xSyncSettingLib.Enum;
using Dorlaren.xSyncSettingLib.Utility;

namespace Dorlaren.xSyncSettingLib.UI
{
	public class SettingControlDataSaveViewModel : ViewModelBase
	{
		/// <summary>
		/// settringが変更された時に発生するイベント
		/// </summary>
		public event System.EventHandler SettingChanged;

		/// <summary>
		/// 送受信データ履歴保存期限一覧
		/// </summary>
		public List<SettingComboBoxItem> HistoryTermList { get; set; }

		/// <summary>
		/// 送受信データ履歴保存先基準一覧
		/// </summary>
		public List<SettingComboBoxItem> PathKindList { get; set; }

		/// <summary>送受信データ履歴保存期限</summary>
		private TermEnum _HistoryTerm = TermEnum.ThreeMonth;

		/// <summary>送信データ履歴保存先基準</summary>
		private PathKind _SendDataPathKind = PathKind.MyDocuments;

		/// <summary>受信データ履歴保存先基準</summary>
		private PathKind _ReceiveDataPathKind = PathKind.MyDocuments;

		/// <summary>送信データ履歴保存先パス</summary>
		private string _SendDataPathText = "xSync Classroom";

		/// <summary>受信データ履歴保存先パス</summary>
		private string _ReceiveDataPathText = "xSync Classroom";

		/// <summary>
		/// SettingChanged is raised unconditionally after SetProperty, so assigning the current
		/// term again still reports a change.
		/// </summary>
		public TermEnum HistoryTerm
		{
			get { return _HistoryTerm; }
			set
			{
				SetProperty(ref _HistoryTerm, value);
				SettingChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		/// <summary>送信データ履歴保存先基準プロパティ</summary>
		public PathKind SendDataPathKind
		{
			get { return _SendDataPathKind; }
			set
			{
				// Leaving Absolute turns a rooted text into a relative one. A text that is not
				// rooted is kept as it is.
				if (_SendDataPathKind == PathKind.Absolute && value != PathKind.Absolute)
				{
					if (Path.IsPathRooted(_SendDataPathText))
					{
						// No special folder matched, so only the root is removed. For example,
						// C:\Data\History has root C:\ and becomes Data\History;
						// \\server\share\History leaves \History, whose leading backslash is then
						// dropped.
						if (SettingUtility.SelectMatchSpecialFolder(_SendDataPathText) == PathKind.Absolute)
						{
							_SendDataPathText = _SendDataPathText.Replace(Path.GetPathRoot(_SendDataPathText), "");
							_SendDataPathText = (_SendDataPathText.StartsWith("\\")) ? _SendDataPathText.Substring(1) : _SendDataPathText;
						}
						else
						{
							// A folder kind matched, so the text becomes what
							// GetDifferenceFromSpecialFolder returns for it. The result is later
							// combined with the kind being assigned, which need not be the matched
							// one.
							_SendDataPathText = SettingUtility.GetDifferenceFromSpecialFolder(SettingUtility.SelectMatchSpecialFolder(_SendDataPathText), _SendDataPathText);
						}
						// The field was written directly, bypassing the SendDataPathText setter,
						// so the text change has to be announced here.
						OnPropertyChanged("SendDataPathText");
					}
				}
				else if (_SendDataPathKind != PathKind.Absolute && value == PathKind.Absolute)
				{
					// Entering Absolute reads the combined path before the kind changes, so it
					// still uses the old folder. For example, MyDocuments with xSync Classroom
					// becomes the full Documents path ending in xSync Classroom. Reading it after
					// SetProperty would yield only the bare text.
					_SendDataPathText = SendDataHistorySavePath;
					OnPropertyChanged("SendDataPathText");
				}
				SetProperty(ref _SendDataPathKind, value);
				// The combined path depends on the kind, so views bound to it are told to refresh
				// as well.
				OnPropertyChanged("SendDataHistorySavePath");
				SettingChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		/// <summary>受信データ履歴保存先基準プロパティ</summary>
		public PathKind ReceiveDataPathKind
		{
			get { return _ReceiveDataPathKind; }
			set
			{
				// Mirrors the SendDataPathKind setter step for step, using the receive fields and
				// property names.
				if (_ReceiveDataPathKind == PathKind.Absolute && value != PathKind.Absolute)
				{
					if (Path.IsPathRooted(_ReceiveDataPathText))
					{
						if (SettingUtility.SelectMatchSpecialFolder(_ReceiveDataPathText) == PathKind.Absolute)
						{
							_ReceiveDataPathText = _ReceiveDataPathText.Replace(Path.GetPathRoot(_ReceiveDataPathText), "");
							_ReceiveDataPathText = (_ReceiveDataPathText.StartsWith("\\")) ? _ReceiveDataPathText.Substring(1) : _ReceiveDataPathText;
						}
						else
						{
							_ReceiveDataPathText = SettingUtility.GetDifferenceFromSpecialFolder(SettingUtility.SelectMatchSpecialFolder(_ReceiveDataPathText), _ReceiveDataPathText);
						}
						OnPropertyChanged("ReceiveDataPathText");
					}
				}
				else if (_ReceiveDataPathKind != PathKind.Absolute && value == PathKind.Absolute)
				{
					_ReceiveDataPathText = ReceiveDataHistorySavePath;
					OnPropertyChanged("ReceiveDataPathText");
				}
				SetProperty(ref _ReceiveDataPathKind, value);
				OnPropertyChanged("ReceiveDataHistorySavePath");
				SettingChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		/// <summary>送信データ履歴保存先パスプロパティ</summary>
		public string SendDataPathText
		{
			get { return _SendDataPathText; }
			set
			{
				// A text change also changes the combined path, so both are announced before
				// SettingChanged.
				SetProperty(ref _SendDataPathText, value);
				OnPropertyChanged("SendDataHistorySavePath");
				SettingChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		/// <summary>送信データ履歴保存先</summary>
		public string SendDataHistorySavePath
		{
			get
			{
				// This local named Path hides System.IO.Path, which is why the calls below spell
				// out System.IO.Path.
				string Path = string.Empty;
				switch (SendDataPathKind)
				{
					case PathKind.UserProfile:
						// Path.Combine returns the second argument alone when it is rooted, so a
						// rooted text yields itself whatever the folder kind.
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), SendDataPathText);
						break;
					case PathKind.MyDocuments:
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), SendDataPathText);
						break;
					case PathKind.MyPictures:
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures), SendDataPathText);
						break;
					case PathKind.AppData:
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), SendDataPathText);
						break;
					case PathKind.Absolute:
					// Absolute, and any kind not listed above, uses the text unchanged as the full
					// path.
					default:
						Path = SendDataPathText;
						break;
				}
				return Path;
			}
		}
		/// <summary>受信データ履歴保存先パスプロパティ</summary>
		public string ReceiveDataPathText
		{
			get { return _ReceiveDataPathText; }
			set
			{
				SetProperty(ref _ReceiveDataPathText, value);
				OnPropertyChanged("ReceiveDataHistorySavePath");
				SettingChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		/// <summary>受信データ履歴保存先</summary>
		public string ReceiveDataHistorySavePath
		{
			get
			{
				string Path = string.Empty;
				// Uses the same mapping as SendDataHistorySavePath, applied to the receive kind
				// and text.
				switch (ReceiveDataPathKind)
				{
					case PathKind.UserProfile:
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ReceiveDataPathText);
						break;
					case PathKind.MyDocuments:
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ReceiveDataPathText);
						break;
					case PathKind.MyPictures:
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures), ReceiveDataPathText);
						break;
					case PathKind.AppData:
						Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), ReceiveDataPathText);
						break;
					case PathKind.Absolute:
					default:
						Path = ReceiveDataPathText;
						break;
				}
				return Path;
			}
		}

		/// <summary>データ履歴保存先パス（変更検知用）</summary>
		public string PreviousSendDataHistorySavePath { get; private set; }

		/// <summary>データ履歴保存先パス（変更検知用）</summary>
		public string PreviousReceiveDataHistorySavePath { get; private set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SettingControlDataSaveViewModel()
		{
			// Both lists read display strings from Application.Current resources, so the
			// application must exist when this is constructed. A missing key gives a null label.
			HistoryTermList = CreateHistoryTermItems();
			PathKindList = CreatePathKindItems();
		}

		/// <summary>
		/// データ履歴保存期限パス 複製
		/// </summary>
		internal SettingControlDataSaveViewModel Clone()
		{
			// The initializer runs the public setters in order, assigning each kind before its
			// text. The copied text therefore overwrites whatever the kind setter rewrote, and the
			// copy ends with the same kind and text. The lists its constructor built are replaced
			// by references to this object's lists. The Previous paths stay unset in the copy, and
			// no SettingChanged handler is attached yet.
			return new SettingControlDataSaveViewModel
			{
				HistoryTerm = HistoryTerm
				, HistoryTermList = HistoryTermList
				, PathKindList = PathKindList
				, SendDataPathKind = SendDataPathKind
				, SendDataPathText = SendDataPathText
				, ReceiveDataPathKind = ReceiveDataPathKind
				, ReceiveDataPathText = ReceiveDataPathText
			};
		}

		/// <summary>
		/// 言語リソースの更新を行う
		/// </summary>
		public void UpdateLanguageResource()
		{
		}

		/// <summary>
		/// 送受信データ履歴保存期限一覧の生成を行う
		/// </summary>
		/// <returns></returns>
		private List<SettingComboBoxItem> CreateHistoryTermItems()
		{
			// Seven entries in ascending order, from one day to two years, each pairing a
			// localized label with its TermEnum value.
			return new List<SettingComboBoxItem>(
				new SettingComboBoxItem[] {
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneDay"] as string
							, TermEnum.OneDay
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneWeek"] as string
							, TermEnum.OneWeek
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneMonth"] as string
							, TermEnum.OneMonth
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_ThreeMonth"] as string
							, TermEnum.ThreeMonth
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_SixMonth"] as string
							, TermEnum.SixMonth
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_OneYear"] as string
							, TermEnum.OneYear
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_SavePeriod_TwoYear"] as string
							, TermEnum.TwoYear
						),
				}
			);
		}

		/// <summary>
		/// 送受信データ履歴保存先基準一覧の生成を行う
		/// </summary>
		/// <returns></returns>
		private List<SettingComboBoxItem> CreatePathKindItems()
		{
			// Absolute comes first, followed by the four folder kinds that the SavePath getters
			// map to special folders.
			return new List<SettingComboBoxItem>(
				new SettingComboBoxItem[] {
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_PathKind_Absolute"] as string
							, PathKind.Absolute
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_PathKind_UserProfile"] as string
							, PathKind.UserProfile
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_PathKind_MyDocument"] as string
							, PathKind.MyDocuments
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_PathKind_MyPictures"] as string
							, PathKind.MyPictures
						),
					new SettingComboBoxItem(
							System.Windows.Application.Current.Resources["str_SettingDialog_GeneralSetting_Basic_History_PathKind_AppData"] as string
							, PathKind.AppData
						)
				}
			);
		}

		/// <summary>
		/// 送受信データ履歴保存先パスを変更検知用にセットします。
		/// </summary>
		public void SetPreviousDataHistorySavePath()
		{
			// Captures the combined paths at call time, so any later change of kind or text makes
			// the current paths differ from these snapshots.
			PreviousSendDataHistorySavePath = SendDataHistorySavePath;
			PreviousReceiveDataHistorySavePath = ReceiveDataHistorySavePath;
		}
	}
}
