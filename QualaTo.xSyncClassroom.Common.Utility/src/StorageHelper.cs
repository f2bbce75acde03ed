/*
 * File-system helpers: creating a directory whose access list grants Everyone inherited full
 * control, checking and replacing characters that are invalid in file names, and reading a file
 * size with -1 on failure. SettingsBase.InitializeDirectory calls CreateDirectory when it is asked
 * to open the folder to Everyone.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;


namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class StorageHelper
    {

        /// <summary>
        /// フォルダーを作成する
        /// </summary>
        /// <param name="path">フォルダーのパス</param>
        public static void CreateDirectory(String path)
        {
            // Everyoneユーザーにすべての権限を与える
            Directory.CreateDirectory(path);
            // Directory.CreateDirectory above does nothing for an existing folder, so the rule is
            // still applied to a folder that already exists. SetAccessRule replaces any existing
            // Allow rules for the same account rather than adding a second one.
            FileSystemAccessRule rule = new FileSystemAccessRule(
         new NTAccount("everyone"),
         FileSystemRights.FullControl,              //ファイルへのアクセス権
         InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                   //継承に関する設定
                                                   //サブフォルダ及びファイルに Everyone への
                                                   //フルコントロールを与える設定をしている
         PropagationFlags.None,                    //継承の伝達に関する設定
         AccessControlType.Allow);                 //アクセス権を与えるのか、剥奪するのかを
                                                   //指定、ここは剥奪したら意味ないので
                                                   //Allow決め打ちで良い
                                                   //現在のフォルダのアクセス権を取得
            DirectorySecurity sec = Directory.GetAccessControl(path);
            //アクセスルールを変更
            sec.SetAccessRule(rule);
            //フォルダのアクセス権を更新
            Directory.SetAccessControl(path, sec);
        }

        /// <summary>
        /// ファイル名として無効かどうかを返す
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsInvalidFileName(string fileName)
        {
            char[] badChars = Path.GetInvalidFileNameChars();
            // IndexOfAny returns -1 when none of the invalid characters occur, which means the
            // name is usable. A null name throws.
            if (fileName.IndexOfAny(badChars) < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ファイル名として無効文字を置き換える
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ValidFileName(string fileName)
        {
            string retName = fileName;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                // Each invalid character is replaced one for one, so the length does not change.
                // For example, "a/b:c.txt" becomes "a_b_c.txt".
                retName = retName.Replace(c, '_');
            }
            return retName;
        }

        /// <summary>
        /// 指定したファイルのサイズを取得する
        /// </summary>
        /// <param name="filePath">取得したいファイルのパス</param>
        /// <returns>ファイルサイズ(取得できない場合は-1)</returns>
        public static long GetFileSize(string filePath)
        { 
            // -1 means the size could not be read.
            long size = -1;
            try
            {
                System.IO.FileInfo finfo = new System.IO.FileInfo(filePath);
                size = finfo.Length;
            }
            catch (Exception e)
            {
                // A missing file throws FileNotFoundException when Length is read. That exception,
                // like any other here, is traced and -1 is returned.
                Trace.WriteLine(e.ToString());
            }
            return size;
        }
    }
}
