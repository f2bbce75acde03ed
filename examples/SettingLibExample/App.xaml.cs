/*
 * Example host of the settings library: it does the part a host program must do before it opens the
 * settings screens of xSyncSettingLib, and nothing more.
 *   - the language strings in Application.Current.Resources, through EnqueteEdit's Language (as EnqueteEdit's App does);
 *   - the resource dictionaries of xSyncUILib and xSyncSettingLib (merged in App.xaml);
 *   - CommonDefine's relative folders, the SettingUIStatus flags and directories, SettingUtility.PresetDirectoryPath;
 *   - a default preset, its data folders handed in as the current ones (SetPreviousDataHistorySavePath);
 *   - the default preset's aspect ratios (4:3, 16:9; the first chosen), which the library does not fill;
 *   - SettingDialog.CreateSettingDialog for the screen named by the first command-line word:
 *       setting (default)  SettingMain
 *       admin              AdminMain
 *       panel              SettingPanel with its five pages handed in, the admin page with the current
 *                          data-folder order (SetRollBackParam)
 *   - ActivationCheck answered with ReceiveActivationCheck(false): the licence server refuses;
 *   - App.config: the update server's address (appSettings UpdateServerUrl).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Dorlaren.xSyncManager;
using Dorlaren.xSyncManager.Settings;
using Dorlaren.xSyncSettingLib;
using Dorlaren.xSyncSettingLib.UI;
using Dorlaren.xSyncSettingLib.Utility;
using QualaTo.xSyncClassroom.Common.Utility;

namespace SettingLibExample
{
    /// <summary>
    /// 設定ライブラリのホスト例
    /// </summary>
    public partial class App : Application
    {
        /// <summary>既定プリセットのファイル名</summary>
        private const string DEFAULT_PRESET_NAME = "Default";

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            InitializeDefine(); // 言語設定より前に
            SetLanguage();
            InitializeSettingStatus();

            string mode = (e.Args.Length > 0) ? e.Args[0].ToLowerInvariant() : "setting";
            SettingDialog dialog;
            switch (mode)
            {
                case "admin":
                    dialog = SettingDialog.CreateSettingDialog(null, CreateAdminMain());
                    break;
                case "panel":
                    dialog = SettingDialog.CreateSettingDialog(null, CreateSettingPanel());
                    break;
                default:
                    dialog = SettingDialog.CreateSettingDialog(null, CreateSettingMain());
                    break;
            }
            // The dialog is the only window: the program ends when it closes.
            dialog.Show();
        }

        /// <summary>
        /// CommonDefine の相対フォルダーと言語の設定
        /// </summary>
        private void InitializeDefine()
        {
            Language.UseEnglish = true;
            Language.UseJapanese = true;
            Language.FuncGetDefualtEN = LanguageEN.GetDefualt;
            Language.FuncGetDefualtJP = LanguageJP.GetDefualt;

            CommonDefine.SettingRelativeFolderPath = @"QualaTo\xSync Classroom\SettingLibExample\";
            CommonDefine.DocumentRelativeFolderPath = @"xSync Classroom\";
        }

        /// <summary>
        /// 言語リソースを Application.Current.Resources に設定する (EnqueteEdit の App.SetLanguage と同じ手順)
        /// </summary>
        private void SetLanguage()
        {
            string aLanguageDirectory = CommonDefine.LanguageFolderPath;
            Language aLanguage = new Language();
            aLanguage.InitializeDirectory(aLanguageDirectory, false, true);
            LanguageModel aLanguageModel = aLanguage.GetDefualt();

            aLanguageModel.InitializeDictionary();
            LanguageHelper.ChangeLanguage(Language.DEFAULT_FILENAME);

            foreach (LanguageModelSet aModelSet in aLanguageModel.Resources)
            {
                foreach (LanguageModelItem aItem in aModelSet.Resource)
                {
                    Application.Current.Resources[aItem.Key] = aItem.Value;
                }
            }
        }

        /// <summary>
        /// 設定画面の状態 (表示する画面、フォルダー) とプリセットフォルダーの設定
        /// </summary>
        private void InitializeSettingStatus()
        {
            SettingUIStatus.ProgramDataDirectory = CommonDefine.GetProgramDataDirectory();
            SettingUIStatus.ApplicationDataDirectory = CommonDefine.GetApplicationDataDirectory();
            SettingUIStatus.CurrentLanguage = Language.DEFAULT_FILENAME;

            SettingUIStatus.UseAdminSetting = true;
            SettingUIStatus.UsePresetSetting = true;
            SettingUIStatus.UseDetailFileMenuUI = true;
            SettingUIStatus.UseDetailCloseButtonUI = true;
            SettingUIStatus.UseDetailControlPanel = true;
            SettingUIStatus.UseDetailImageQualityPanel = true;
            SettingUIStatus.UseDetailNicknamePanel = true;
            SettingUIStatus.UseDetailDataSavePanel = true;
            SettingUIStatus.UseDetailStartUpPanel = true;
            SettingUIStatus.UseDetailDirectoryWatchPanel = true;
            SettingUIStatus.UseDetailClientPatrolPanel = true;
            SettingUIStatus.UseDetailNetworkPanel = true;
            SettingUIStatus.UseDetailMaintenancePanel = true;
            SettingUIStatus.UseDetailLicensePanel = true;
            SettingUIStatus.IsShowSettingNetworkConvened = true;
            SettingUIStatus.IsShowSettingNetworkDiscoverPort = true;
            SettingUIStatus.IsShowSettingNetworkAutoSearchPort = true;
            SettingUIStatus.IsShowSettingContentAspectRate = true;
            SettingUIStatus.IsShowSettingClientUpdate = true;
            SettingUIStatus.IsShowSettingHostUpdateNotify = true;
            SettingUIStatus.DefaultEnabledNotificationDisplayName = true;
            SettingUIStatus.DefaultRemoteShutdown = true;
            SettingUIStatus.DefaultFileTransfer = true;
            SettingUIStatus.DefaultClientSoftDownload = true;

            SettingUtility.PresetDirectoryPath = Path.Combine(CommonDefine.GetApplicationDataDirectory(), "Preset");
            Directory.CreateDirectory(SettingUtility.PresetDirectoryPath);
        }

        /// <summary>
        /// 既定プリセットを持つ設定画面 (タブレット機能設定)
        /// </summary>
        private SettingMain CreateSettingMain()
        {
            var settingMain = new SettingMain();

            var defaultPreset = new PresetItemViewModel(
                Path.Combine(SettingUtility.PresetDirectoryPath, DEFAULT_PRESET_NAME + SettingUtility.PresetExt),
                DEFAULT_PRESET_NAME, PresetType.Default);
            // 画面比率の一覧 (ホストが渡す): Clone で既定プリセットから作る各プリセットに引き継がれる
            SettingControlStandardViewModel standard = defaultPreset.SettingControlStandardViewModel;
            standard.RatioList = new List<ComboItemViewModel>
            {
                new ComboItemViewModel("4:3", "4:3", null),
                new ComboItemViewModel("16:9", "16:9", null),
            };
            standard.SelectedRatio = standard.RatioList[0];
            settingMain.SetDefaultPreset(defaultPreset);
            settingMain.SetPresets(new List<PresetItemViewModel> { defaultPreset });
            settingMain.SelectPreset(defaultPreset.FilePath, PresetType.Default);
            // 読み込んだプリセットの現在のデータ保存先 (OK で変更を検知する基準)
            // SelectPreset puts a clone of the default preset in CurrentPreset, so hand them in on that clone.
            settingMain.CurrentPreset.SettingControlDataSaveViewModel.SetPreviousDataHistorySavePath();
            settingMain.Initialize();

            // ライセンス認証: ライセンスサーバーは拒否する
            settingMain.ActivationCheck += (s, key) => settingMain.ReceiveActivationCheck(false);
            return settingMain;
        }

        /// <summary>
        /// 管理者設定画面
        /// </summary>
        private AdminMain CreateAdminMain()
        {
            var adminMain = new AdminMain();
            adminMain.Initialize();

            // ライセンス認証: ライセンスサーバーは拒否する
            adminMain.ActivationCheck += (s, key) => adminMain.ReceiveActivationCheck(false);
            return adminMain;
        }

        /// <summary>
        /// 5つの分類画面を渡した設定画面
        /// </summary>
        private SettingPanel CreateSettingPanel()
        {
            var panel = new SettingPanel(true);
            panel.GeneralPanel = new SettingGeneralPanel(true);
            panel.TabletLearningPanel = CreateSettingMain();
            panel.ExternalDevicePanel = new SettingExternalDevicePanel();
            panel.AdminSettingPanel = CreateAdminSettingPanel();
            panel.LicensePanel = new SettingLicensePanel();
            return panel;
        }

        /// <summary>
        /// 現在のデータフォルダーの並びを渡した管理者設定画面
        /// </summary>
        private SettingAdminSettingPanel CreateAdminSettingPanel()
        {
            var adminSettingPanel = new SettingAdminSettingPanel();

            // The current order is the first item of each list (class, subject, date); SetRollBackParam makes it
            // the one OK compares against, so OK asks to rename the data folders only when the order is changed.
            AdminDataSaveViewModel order = adminSettingPanel.AdminDataSaveViewModel;
            order.SelectedTop = (AdminDataSaveViewModel.SettingDirectoryType?)order.DataOrderListTopList[0].Setting;
            order.SelectedMid = (AdminDataSaveViewModel.SettingDirectoryType?)order.DataOrderListMidList[0].Setting;
            order.SelectedLow = (AdminDataSaveViewModel.SettingDirectoryType?)order.DataOrderListLowList[0].Setting;
            order.SetRollBackParam();
            return adminSettingPanel;
        }
    }
}
