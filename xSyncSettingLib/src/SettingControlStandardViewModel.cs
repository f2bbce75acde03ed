/*
 * View model for the standard settings page: host name, icon choice, password mode, length and
 * value, language, theme, screen ratio, and simple-mode values, each set through SetProperty with
 * its name as a string. The view reads SimpleMode and PasswordType in SetViewModel to size its
 * panels. PasswordLengthStr is computed from a localized template and has no backing field, so it
 * is re-notified explicitly when PasswordLength changes and when UpdateLanguageResource is called.
 * Clone builds a working copy with new list instances but shares the list items. The icon methods
 * convert between a one-based external number and the zero-based SelectedIconIndex.
 */
using Dorlaren.xSyncSettingLib.Enum;
using Dorlaren.xSyncUILib.UI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// [標準]画面のViewModel
    /// </summary>
    public class SettingControlStandardViewModel : ViewModelBase
    {
        #region プロパティ

        // ホスト名
        private string _HostName;
        /// <summary>
        /// ホスト名
        /// </summary>
        public string HostName
        {
            get
            {
                return _HostName;
            }

            set
            {
                // The property name is passed as a string literal, so renaming the property also
                // means updating this literal.
                this.SetProperty(ref this._HostName, value, "HostName");
            }
        }

        // アイコンインデックス
        private int _SelectedIconIndex;
        /// <summary>
        /// アイコンインデックス
        /// </summary>
        public int SelectedIconIndex
        {
            get
            {
                return (this._SelectedIconIndex);
            }

            set
            {
                this.SetProperty(ref this._SelectedIconIndex, value, "SelectedIconIndex");
            }
        }

        /// <summary>
        /// パスワード種別
        /// </summary>
        private SettingPasswordEnum _PasswordType;
        public SettingPasswordEnum PasswordType
        {
            get
            {
                return _PasswordType;
            }
            set
            {
                this.SetProperty(ref this._PasswordType, value, "PasswordType");
            }
        }

        /// <summary>
        /// パスワード桁数の表記文字列
        /// </summary>
        public string PasswordLengthStr
        {
            get
            {
                try
                {
                    // Fills the localized template with the length, for example a template
                    // containing {0} with length 4. If the resource key is missing, the as cast
                    // gives null and string.Format throws; that exception, or a null
                    // Application.Current, is caught and an empty string is returned.
                    return (string.Format(Application.Current.Resources["str_SettingDialog_Standard_Connection_Password_Random_Number"] as string, PasswordLength));
                }
                catch(Exception)
                {

                }
                return string.Empty;
            }
        }

        /// <summary>
        /// パスワード桁数種別
        /// </summary>
        private int _PasswordLength;
        public int PasswordLength
        {
            get
            {
                return _PasswordLength;
            }
            set
            {
                // PasswordLengthStr is re-notified only when the length actually changed, because
                // it is derived and has no setter of its own.
                if (this.SetProperty(ref this._PasswordLength, value, "PasswordLength"))
                {
                    ///# 変更時の多言語対応用ダミープロパティの変更通知
                    this.OnPropertyChanged("PasswordLengthStr");
                }
            }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        private string _Password;
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                string valueRegex = value;
                if(valueRegex != null)
                {
                    // Every character that is not a digit is removed before storing, so "12a-34"
                    // is stored as "1234"; null is stored unchanged.
                    valueRegex = Regex.Replace(valueRegex, @"[^0-9]", "");
                }
                this.SetProperty(ref this._Password, valueRegex, "Password");
            }
        }

        /// <summary>
        /// 言語一覧
        /// </summary>
        public List<string> LanguageList { get; set; }

        /// <summary>
        /// 選択言語
        /// </summary>
        private string _SelectedLanguage;
        public string SelectedLanguage
        {
            get
            {
                return _SelectedLanguage;
            }
            set
            {
                this.SetProperty(ref this._SelectedLanguage, value, "SelectedLanguage");
            }
        }

        /// <summary>
        /// テーマ一覧
        /// </summary>
        public List<ComboItemViewModel> ThemeList { get; set; }

        /// <summary>
        /// 選択テーマ
        /// </summary>
        private ComboItemViewModel _SelectedTheme;
        public ComboItemViewModel SelectedTheme
        {
            get
            {
                return _SelectedTheme;
            }
            set
            {
                this.SetProperty(ref this._SelectedTheme, value, "SelectedTheme");
            }
        }

        /// <summary>
        /// 画面比率一覧
        /// </summary>
        public List<ComboItemViewModel> RatioList { get; set; }

        /// <summary>
        /// 選択比率
        /// </summary>
        private ComboItemViewModel _SelectedRatio;
        public ComboItemViewModel SelectedRatio
        {
            get
            {
                return _SelectedRatio;
            }
            set
            {
                this.SetProperty(ref this._SelectedRatio, value, "SelectedRatio");
            }
        }

        /// <summary>
        /// 簡易設定モード状態
        /// </summary>
        private bool _SimpleMode;
        public bool SimpleMode
        {
            get
            {
                return _SimpleMode;
            }

            set
            {
                this.SetProperty(ref this._SimpleMode, value, "SimpleMode");
            }
        }

        /// <summary>
        /// 簡易設定クラス名
        /// </summary>
        private string _SimpleModeClassName;
        public string SimpleModeClassName
        {
            get
            {
                return _SimpleModeClassName;
            }
            set
            {
                this.SetProperty(ref this._SimpleModeClassName, value, "SimpleModeClassName");
            }
        }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingControlStandardViewModel()
        {

            ///# 各フィールド初期化
            this.PasswordType = SettingPasswordEnum.None;
            // The setters run here, so setting the length also raises the PasswordLengthStr
            // notification, and an empty password passes through the digit filter unchanged.
            this.PasswordLength = 4;
            this.Password = string.Empty;

            ///# ListBox初期化
            this.LanguageList = new List<string>();
            this.ThemeList = new List<ComboItemViewModel>();
            this.RatioList = new List<ComboItemViewModel>();

            this.SelectedIconIndex = 0;

            // 設定値取得
            this.SimpleMode = false;
            // The default class name is the computer's NetBIOS name, taken from
            // Environment.MachineName.
            this.SimpleModeClassName = Environment.MachineName;

        }

        /// <summary>
        /// 言語リソースの更新
        /// </summary>
        public void UpdateLanguageResource()
        {
            // Call this after the language resources change, so bindings re-read the
            // password-length text from the new template.
            this.OnPropertyChanged("PasswordLengthStr");
        }

        /// <summary>
        /// オブジェクトの複製
        /// </summary>
        /// <returns></returns>
        internal SettingControlStandardViewModel Clone()
        {
            // Each list is copied into a new List, so adding or removing items in the clone leaves
            // the original list alone; however, the ComboItemViewModel items and the Selected*
            // references are shared. The password passes through the digit filter again, which
            // leaves an already filtered value as it is.
            return new SettingControlStandardViewModel()
            {
                HostName = this.HostName,
                SelectedIconIndex = this.SelectedIconIndex,
                PasswordType = this.PasswordType,
                PasswordLength = this.PasswordLength,
                Password = this.Password,
                LanguageList = new List<string>(this.LanguageList),
                SelectedLanguage = this.SelectedLanguage,
                ThemeList = new List<ComboItemViewModel>(this.ThemeList),
                SelectedTheme = this.SelectedTheme,
                RatioList = new List<ComboItemViewModel>(this.RatioList),
                SelectedRatio = this.SelectedRatio,
                SimpleMode = this.SimpleMode,
                SimpleModeClassName = this.SimpleModeClassName
            };

        }

        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// SelectedIconIndexを取得
        /// </summary>
        /// <returns>0～11の範囲 </returns>
        public int GetSelectedIconIndex()
        {
            // Converts the zero-based index to a one-based number: 0 gives 1, and 11 gives 12.
            return (this.SelectedIconIndex + 1);
        }

        /// <summary>
        /// SelectedIconIndexを設定
        /// </summary>
        /// <param name="index">0～11の範囲 </param>
        public void SetSelectedIconIndex(int index)
        {

            // Values of zero or less are treated as 1, so this method never sets a negative index:
            // 5 gives 4, while 0 and -3 both give 0. No upper limit is applied.
            if (index <= 0)
            {
                index = 1;
            }

            this.SelectedIconIndex = index - 1;

        }

        #endregion メソッド
    }
}
