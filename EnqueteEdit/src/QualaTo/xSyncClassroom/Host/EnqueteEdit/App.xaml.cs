/*
 * Runs the enquete editor as a one-shot program. Startup sets up the languages, copies the
 * language strings into application resources, shows a single edit dialog for a new enquete with
 * primary-monitor capture, and shuts down when it closes.
 */
using System;
using QualaTo.xSyncClassroom.Host.Enquete;
using QualaTo.xSyncClassroom.Host.Enquete.Data;
using QualaTo.xSyncClassroom.Host.Enquete.EnqueteEditManager;
using System.Windows;
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncManager;
using Dorlaren.xSyncManager.Settings;

using CommonDefine = QualaTo.xSyncClassroom.Common.Utility.CommonDefine;

namespace QualaTo.xSyncClassroom.Host.EnqueteEdit
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // Any failure while removing tablet devices is ignored, so startup continues
                // without it.
                DisableWPFTouchAndStylus.DisableWPFTabletSupport();
            }
            catch (Exception)
            {
            }

            InitializeDefine(); // 言語設定より前に
            SetLanguage();
            SetColorTheme();

            EnqueteData aModel = new EnqueteData();
            // The returned flag and the updated data are not used; on OK the dialog has already
            // written the enquete file.
            Manager.ShowEnqueteEditDialog(ref aModel, Manager.CreateScreenAreaImage);

            Shutdown();

            base.OnStartup(e);
        }

        private void InitializeDefine()
        {
            Language.UseEnglish = true;
            Language.UseJapanese = true;
            Language.FuncGetDefualtEN = LanguageEN.GetDefualt;
            Language.FuncGetDefualtJP = LanguageJP.GetDefualt;

            CommonDefine.SettingRelativeFolderPath = @"QualaTo\xSync Classroom\Host\";
        }

        private void SetLanguage()
        {
            string aLanguageDirectory = CommonDefine.LanguageFolderPath;
            Language aLanguage = new Language();
            aLanguage.InitializeDirectory(aLanguageDirectory, false, true);
            LanguageModel aLanguageModel = aLanguage.GetDefualt();

            aLanguageModel.InitializeDictionary();
            // Sets the language file name that LanguageHelper.IsJapanese later checks.
            LanguageHelper.ChangeLanguage(Language.DEFAULT_FILENAME);

            foreach (LanguageModelSet aModelSet in aLanguageModel.Resources)
            {
                foreach (LanguageModelItem aItem in aModelSet.Resource)
                {
                    // Assigning by key means a key repeated in a later set overwrites the earlier
                    // value; the dialogs look up strings such as their error captions from these
                    // resources.
                    Application.Current.Resources[aItem.Key] = aItem.Value;
                }
            }
        }

        private void SetColorTheme()
        {

        }
    }
}
