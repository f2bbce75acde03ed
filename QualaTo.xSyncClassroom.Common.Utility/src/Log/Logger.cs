/*
 * Wraps a native logging library through P/Invoke: Create obtains a native handle for a folder and
 * file name, Configure adjusts the level and the file count, Write sends text at a numeric level,
 * and Dispose releases the handle. A Logger from CreateNewLogger starts with a zero handle, and
 * every write or configure call returns -1 without touching the native side until Create succeeds.
 * Write and Dispose take the same lock around the shared handle, so a write cannot use a handle
 * that Dispose is releasing. The level-named helpers only fix the LOGLEVEL. Their single-string
 * forms write the text as given, and their format forms run string.Format in managed code first.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using QualaTo.xSyncClassroom.Common.Utility;

namespace QualaTo.xSyncClassroom.Common.Utility.Log
{
    /// <summary>
    /// LoggerC++ダイナミックリンクライブラリへのインターフェースクラス
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// 出力するログのレベル
        /// </summary>
        public enum LOGLEVEL
        { 
            /// <summary>
            /// Smaller values are more severe. The integer value is passed unchanged to the native
            /// Write and Configure calls.
            /// </summary>
            Severe = 0,
            Warning = 1,
            Info = 2,
            Config = 3,
            Fine = 4,
            Finer = 5,
            Finest = 6
        }

        /// <summary>
        /// Library name shared by every DllImport below and by the existence check in Create.
        /// </summary>
        const string LOGGER_DLL = "Logger.dll";
        /// <summary>
        /// ロガーハンドル
        /// </summary>
        private uint m_Handle;

        /// <summary>
        /// 出力するログのレベル
        /// </summary>
        private LOGLEVEL m_level = LOGLEVEL.Info;
        /// <summary>
        /// CreateChildrenで初期化時用のファイル名
        /// </summary>
        private string m_fileName = string.Empty;
        /// <summary>
        /// CreateChildrenで初期化時用のフォルダーパス
        /// </summary>
        private string m_folderPath = string.Empty;
        /// <summary>
        /// CreateChildrenで初期化時用のファイル数
        /// </summary>
        private int m_files = 10;

        /// <summary>
        /// Cdecl must match the native export. With no CharSet given, string arguments marshal as
        /// ANSI. A returned handle of 0 means creation failed.
        /// </summary>
        [DllImport(LOGGER_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint="Create")]
        private static extern uint _LoggerCreate(string path, string prefix);

        [DllImport(LOGGER_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Dispose")]
        private static extern void _LoggerDispose(uint handle);

        /// <summary>
        /// Takes a key and a text value. SetLevel sends "Level" and SetFiles sends "Files", each
        /// with its number as decimal text.
        /// </summary>
        [DllImport(LOGGER_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Configure")]
        private static extern int _LoggerConfigure(uint handle, string key, string param);

        /// <summary>
        /// Returns 0 on success and a negative value on failure. The public Write methods pass this
        /// result straight through.
        /// </summary>
        [DllImport(LOGGER_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Write")]
        private static extern int _LoggerWrite(uint handle, int level, string message);

        /// <summary>
        /// A private constructor makes CreateNewLogger the only way to get an instance, which
        /// always starts without a native handle.
        /// </summary>
        private Logger()
        {
        }

        /// <summary>
        /// 新しいロガーを作成し返す
        /// </summary>
        /// <returns></returns>
        public static Logger CreateNewLogger()
        {
            // ロガーインスタンス作成
            return new Logger();
        }



        /// <summary>
        /// 出力レベル
        /// </summary>
        public LOGLEVEL Level
        {
            get
            {
                // Returns the last requested level, even when no handle existed or the native call
                // failed, because SetLevel stores the value before checking the handle.
                return m_level;
            }
        }

        /// <summary>
        /// ログファイル名
        /// </summary>
        public string FileName
        {
            get
            {
                // Set only by Create, after the native call, whether or not a non-zero handle came
                // back.
                return m_fileName;
            }
        }

        /// <summary>
        /// ログ保存場所
        /// </summary>
        public string FolderPath
        {
            get
            {
                return m_folderPath;
            }
        }

        /// <summary>
        /// ログファイル数
        /// </summary>
        public int Files
        {
            get
            {
                // Defaults to 10 until SetFiles stores a new value, which it does even without a
                // handle.
                return m_files;
            }
        }

        // スレッド排他用のlock
        private object loggerLock = new object();

        /// <summary>
        /// 作成が正常にできてるか否か
        /// </summary>
        public bool IsCreated
        {
            get
            {
                // A zero handle marks both the state before a successful Create and the state
                // after Dispose.
                if (m_Handle != 0)
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// ロガー作成
        /// </summary>
        /// <param name="folder">設定フォルダー</param>
        /// <param name="filename">完全なファイル名（エラー発生時は名前は_ERRORヘッダがつく）</param>
        /// <returns></returns>
        public bool Create(string folder, string filename)
        {
            // Remains false unless the library file is found and the native call returns a
            // non-zero handle.
            bool ret = false;

            try
            {
                string strEntryAssemblyFolder = CommonDefine.GetExecutableDir();

                // Checking for the library next to the executable before the first native call
                // turns a missing library into a false result instead of a load failure at the
                // call.
                if (File.Exists(Path.Combine(strEntryAssemblyFolder, LOGGER_DLL)))
                {
                    // An empty folder falls back to the executable's folder with a trailing
                    // backslash, for example C:\App\ when the executable runs from C:\App.
                    if (String.IsNullOrEmpty(folder))
                    {
                        folder = strEntryAssemblyFolder + @"\";
                    }

                    m_Handle = _LoggerCreate(folder, filename);
                    // The name and folder are recorded even when the native create returned 0.
                    m_fileName = filename;
                    m_folderPath = folder;

                    ret = m_Handle != 0;
                }
            }
            catch (Exception)
            {
            }
            // Any exception from the path lookup or the native call is swallowed and reported as
            // false.
            return ret;
        }

        /// <summary>
        /// ロガー破棄。作成が成功していればアプリケーション終了時に呼ぶ必要がある
        /// </summary>
        public void Dispose()
        {
            // Same lock as Write, so a write already in progress finishes before the handle is
            // released.
            lock (loggerLock)
            {
                if (m_Handle != 0)
                {
                    // ハンドルの排他制御
                    uint h = m_Handle;
                    // The field is cleared before the native release, so any later Write returns
                    // -1 and a second Dispose does nothing.
                    m_Handle = 0;

                    _LoggerDispose(h);
                }
            }
        }

        /// <summary>
        /// ロガーに出力する
        /// </summary>
        /// <param name="level">ログレベル</param>
        /// <param name="message">文字列</param>
        /// <returns>エラー用（ 0 ... Succeeded, &lt; 0 ... Failed）</returns>
        public int Write(LOGLEVEL level, string message)
        {
            lock (loggerLock)
            {
                if (m_Handle == 0)
                {
                    // No native call is made without a handle.
                    return -1;
                }

                return _LoggerWrite(m_Handle, (int)level, message);
            }
        }


        /// <summary>
        /// ロガーに出力する
        /// </summary>
        /// <param name="level">ログレベル</param>
        /// <param name="format">文字列のフォーマット。String.Formatの第1引数</param>
        /// <param name="param">String.Formatの第2引数以降を渡す</param>
        /// <returns>エラー用（ 0 ... Succeeded, &lt; 0 ... Failed）</returns>
        public int Write(LOGLEVEL level, string format, params object[] param)
        {
            // string.Format throws on a bad pattern, for example "{1}" with only one argument, or
            // on a null format. That failure is handled below.
            string message = string.Empty;
            try
            {
                message = string.Format(format, param);
            }
            catch (Exception e)
            {
                // On a formatting failure, one Warning entry is written instead of the requested
                // level. It holds this method's class and signature, the raw format, the argument
                // array and the exception. Its own pattern has four placeholders for four
                // arguments.
                return Write(LOGLEVEL.Warning, "{0},{1},{2},{3}", GetNameClassAndMethod(MethodInfo.GetCurrentMethod()), format, param, e);
            }

            return Write(level, message);
        }

        /// <summary>
        /// 出力レベルを設定する
        /// </summary>
        /// <param name="level">出力レベル</param>
        /// <returns>エラー用（ 0 ... Succeeded, &lt; 0 ... Failed）</returns>
        public int SetLevel(LOGLEVEL level)
        {
            // The level is stored before the handle check, so Level reflects the request even when
            // no logger exists.
            m_level = level;

            if (m_Handle == 0)
            {
                return -1;
            }

            // For example, LOGLEVEL.Fine is sent as the text "4".
            return _LoggerConfigure(m_Handle, "Level", ((int)level).ToString());
        }

        /// <summary>
        /// 出力レベルを設定する
        /// </summary>
        /// <param name="level">出力レベル</param>
        /// <returns>エラー用（ 0 ... Succeeded, &lt; 0 ... Failed）</returns>
        public int SetLevel(int level)
        {
            // Any integer is accepted. Values outside 0 to 6 are cast and sent to the native side
            // unchanged.
            return SetLevel((LOGLEVEL)level);
        }

        /// <summary>
        /// ログファイル数設定
        /// </summary>
        /// <param name="files">ログファイル数（1以上で設定 1未満で無効値）</param>
        /// <returns>エラー用（ 0 ... Succeeded, &lt; 0 ... Failed）</returns>
        public int SetFiles(int files)
        {
            // Stored first, as in SetLevel. The value is passed on without a range check.
            m_files = files;

            if (m_Handle == 0)
            {
                return -1;
            }
            return _LoggerConfigure(m_Handle, "Files", files.ToString());
        }

        /// <summary>
        /// クラス名＋呼び出し元メソッド取得
        /// </summary>
        /// <param name="mBase"></param>
        /// <returns></returns>
        static private string GetNameClassAndMethod(MethodBase mBase)
        {
            string ClassName = mBase.DeclaringType.ToString();
            // Commas between parameter types are removed, so the comma-separated warning line
            // keeps its field boundaries.
            string MethodName = mBase.ToString().Replace(",", "");

            return string.Format("{0}, {1}", ClassName, MethodName);
        }



        /// <summary>
        /// SEVERE
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int Severe(string message)
        {
            // Each helper below only fixes the level. A single-string call skips string.Format, so
            // braces in the text are written as they are.
            return Write(LOGLEVEL.Severe, message);
        }

        /// <summary>
        /// SEVERE
        /// </summary>
        /// <param name="format"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int Severe(string format, params object[] param)
        {
            // Formats first. A bad pattern produces the fallback Warning entry instead of a Severe
            // entry.
            return Write(LOGLEVEL.Severe, format, param);
        }

        /// <summary>
        /// WARNING
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int Warning(string message)
        {
            return Write(LOGLEVEL.Warning, message);
        }

        /// <summary>
        /// WARNING
        /// </summary>
        /// <param name="format"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int Warning(string format, params object[] param)
        {
            return Write(LOGLEVEL.Warning, format, param);
        }

        /// <summary>
        /// INFO
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int Info(string message)
        {
            return Write(LOGLEVEL.Info, message);
        }

        /// <summary>
        /// INFO
        /// </summary>
        /// <param name="format"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int Info(string format, params object[] param)
        {
            return Write(LOGLEVEL.Info, format, param);
        }

        /// <summary>
        /// CONFIG
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int Config(string message)
        {
            return Write(LOGLEVEL.Config, message);
        }

        /// <summary>
        /// CONFIG
        /// </summary>
        /// <param name="format"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int Config(string format, params object[] param)
        {
            return Write(LOGLEVEL.Config, format, param);
        }

        /// <summary>
        /// FINE
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int Fine(string message)
        {
            return Write(LOGLEVEL.Fine, message);
        }

        /// <summary>
        /// FINE
        /// </summary>
        /// <param name="format"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int Fine(string format, params object[] param)
        {
            return Write(LOGLEVEL.Fine, format, param);
        }

        /// <summary>
        /// FINER
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int Finer(string message)
        {
            return Write(LOGLEVEL.Finer, message);
        }

        /// <summary>
        /// FINER
        /// </summary>
        /// <param name="format"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int Finer(string format, params object[] param)
        {
            return Write(LOGLEVEL.Finer, format, param);
        }

        /// <summary>
        /// FINEST
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int Finest(string message)
        {
            return Write(LOGLEVEL.Finest, message);
        }

        /// <summary>
        /// FINEST
        /// </summary>
        /// <param name="format"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int Finest(string format, params object[] param)
        {
            return Write(LOGLEVEL.Finest, format, param);
        }


        /// <summary>
        /// 例外情報を出力する
        /// 
        /// e.ToString() の呼び出し結果を、メソッド呼び出しの引数に直接指定すると、
        /// 例外情報がログに出力できない場合があるので注意。
        /// </summary>
        /// <param name="exception">System.Exception のインスタンス</param>
        /// <returns>ロガーから返された値</returns>
        public int WarningException(Exception exception)
        {
            // The environment line is a separate Warning entry, so each exception produces two
            // entries.
            Warning(GetEnvironmentString());
            // The exception text is formatted into a local and passed to the single-string
            // Warning, so braces in a stack trace are never read as format items.
            string message = String.Format("{0}", exception);
            // Also sent to Trace listeners, so the text appears there even when no native handle
            // exists.
            Trace.WriteLine(message);
            // System.Exception.ToString() の結果を、直接メソッドの引数に渡してはならない
            return Warning(message);
        }


        /// <summary>
        /// 環境の文字列を返す。
        /// </summary>
        /// <returns></returns>
        public string GetEnvironmentString()
        {
            try
            {
                // Produces one line such as "OSVersion=..., WorkingSet=...,
                // Is64BitOperatingSystem=..., Is64BitProcess=...". WorkingSet is given in bytes.
                return string.Format("OSVersion={0}", Environment.OSVersion.Version) +
                    string.Format(", WorkingSet={0}", Environment.WorkingSet) +
                    string.Format(", Is64BitOperatingSystem={0}", Environment.Is64BitOperatingSystem) +
                    string.Format(", Is64BitProcess={0}", Environment.Is64BitProcess);
            }
            catch (Exception e)
            {
                // A failure is returned as text instead of thrown, so WarningException can still
                // write the exception.
                return string.Format("GetEnvironmentString() Failed, {0}", e.Message);
            }
        }
    }
}
