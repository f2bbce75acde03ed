// Stand-in for the vendor's update client (dorlaren.CBS.xSyncStandard.Util.Update.UpdateCtrl):
// a small working client of an update server whose address is the appSettings entry "UpdateServerUrl"
// (a file:// folder or an http:// URL, e.g. file:///C:/UpdateServer/ or http://localhost:8080/update/).
// Server layout, per product (folder named like ProductType, e.g. "xSyncClassroom"):
//   <UpdateServerUrl>/<product>/version.txt           line 1: latest version (e.g. 2.1.0.0), line 2: installer file name
//   <UpdateServerUrl>/<product>/<installer file>      the installer
//   <UpdateServerUrl>/<product>/releasenote/<culture>.txt  release notes (UTF-8), e.g. releasenote/ja-jp.txt
// The latest version is compared with the running program's version (the entry assembly's).
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;

namespace dorlaren.CBS.xSyncStandard.Util.Update
{
    public class UpdateCtrl : IDisposable
    {
        /// <summary>appSettings key of the update server's address.</summary>
        public const string UpdateServerUrlKey = "UpdateServerUrl";

        public enum ProductType
        {
            xSyncClassroom,
        }

        // product of the last update check, and the installer it found
        private static ProductType checkedProduct;
        private static Uri installerUri;

        private readonly WebClient webClient = new WebClient();
        private string installerPath;

        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event AsyncCompletedEventHandler DownloadFileCompletead;
        public event EventHandler DownloadError;

        public UpdateCtrl()
        {
            webClient.DownloadProgressChanged += (sender, e) => DownloadProgressChanged?.Invoke(this, e);
            webClient.DownloadFileCompleted += (sender, e) =>
            {
                DownloadFileCompletead?.Invoke(this, e);
                if (e.Error != null)
                {
                    DownloadError?.Invoke(this, EventArgs.Empty);
                }
            };
        }

        /// <summary>Whether the update server answers (its version file of the product can be read).</summary>
        public static bool IsUpdateServerAccess()
        {
            return ReadServerText("version.txt") != null;
        }

        /// <summary>
        /// Reads the server's latest version of the product into <paramref name="version"/>;
        /// true when it is newer than the running program.
        /// </summary>
        public static bool CheckUpdate(ref string version, ProductType productType)
        {
            checkedProduct = productType;
            installerUri = null;
            string text = ReadServerText("version.txt");
            if (text == null)
            {
                return false;
            }
            string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Version latest;
            if (lines.Length < 2 || !Version.TryParse(lines[0].Trim(), out latest))
            {
                return false;
            }
            version = latest.ToString();
            Assembly running = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            if (latest <= running.GetName().Version)
            {
                return false;
            }
            installerUri = GetServerUri(Path.GetFileName(lines[1].Trim()));
            return true;
        }

        /// <summary>Whether the server holds release notes in the culture (e.g. "ja-jp").</summary>
        public static bool IsReleaseNoteExsist(string culture)
        {
            return ReadServerText("releasenote/" + culture + ".txt") != null;
        }

        /// <summary>The release notes in the culture, or an empty string when the server has none.</summary>
        public static string GetReleaseNote(string culture)
        {
            return ReadServerText("releasenote/" + culture + ".txt") ?? string.Empty;
        }

        /// <summary>Starts downloading the installer found by the last CheckUpdate (progress and completion are raised as events).</summary>
        public bool DownloadInstallerFile()
        {
            if (installerUri == null)
            {
                return false;
            }
            try
            {
                installerPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(installerUri.LocalPath));
                webClient.DownloadFileAsync(installerUri, installerPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Starts the downloaded installer.</summary>
        public bool RunInstaller()
        {
            try
            {
                return installerPath != null && Process.Start(installerPath) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void DownloadCancel()
        {
            webClient.CancelAsync();
        }

        public void Dispose()
        {
            webClient.Dispose();
        }

        private static Uri GetServerUri(string relativePath)
        {
            string baseUrl = ConfigurationManager.AppSettings[UpdateServerUrlKey];
            if (string.IsNullOrEmpty(baseUrl))
            {
                return null;
            }
            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }
            return new Uri(new Uri(baseUrl), checkedProduct + "/" + relativePath);
        }

        private static string ReadServerText(string relativePath)
        {
            try
            {
                Uri uri = GetServerUri(relativePath);
                if (uri == null)
                {
                    return null;
                }
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return client.DownloadString(uri);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
