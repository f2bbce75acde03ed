/*
 * Appends comma-separated log lines to one file per day, with the file work done on a background
 * thread so callers only queue text. Callers set the directory, name, retention days and UTC
 * choice, then call Initialize, which creates the folder, checks it is writable, starts the thread
 * and prunes old files. Write and WriteWithoutDate do nothing until Initialize has succeeded. They
 * add to a locked list and signal an event; the thread drains the list in batches under a named
 * mutex, prunes again and appends each line to the file for its date. Dispose signals a second
 * event that stops the thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace QualaTo.xSyncClassroom.Common.Utility.Log
{

    /// <summary>
    /// RAWでログを出力するクラス
    /// </summary>
    public class RAWLogger : IDisposable
    {
        // ファイルアクセス用制御オブジェクト
        private const string OUTPUT_MUTEX_NAME = @"CLASSROOM_CONTROL_LOG";
        // ログファイルの拡張子(デフォルト)
        private const string DEFAULT_EXTENSION_NAME = ".csv";

        //-------------------------------------------------------------------------------
        // 出力用メッセージクラス
        //-------------------------------------------------------------------------------
        protected class OutputData
        {
            /// <summary>メッセージ</summary>
            public string Message { get; set; }
            /// <summary>ログ書き込み日時</summary>
            public DateTime DateTime { get; set; }
            public OutputData(string message, DateTime datetime)
            { Message = message; DateTime = datetime; }
        }
        // 出力用イベント
        private ManualResetEvent outputWaitHandle = null;
        // 終了用イベント
        private ManualResetEvent exitWaitHandle = null;
        // 出力用スレッド
        private Thread outputThread = null;
        // 出力用バッファ
        private List<OutputData> outputMessage = new List<OutputData>();
        // 出力用メッセージロック用オブジェクト
        private object outputMessageLock = new object();
        // 出力名
        private string outputName = null;
        // 出力パス
        private string outputPath = string.Empty;
        // 出力フルパス
        protected string outputFullPath = string.Empty;
        // UTCを使用したタイムスタンプか
        private bool useUtc = false;
        // 初期化フラグ
        public bool Initialized { get; private set; }
        // 破棄フラグ
        private bool isDisposed = false;
        // ログファイル保存日数
        private int LogFilesDays;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RAWLogger()
        {
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~RAWLogger()
        {
            // Passing false skips the thread and event cleanup, so the finalizer only marks the
            // object disposed.
            Dispose(false);
        }

        /// <summary>
        /// 出力パスを設定する
        /// </summary>
        /// <param name="path">出力パス</param>
        public void SetOutputDirectory(string path)
        {
            try
            {
                // DirectoryInfo resolves a relative path against the current directory into
                // outputFullPath, which is used to build file names, while outputPath keeps the
                // text as given for the existence checks. If the path is invalid, both keep their
                // previous values.
                var info = new DirectoryInfo(path);
                this.outputPath = path;
                this.outputFullPath = info.FullName;
            }
            catch (Exception ex)
            {
                // Errors are only traced, never thrown to the caller.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 出力名を設定する
        /// </summary>
        /// <param name="name">出力名</param>
        public void SetOutputName(string name)
        {
            // A null name gives files named by date alone with .csv; otherwise the name's
            // extension is kept and the date is put in front of it.
            this.outputName = name;
        }

        /// <summary>
        /// ログファイルの保存期間をセットします
        /// </summary>
        /// <param name="logFilesDays"></param>
        public void SetLogFiles(int logFilesDays) {
            // Zero or a negative value turns pruning off in TrimFiles.
            this.LogFilesDays = logFilesDays;
        }

        /// <summary>
        /// ログのタイムスタンプをUTCで行うかを設定する
        /// </summary>
        /// <param name="use"></param>
        public void SetUseUTCDateTime(bool use)
        {
            // The choice affects both the timestamp text and which day's file a line goes to.
            this.useUtc = use;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // 解放されていた場合
            if (this.isDisposed)
            {
                // A disposed logger cannot be started again.
                return false;
            }
            //----------------------
            // 出力パスをチェック
            //----------------------
            try
            {
                // 出力ディレクトリがない場合で作成する
                // Path.GetDirectoryName()が正確に動作しないケースがあるため文字列を直接指定する
                if (!Directory.Exists(this.outputPath))
                {
                    // An empty outputPath, which remains if SetOutputDirectory was never called or
                    // failed, makes CreateDirectory throw, so Initialize returns false.
                    Directory.CreateDirectory(this.outputPath);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                // Returning false leaves Initialized false, so later Write calls are ignored.
                return false;
            }
            //----------------------
            // 出力名をチェック
            //----------------------
            try
            {
                // Creating and then deleting a scratch file named after the output name proves the
                // folder is writable before the thread starts; with a null name the scratch file
                // is just "_tmp".
                var fileName = this.outputName + "_tmp";
                var filePath = Path.Combine(this.outputFullPath, fileName);

                // 存在しないファイル名で接続をテストする
                using (File.Create(Path.Combine(this.outputFullPath, fileName)))
                {
                }
                // テストで作成したファイルを削除する
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                return false;
            }
            //----------------------
            // イベントの生成
            //----------------------
            // 出力イベントの生成
            this.outputWaitHandle = new ManualResetEvent(false);
            // 終了イベントの生成
            this.exitWaitHandle = new ManualResetEvent(false);
            //----------------------
            // スレッドの生成
            //----------------------
            try
            {
                // 出力スレッドの生成
                this.outputThread = new Thread(new ThreadStart(this.DoWorkOutputThread));
                // A background thread does not keep the process alive, so lines still queued may
                // never be written if the process ends without Dispose.
                this.outputThread.IsBackground = true;
                this.outputThread.Start();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                // If the thread cannot start, the events already created stay allocated until
                // Dispose.
                return false;
            }
            //---------------------
            // 出力ファイルの整理
            //---------------------
            this.TrimFiles();
            // 初期化済みに
            this.Initialized = true;
            // 成功したかどうかを返す
            return true;
        }

        /// <summary>
        /// 解放処理 (IDisposable.Dispose)
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // The finalizer would only set the disposed flag again, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        /// <param name="disposing">Dispose()から呼ばれたか</param>
        protected virtual void Dispose(bool disposing)
        {
            //---------------------------
            // 未解放かどうかをチェックする
            //---------------------------
            if (!this.isDisposed)
            {
                // Dispose()から呼ばれた場合
                if (disposing)
                {
                    //----------------------
                    // スレッドを終了させる
                    //----------------------
                    try
                    {
                        // 終了待機イベントがある場合
                        if (this.exitWaitHandle != null)
                        {
                            // 終了待機イベントをセット
                            this.exitWaitHandle.Set();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.ToString());
                    }
                    //---------------------------
                    // 実行中であればスレッドを終了
                    //---------------------------
                    if (this.outputThread != null && this.outputThread.IsAlive)
                    {
                        // Setting the exit event above lets the thread leave its loop once no
                        // output signal is pending. Join waits at most one second, and the event
                        // cleanup below runs whether or not the thread has stopped by then.
                        try
                        {
                            // 出力スレッドの終了を待つ
                            this.outputThread.Join(1000);
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(e.ToString());
                        }
                    }
                    //------------------------
                    // 終了待機イベントの破棄
                    //------------------------
                    try
                    {
                        // 終了待機イベントがある場合
                        if (this.exitWaitHandle != null)
                        {
                            // 終了待機イベントの破棄
                            this.exitWaitHandle.Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.ToString());
                    }
                    //----------------------
                    // 出力待機イベントの破棄
                    //----------------------
                    try
                    {
                        // 出力待機イベントがある場合
                        if (this.outputWaitHandle != null)
                        {
                            // 出力待機イベントの破棄
                            this.outputWaitHandle.Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.ToString());
                    }
                }
                // 解放済みに
                this.isDisposed = true;
            }
        }

        /// <summary>
        /// 書き込みメソッド
        /// </summary>
        /// <param name="classification">分類</param>
        /// <param name="items">書き込み項目</param>
        public void Write(string classification, params string[] items)
        {
            // 初期化済みでなければ
            if (this.Initialized == false)
            {
                // Lines written before a successful Initialize are dropped, not buffered.
                return;
            }
            // 解放されていた場合
            if (this.isDisposed)
            {
                return;
            }
            //----------------------
            // 出力メッセージの生成
            //----------------------
            lock (this.outputMessageLock)
            {
                // The time is taken inside the lock, so entries are queued in the order their
                // times were read, even across threads.
                var dt = GetDateTime();
                var token = ", ";
                // Example: Write("Info", "a", "b") gives "<yyyy/MM/dd>, <HH:mm:ss>, Info, a, b",
                // with the date and time as two separate CSV columns; with no items, the line ends
                // in ", " after the classification.
                var message = dt.ToString("yyyy/MM/dd" + token + "HH:mm:ss") + token + classification + token + string.Join(token, items);
                // The time travels with the message, so the thread picks the file by when the line
                // was written, not when it is flushed.
                this.outputMessage.Add(new OutputData(message, dt));
                try
                {
                    // 次の出力を行わせるために出力スレッドに制御を戻す
                    this.outputWaitHandle.Set();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// 書き込みメソッド
        /// </summary>
        /// <param name="classification">分類</param>
        /// <param name="items">書き込み項目</param>
        public void WriteWithoutDate(string classification, params string[] items)
        {
            // 初期化済みでなければ
            if (this.Initialized == false)
            {
                return;
            }
            // 解放されていた場合
            if (this.isDisposed)
            {
                return;
            }
            //----------------------
            // 出力メッセージの生成
            //----------------------
            lock (this.outputMessageLock)
            {
                var dt = GetDateTime();
                var token = ", ";
                // Queued and signalled the same way as in Write, but the line starts with the
                // classification; the time is still taken so it can choose the day's file.
                var message = classification + token + string.Join(token, items);
                this.outputMessage.Add(new OutputData(message, dt));
                try
                {
                    // 次の出力を行わせるために出力スレッドに制御を戻す
                    this.outputWaitHandle.Set();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// 出力スレッド内で行う処理
        /// </summary>
        protected void DoWorkOutputThread()
        {
            // 出力用メッセージを受け取るバッファ
            List<OutputData> outputMessages = new List<OutputData>();
            //------------------------
            // メインループ
            //------------------------
            while (true)
            {
                // 出力を待機
                var isContinue = this.WaitOutputHandle();
                // 停止用イベントがセットされている場合
                if (isContinue == false)
                {
                    //------------------------
                    // 終了処理
                    //------------------------
                    break;
                }
                // 出力イベントをリセットする
                this.outputWaitHandle.Reset();
                // The event is reset before the queue is read under the lock. A message added
                // after this point sets the event again and is picked up on the next pass, while
                // one added earlier is taken now.
                lock (this.outputMessageLock)
                {
                    //------------------------
                    // データを取得
                    //------------------------
                    if (this.outputMessage.Count == 0)
                    {
                        // A signal with nothing queued, such as one raised for messages that an
                        // earlier pass already took, just goes back to waiting.
                        continue;
                    }
                    // Moving the queue into the thread's own list lets the lock be released before
                    // any disk or mutex wait, so writers are not blocked by file work.
                    outputMessages.Clear();
                    outputMessages.AddRange(this.outputMessage);
                    this.outputMessage.Clear();
                }
                try
                {
                    //------------------------
                    // ファイルの排他制御を行う
                    //------------------------
                    using (Mutex mutex = new Mutex(false, RAWLogger.OUTPUT_MUTEX_NAME))
                    {
                        // 排他制御開始
                        mutex.WaitOne();
                        //------------------------
                        // 出力ディレクトリを取得
                        //------------------------
                        try
                        {
                            // 出力ディレクトリがない場合で作成する
                            // Path.GetDirectoryName()が正確に動作しないケースがあるため文字列を直接指定する
                            if (!Directory.Exists(this.outputPath))
                            {
                                // The folder is recreated if it was removed after Initialize; a
                                // failure here is only traced, and writing is still attempted.
                                Directory.CreateDirectory(this.outputPath);
                            }
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(e.ToString());
                        }
                        //---------------------
                        // 出力ファイルの整理
                        //---------------------
                        this.TrimFiles();
                        //------------------------
                        // 個数でファイルに書き込む方法を切り替える
                        //------------------------
                        if (outputMessages.Count == 1)
                        {
                            // ファイルに書き込む
                            try
                            {
                                // 出力情報
                                var outputData = outputMessages[0];
                                // ファイルに出力する
                                using (StreamWriter sw = new StreamWriter(
                                    Path.Combine(this.outputFullPath, this.GetFileName(outputData.DateTime)), true, Encoding.UTF8))
                                {
                                    // Append mode creates the day's file if it is absent and adds
                                    // the line at the end.
                                    sw.WriteLine(outputData.Message);
                                }
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(ex.ToString());
                            }
                        }
                        // 2つ以上蓄積されている場合
                        else
                        {
                            //------------------------
                            // ファイルに書き込む
                            //------------------------
                            string savedfile = null;
                            // One writer stays open while consecutive entries share a file name
                            // and is swapped when the name changes; for example, a batch spanning
                            // midnight goes to two files, opened once each.
                            StreamWriter sw = null;
                            foreach (var savedata in outputMessages)
                            {
                                try
                                {
                                    var file = Path.Combine(this.outputFullPath, this.GetFileName(savedata.DateTime));
                                    if (savedfile != file)
                                    {
                                        if (sw != null)
                                        {
                                            sw.Dispose();
                                        }
                                        sw = new StreamWriter(file, true, Encoding.UTF8);
                                        savedfile = file;
                                    }
                                    sw.WriteLine(savedata.Message);
                                }
                                catch (Exception ex)
                                {
                                    // If opening the writer fails, savedfile is left as it was,
                                    // so the next entry for that file tries to open it again.
                                    Trace.WriteLine(ex.ToString());
                                }
                            }
                            // Closes the writer for the last file used in the batch.
                            if (sw != null)
                            {
                                sw.Dispose();
                            }
                        }
                        // 排他制御終了
                        mutex.ReleaseMutex();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure outside the per-line handlers, including on the mutex, is traced
                    // and the loop keeps running; that batch is not retried.
                    Trace.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// 出力待機
        /// </summary>
        /// <returns></returns>
        protected bool WaitOutputHandle()
        {
            // The output event is at index 0. When both events are set, WaitAny reports the lowest
            // index, so pending output is drained before the exit event ends the loop.
            WaitHandle[] waitHandles = new WaitHandle[]{
                this.outputWaitHandle,
                this.exitWaitHandle
            };
            int signalIndex = 0;
            try
            {
                signalIndex = WaitHandle.WaitAny(waitHandles);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // A failed wait, for example on a disposed event, is treated like the exit signal.
                return false;
            }
            if (signalIndex == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// タイムスタンプ用日時の取得
        /// </summary>
        /// <returns></returns>
        protected DateTime GetDateTime()
        {
            // Local time is used unless SetUseUTCDateTime(true) was called.
            if (this.useUtc == false)
            {
                return DateTime.Now;
            }
            return DateTime.UtcNow;
        }

        /// <summary>
        /// ファイル名の設定
        /// </summary>
        /// <returns></returns>
        protected string GetFileName(DateTime dateTime)
        {
            string name = null;
            if (this.outputName != null)
            {
                // 拡張子を除いたファイル名
                var extension = Path.GetExtension(outputName);
                // Example: the name "app.log" gives "app_", then the eight-digit yyyyMMdd date,
                // then ".log". Any folder part of the name is dropped, and a name without an
                // extension produces a file without one.
                name = Path.GetFileNameWithoutExtension(this.outputName) + "_" + dateTime.ToString("yyyyMMdd") + extension;
            }
            if (name == null)
            {
                // Reached only when no output name is set, for example giving the eight-digit date
                // followed by ".csv".
                name = dateTime.ToString("yyyyMMdd") + RAWLogger.DEFAULT_EXTENSION_NAME;
            }
            return name;
        }

        /// <summary>
        /// ファイル名(拡張子無し)の取得
        /// </summary>
        /// <returns></returns>
        protected string GetFileNameBase()
        {
            // Null when no output name is set, which TrimFiles uses to match bare date names.
            string name = null;
            if (this.outputName != null)
            {
                // 拡張子を除いたファイル名
                name = Path.GetFileNameWithoutExtension(outputName);
            }
            return name;
        }

        /// <summary>
        /// ファイル数を整理
        /// </summary>
        protected void TrimFiles()
        {
            // ファイルを削除しない場合
            if (this.LogFilesDays <= 0)
            {
                return;
            }
            string[] existFiles = null;
            try
            {
                // フォルダがなければスルー
                if (!Directory.Exists(this.outputFullPath))
                {
                    // A missing folder means there is nothing to prune.
                    return;
                }
                var fileNameBase = this.GetFileNameBase();
                // 拡張子
                var extension = DEFAULT_EXTENSION_NAME;
                if (this.outputName != null)
                {
                    // 出力名の拡張子
                    extension = Path.GetExtension(outputName);
                }
                // ファイル検索パターン
                var oldFilesPattern = "*" + extension;
                // 出力フォルダから拡張子の一致するファイルを抽出
                existFiles = Directory.GetFiles(this.outputFullPath, oldFilesPattern, SearchOption.TopDirectoryOnly);
                // ログファイル名判定用正規表現
                var regExp = "^" + (fileNameBase == null ? "" : System.Text.RegularExpressions.Regex.Escape(fileNameBase) + "_") + @"\d\d\d\d\d\d\d\d" + System.Text.RegularExpressions.Regex.Escape(extension) + "$";
                // The pattern admits only names this logger produces, such as ^app_\d{8}\.log$ for
                // "app.log" or ^\d{8}\.csv$ for a null name, so other files with the same
                // extension are not deleted.
                System.Text.RegularExpressions.Regex regex =
                    new System.Text.RegularExpressions.Regex(regExp);
                List<string> filteredFiles = new List<string>();
                // ログファイル名に一致するものだけ残す
                foreach (var existFile in existFiles)
                {
                    var existFilename = Path.GetFileName(existFile);
                    // Only the file name is matched, not the folder path.
                    if (regex.IsMatch(existFilename))
                    {
                        filteredFiles.Add(existFile);
                    }
                }
                existFiles = filteredFiles.ToArray();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                return;
            }
            // ファイルがない場合
            if (existFiles == null)
            {
                return;
            }
            // ファイルをソートする
            var comparer = StringComparer.OrdinalIgnoreCase;
            Array.Sort<string>(existFiles, comparer);
            // 消すべきファイル日時だけ取得
            var savedDate = DateTime.Today.AddDays(-this.LogFilesDays);
            // The cutoff is the name that the file for today minus LogFilesDays would have.
            // Matching names share the prefix and a fixed-width date, so string order follows date
            // order. For example, with 7 the file dated seven days ago is kept and every older one
            // sorts lower and is deleted.
            var dateText = GetFileName(savedDate);
            foreach (var file in existFiles)
            {
                var filename = Path.GetFileName(file);
                // 古いファイルならば削除
                if (string.Compare(filename, dateText) < 0)
                {
                    try
                    {
                        // A file that cannot be deleted, such as one held open elsewhere, is
                        // traced, and the remaining files are still checked.
                        File.Delete(file);
                    }
                    // 出力エラーを出す
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.ToString());
                    }
                }
            }
        }
    }
}
