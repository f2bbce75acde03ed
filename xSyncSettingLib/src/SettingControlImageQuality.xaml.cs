/*
 * Holds the image-quality settings: a quality type and a chosen size item for received images, the
 * same pair for sent images, and receive and send range selections taken from one shared
 * DataTypeList. The control only attaches the view model in SetViewModel, making it the
 * DataContext for the XAML bindings. Clone copies the scalar values and builds new lists, but the
 * item objects in those lists are shared between the original and the copy.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncSettingLib.Utility;
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// 設定入力項目：画質 を表すコンポーネント
    /// </summary>
    public partial class SettingControlImageQuality : SettingControlBase
    {
        /// <summary> 基底クラスにあるViewModelメンバの上書き（型固有にフィールド参照するため。） </summary>
        private SettingControlImageQualityViewModel ViewModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlImageQuality()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ViewModelのセット
        /// </summary>
        /// <param name="viewModel">ViewModel</param>
        public void SetViewModel(SettingControlImageQualityViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.DataContext = viewModel;
        }
    }

    /// <summary>
    /// 設定入力項目：画質 のViewModel
    /// </summary>
    public class SettingControlImageQualityViewModel : ViewModelBase
    {
        /// <summary> 選択した受信画像の表示設定 </summary>
        private SettingImageQualityEnum _ImageQualityType;
        /// <summary> 画質説明ドロップダウンリストの選択項目（受信画像） </summary>
        private ComboItemViewModel _SelectedImageQualitySize;
        /// <summary> 選択した送信画像の表示設定 </summary>
        private SettingImageQualityEnum _SendImageQualityType;
        /// <summary> 画質説明ドロップダウンリストの選択項目（送信画像） </summary>
        private ComboItemViewModel _SelectedSendImageQualitySize;
        /// <summary> データ取得（範囲）ドロップダウンリストの選択項目 </summary>
        private ComboItemViewModel _SelectedReceiveDataType;
        /// <summary> データ送信（範囲）ドロップダウンリストの選択項目 </summary>
        private ComboItemViewModel _SelectedSendDataType;
        public SettingImageQualityEnum ImageQualityType
        {
            get { return this._ImageQualityType; }
            set { this.SetProperty(ref this._ImageQualityType, value); }
        }
        /// <summary>
        /// The option lists are plain auto-properties and do not go through SetProperty. Each
        /// starts as an empty list, so it stays non-null unless something assigns null.
        /// </summary>
        public System.Collections.Generic.List<ComboItemViewModel> ImageQualitySizeList
        {
            get;
            set;
        } = new System.Collections.Generic.List<ComboItemViewModel>();
        /// <summary>
        /// The selected item is stored as given. Nothing here checks that it belongs to
        /// ImageQualitySizeList, and the same holds for the other selections.
        /// </summary>
        public ComboItemViewModel SelectedImageQualitySize
        {
            get { return this._SelectedImageQualitySize; }
            set { this.SetProperty(ref this._SelectedImageQualitySize, value); }
        }
        public SettingImageQualityEnum SendImageQualityType
        {
            get { return this._SendImageQualityType; }
            set { this.SetProperty(ref this._SendImageQualityType, value); }
        }
        public System.Collections.Generic.List<ComboItemViewModel> SendImageQualitySizeList
        {
            get;
            set;
        } = new System.Collections.Generic.List<ComboItemViewModel>();
        public ComboItemViewModel SelectedSendImageQualitySize
        {
            get { return this._SelectedSendImageQualitySize; }
            set { this.SetProperty(ref this._SelectedSendImageQualitySize, value); }
        }
        /// <summary>
        /// One list serves both SelectedReceiveDataType and SelectedSendDataType, so receive and
        /// send offer the same choices.
        /// </summary>
        public System.Collections.Generic.List<ComboItemViewModel> DataTypeList
        {
            get;
            set;
        } = new System.Collections.Generic.List<ComboItemViewModel>();
        public ComboItemViewModel SelectedReceiveDataType
        {
            get { return this._SelectedReceiveDataType; }
            set { this.SetProperty(ref this._SelectedReceiveDataType, value); }
        }
        public ComboItemViewModel SelectedSendDataType
        {
            get { return this._SelectedSendDataType; }
            set { this.SetProperty(ref this._SelectedSendDataType, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlImageQualityViewModel()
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
        internal SettingControlImageQualityViewModel Clone()
        {
            // New List instances are built from the old ones, so adding or removing items in the
            // copy leaves the original's lists unchanged. Each ComboItemViewModel, however, is the
            // same object in both. The selected items therefore still refer to entries of the
            // copied lists, and any change to an item's state shows in both view models.
            return new SettingControlImageQualityViewModel
            {
                ImageQualityType = this.ImageQualityType,
                ImageQualitySizeList = new System.Collections.Generic.List<ComboItemViewModel>(this.ImageQualitySizeList),
                SelectedImageQualitySize = this.SelectedImageQualitySize,
                SendImageQualityType = this.SendImageQualityType,
                SendImageQualitySizeList = new System.Collections.Generic.List<ComboItemViewModel>(this.SendImageQualitySizeList),
                SelectedSendImageQualitySize = this.SelectedSendImageQualitySize,
                DataTypeList = new System.Collections.Generic.List<ComboItemViewModel>(this.DataTypeList),
                SelectedReceiveDataType = this.SelectedReceiveDataType,
                SelectedSendDataType = this.SelectedSendDataType,
            };
        }
    }
}
