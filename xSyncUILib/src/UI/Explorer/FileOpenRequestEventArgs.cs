/*
 * Event data that carries one file path, set in the constructor and read-only afterwards.
 */
using System;

namespace Dorlaren.xSyncUILib.UI.Explorer
{
    public class FileOpenRequestEventArgs : EventArgs
    {
        public string FilePath { get; private set; }

        public FileOpenRequestEventArgs(string filePath)
            : base()
        {
            this.FilePath = filePath;
        }
    }
}
