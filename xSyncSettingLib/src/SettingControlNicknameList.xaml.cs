/*
 * Edits the nickname list, which is held as one string in a view model. SetViewModel keeps a typed
 * reference and makes the view model the DataContext for the XAML bindings. Clone returns a new
 * view model with the same text, and UpdateLanguageResource has an empty body, so calling it
 * changes nothing.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncSettingLib.Utility;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定入力項目：ニックネーム一覧 を表すコンポーネント
    /// </summary>
    public partial class SettingControlNicknameList : SettingControlBase
    {

        /// <summary> 基底クラスにあるViewModelメンバの上書き（型固有にフィールド参照するため。） </summary>
        private SettingControlNicknameListViewModel ViewModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlNicknameList()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ViewModelのセット
        /// </summary>
        /// <param name="viewModel">ViewModel</param>
        public void SetViewModel(SettingControlNicknameListViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }

    }

    /// <summary>
    /// 設定入力項目：ニックネーム一覧 のViewModel
    /// </summary>
    public class SettingControlNicknameListViewModel : ViewModelBase
    {
        /// <summary> ニックネーム一覧内容 </summary>
        private string _NickNameList;
        /// <summary>
        /// ニックネーム一覧内容
        /// </summary>
        public string NickNameList
        {
            get { return this._NickNameList; }
            // The whole list is one string, and this class neither splits it into entries nor
            // checks its contents.
            set { this.SetProperty(ref this._NickNameList, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlNicknameListViewModel()
        {
        }

        /// <summary>
        /// 言語切替処理
        /// </summary>
        public void UpdateLanguageResource()
        {
        }

        /// <summary>
        /// オブジェクトのひな型を生成（ディープコピー）
        /// </summary>
        /// <returns>生成したオブジェクト</returns>
        internal SettingControlNicknameListViewModel Clone()
        {
            // Strings are immutable, so sharing the reference still gives the copy an independent
            // value.
            return new SettingControlNicknameListViewModel
            {
                NickNameList = this.NickNameList,
            };
        }

    }
}
