/*
 * Holds the state behind the update and maintenance settings screen: two status message strings, a
 * version string and one boolean switch. Each is stored through ViewModelBase.SetProperty with its
 * property name, so bound views are notified. Only the boolean switch also raises SettingChanged,
 * which lets an owner learn that a savable setting was edited; the message and version properties
 * do not raise that event. Clone produces a fresh instance that carries over only that switch.
 */
using Dorlaren.xSyncUILib.UI;
using System;
using System.Windows;


namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// アップデートコントロールの画面制御を行うViewModelです。 
    /// <summary>
    /// <remarks>
    /// </remarks>
    public class AdminUpdateViewModel : ViewModelBase
    {
        /// <summary>
        /// 確認のステータスメッセージ
        /// </summary>
        private string _ConfirmStatusMessage;
        public string ConfirmStatusMessage
        {
            get { return this._ConfirmStatusMessage; }
            set { SetProperty(ref this._ConfirmStatusMessage, value, "ConfirmStatusMessage"); }
        }

        /// <summary>
        /// 確認の結果メッセージ
        /// </summary>
        private string _ConfirmResultMessage;
        public string ConfirmResultMessage
        {
            get { return this._ConfirmResultMessage; }
            set { SetProperty(ref this._ConfirmResultMessage, value, "ConfirmResultMessage"); }
        }

        /// <summary>
        /// バージョン
        /// </summary>
        private string _Version;
        public string Version
        {
            get { return this._Version; }
            set { SetProperty(ref this._Version, value, "Version"); }
        }

        private bool _UseClientSoftwareVersionUp = false;
        public bool UseClientSoftwareVersionUp
        {
            get
            {
                return _UseClientSoftwareVersionUp;
            }
            set
            {
                // SettingChanged is raised after SetProperty on every assignment, even one that
                // stores the same value, because the setter does not look at SetProperty's result.
                SetProperty(ref this._UseClientSoftwareVersionUp, value, "UseClientSoftwareVersionUp");

                if (this.SettingChanged != null)
                {
                    this.SettingChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// <summary>
        /// <remarks>
        /// </remarks>
        public AdminUpdateViewModel()
        {
            return;
        }


        /// <summary>
        /// 言語リソース更新
        /// <summary>
        /// <remarks>
        /// </remarks>
        public void UpdateLanguageResource()
        {
        }


        /// <summary>
        /// クローンの作成
        /// <summary>
        internal AdminUpdateViewModel Clone()
        {
            // The copy gets only UseClientSoftwareVersionUp. ConfirmStatusMessage,
            // ConfirmResultMessage and Version stay null. The new instance has no SettingChanged
            // subscribers, so the assignment on the next line raises nothing.
            AdminUpdateViewModel model = new AdminUpdateViewModel();
            model.UseClientSoftwareVersionUp = this.UseClientSoftwareVersionUp;
            return model;
        }


        public event EventHandler SettingChanged;
    }
}
