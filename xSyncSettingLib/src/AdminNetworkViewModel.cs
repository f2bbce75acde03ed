/*
 * Holds four network ports as strings so they can be bound to text fields, plus integer defaults
 * that SetDefault copies into them. Each port setter stores the text only if it parses to an
 * integer from 0 to 65535, or if it is null or empty. Any other input is dropped without notice,
 * so a stored value is always blank or in range. Clone copies both the defaults and the current
 * values into a new instance.
 */
using Dorlaren.xSyncUILib.UI;

namespace Dorlaren.xSyncSettingLib.UI
{
    public class AdminNetworkViewModel : ViewModelBase
    {
        /// <summary>
        /// The defaults are plain ints with no range check of their own. SetDefault passes them
        /// through the string setters, so a default outside 0–65535 leaves that port unchanged.
        /// </summary>
        public int DefaultMainTcpPort { get; set; }

        public int DefaultLiveBroadcastTcpPort { get; set; }

        public int DefaultDiscoverUdpPort { get; set; }

        public int DefaultConvocationUdpPort { get; set; }

        #region プロパティ

        private string _MainTcpPort;

        public string MainTcpPort
        {
            get { return _MainTcpPort; }
            set
            {
                int num;
                // int.TryParse also accepts surrounding whitespace and a leading sign, and the raw
                // text is stored rather than num. For example, "8080" is kept, while "70000" or
                // "abc" is discarded and the previous value stays.
                if (int.TryParse(value, out num))
                {
                    if (0 <= num && num < 65536)
                    {
                        SetProperty(ref _MainTcpPort, value);
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    // Clearing the field is accepted. A string that is neither numeric nor empty
                    // reaches neither branch and is ignored.
                    SetProperty(ref _MainTcpPort, value);
                }
            }
        }

        private string _LiveBroadcastTcpPort;

        public string LiveBroadcastTcpPort
        {
            get { return _LiveBroadcastTcpPort; }
            set
            {
                int num;
                // This uses the same range and empty-string rule as MainTcpPort.
                if (int.TryParse(value, out num))
                {
                    if (0 <= num && num < 65536)
                    {
                        SetProperty(ref _LiveBroadcastTcpPort, value);
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    SetProperty(ref _LiveBroadcastTcpPort, value);
                }
            }
        }

        private string _DiscoverUdpPort;

        public string DiscoverUdpPort
        {
            get { return _DiscoverUdpPort; }
            set
            {
                int num;
                if (int.TryParse(value, out num))
                {
                    if (0 <= num && num < 65536)
                    {
                        SetProperty(ref _DiscoverUdpPort, value);
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    SetProperty(ref _DiscoverUdpPort, value);
                }
            }
        }

        private string _ConvocationUdpPort;

        public string ConvocationUdpPort
        {
            get { return _ConvocationUdpPort; }
            set
            {
                int num;
                if (int.TryParse(value, out num))
                {
                    if (0 <= num && num < 65536)
                    {
                        SetProperty(ref _ConvocationUdpPort, value);
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    SetProperty(ref _ConvocationUdpPort, value);
                }
            }
        }

        #endregion

        public AdminNetworkViewModel()
        {
        }

        public void UpdateLanguageResource()
        {
        }

        /// <summary>
        /// Each default is converted with ToString and assigned through the public setters, so it
        /// gets the same range check as typed input.
        /// </summary>
        public void SetDefault()
        {
            this.MainTcpPort = this.DefaultMainTcpPort.ToString();
            this.LiveBroadcastTcpPort = this.DefaultLiveBroadcastTcpPort.ToString();
            this.DiscoverUdpPort = this.DefaultDiscoverUdpPort.ToString();
            this.ConvocationUdpPort = this.DefaultConvocationUdpPort.ToString();
        }

        /// <summary>
        /// The object initializer assigns the ports through their setters. They are checked again,
        /// and since they already passed once, the copy holds the same text.
        /// </summary>
        internal AdminNetworkViewModel Clone()
        {
            return new AdminNetworkViewModel()
            {
                DefaultMainTcpPort = this.DefaultMainTcpPort,
                DefaultLiveBroadcastTcpPort = this.DefaultLiveBroadcastTcpPort,
                DefaultDiscoverUdpPort = this.DefaultDiscoverUdpPort,
                DefaultConvocationUdpPort = this.DefaultConvocationUdpPort,
                MainTcpPort = this.MainTcpPort,
                LiveBroadcastTcpPort = this.LiveBroadcastTcpPort,
                DiscoverUdpPort = this.DiscoverUdpPort,
                ConvocationUdpPort = this.ConvocationUdpPort,
            };
        }
    }
}
