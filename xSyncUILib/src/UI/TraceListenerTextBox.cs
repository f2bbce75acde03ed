/*
 * Trace listener that appends timestamped messages to a text box, moving the work onto the box's
 * UI thread when needed. CreateTraceListenerTextBox builds a TextBox, wraps it in a listener and
 * registers that listener with Trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Dorlaren.xSyncUILib.UI
{
    public class TraceOutputTextBoxHelper
    {
        static List<TraceListenerTextBox> TextBoxList = new List<TraceListenerTextBox>();

        /// <summary>
        /// Trace出力用のTextBoxを取得します.
        /// 複数回呼び出した場合、呼び出した回数分TextBoxが返されて、TraceListenerに追加されます。
        /// </summary>
        /// <returns></returns>
        public static TextBox CreateTraceListenerTextBox()
        {
            TextBox textbox = new TextBox();
            TraceListenerTextBox tlistener = new TraceListenerTextBox(textbox);
            // Initialize reads OnTrace and OnDebug, so with the defaults the listener joins Trace
            // only.
            tlistener.Initialize();
            return textbox;
        }
    }

    /// <summary>
    /// TextBoxに対してTrace情報を出力するTraceListener
    /// </summary>
    public class TraceListenerTextBox : TraceListener
    {
        public bool OnDebug
        { get; set; }

        public bool OnTrace
        { get; set; } = true;

        private TextBoxBase output;

        /// <summary>
        /// 指定されたのTextBoxに出力するTraceListenerのインスタンスを初期化
        /// </summary>
        /// <param name="output">出力先のTextBox</param>
        public TraceListenerTextBox(TextBoxBase output)
        {
            this.Name = "Trace";
            this.output = output;
        }

        /// <summary>
        /// The flags must be set before this call, because changing them later neither adds nor
        /// removes the listener.
        /// </summary>
        public void Initialize()
        {
            if (OnTrace)
            {
                Trace.Listeners.Add(this);
            }
            if (OnDebug)
            {
                Debug.Listeners.Add(this);
            }
        }

        /// <summary>
        /// Removes the listener from both collections and drops the text box, so later writes
        /// return without output.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Trace.Listeners.Contains(this))
            {
                Trace.Listeners.Remove(this);
            }
            if (Debug.Listeners.Contains(this))
            {
                Debug.Listeners.Remove(this);
            }
            output = null;
            base.Dispose(disposing);
        }

        public override void Write(string message)
        {
            // Read once, so a write queued before Dispose still has its box when it runs.
            var output = this.output;
            if (output == null)
            {
                return;
            }

            Action mainWork = () =>
            {
                // Every Write call gets its own time prefix, so a message split over several Write
                // calls shows several prefixes.
                output.AppendText(string.Format(@"[{0}] ", DateTime.Now.ToString("HH: mm:ss.fff"))); 
                output.AppendText(message);
                output.ScrollToEnd();
            };

            // Writes from other threads are queued to the box's dispatcher and run there in order,
            // while writes on the UI thread run at once.
            if (!output.Dispatcher.CheckAccess())
            {
                output.Dispatcher.BeginInvoke(mainWork, new object[0]);
            }
            else
            {
                mainWork();
            }
        }

        public override void WriteLine(string message)
        {
            // Appends a newline so the next message starts on its own line with its own prefix.
            Write(message + Environment.NewLine);
        }
    }
}
