/*
 * Writes diagnostic lines tagged with a timestamp and the calling class and method. The three
 * DEBUG-conditional methods are dropped from callers' builds unless DEBUG is defined, and their
 * bodies write nothing. The Trace variants run in every build and send output through
 * Trace.WriteLine to whatever listeners are configured.
 */
using System;
using System.Reflection;
using System.Diagnostics;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// デバッグ出力用クラス
    /// </summary>
    public static class XSyncDebugHelper
    {
        /// <summary>
        /// デバッグ出力を行う
        /// </summary>
        /// <param name="format"></param>
        /// <param name="para"></param>
        [Conditional("DEBUG")]
        public static void WriteLine(string format, params object[] para)
        {
        }

        /// <summary>
        /// メソッド名をデバッグ出力を行う
        /// </summary>
        [Conditional("DEBUG")]
        public static void WriteLineMethod()
        {
        }

        /// <summary>
        /// 呼び出し元スタック情報のデバッグ出力を行う
        /// </summary>
        [Conditional("DEBUG")]
        public static void WriteStackTrace()
        {
        }

        /// <summary>
        /// デバッグ出力を行う
        /// </summary>
        /// <param name="format"></param>
        /// <param name="para"></param>
        public static void TraceWriteLine(string format, params object[] para)
        {
            // StackFrame(1) skips this method's own frame, so the class and method named are those
            // of the caller.
            MethodBase mBase = (new StackFrame(1)).GetMethod();
            // For example, format "n={0}" with 5, called from Foo.Bar, gives "<time> ,Foo ,Bar :
            // n=5", where the time has millisecond precision.
            Trace.WriteLine(string.Format("{0} ,{1} ,{2} : ", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), mBase.ReflectedType.Name, mBase.Name) + string.Format(format, para));
        }

        /// <summary>
        /// メソッド名をデバッグ出力を行う
        /// </summary>
        public static void TraceWriteLineMethod()
        {
            MethodBase mBase = (new StackFrame(1)).GetMethod();
            Trace.WriteLine(string.Format("{0} ,{1} ,{2}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), mBase.ReflectedType.Name, mBase.Name));
        }

        /// <summary>
        /// 呼び出し元スタック情報のデバッグ出力を行う
        /// </summary>
        public static void TraceWriteStackTrace()
        {
            // Skipping one frame leaves this method out of the printed trace.
            var stackTrace = new StackTrace(1);
            Trace.WriteLine(string.Format("{0} ", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff")) + Environment.NewLine + stackTrace.ToString());
        }
    }
}
