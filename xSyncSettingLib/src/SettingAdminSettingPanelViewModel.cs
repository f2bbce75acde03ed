using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
  /// <summary>
  /// Holds the selected admin category, starting on Network, and a CanSave flag that callers set
  /// and read.
  /// </summary>
  public class SettingAdminSettingPanelViewModel : ViewModelBase
  {
    private AdminViewEnum _CategoryType;
    /// <summary>
    /// カテゴリタイプ(表示Meniu切替え用)
    /// </summary>
    public AdminViewEnum CategoryType
    {
      get { return _CategoryType; }
      set
      {
        // OnPropertyChanged runs even when SetProperty finds the value unchanged, so assigning the
        // current category still notifies bindings.
        SetProperty(ref this._CategoryType, value);
        OnPropertyChanged(nameof(this.CategoryType));
      }
    }

    /// <summary>
    /// 保存可能かどうかのフラグ
    /// </summary>
    public bool CanSave { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SettingAdminSettingPanelViewModel()
    {
      this.CategoryType = AdminViewEnum.Network;
    }

    #region Method

    /// <summary>
    /// 別画面から遷移した際にタブ状態を更新するためのメソッド
    /// </summary>
    public void UpdateSelectedSettingView()
    {
      // Re-raises the notification without changing the value, so bound tab controls re-read the
      // current category after returning from another screen.
      this.OnPropertyChanged(nameof(this.CategoryType));
    }

    #endregion
  }
}
