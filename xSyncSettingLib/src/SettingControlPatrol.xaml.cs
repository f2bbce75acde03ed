/*
 * Binds the patrol settings panel to a view model that stores the patrol interval as an index.
 * Indexes 0 to 7 map to 1, 3, 5, 10, 15, 30, 45 and 60 seconds, and 999 marks best-effort mode
 * with 0 seconds. Setting PatrolMode drives the rest: specify-time shows the time panel and
 * restores the last real index, while best-effort hides it and stores 999. Each index change
 * recomputes PatrolTimeSec, which refreshes the formatted PatrolTime text.
 */
using Dorlaren.xSyncUILib.UI;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Dorlaren.xSyncSettingLib.UI
{
    /// <summary>
    /// SettingControlPatrol.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingControlPatrol : SettingControlBase
    {
        SettingControlPatrolViewModel ViewModel;

        public SettingControlPatrol()
        {
            InitializeComponent();

        }

        public void SetViewModel(SettingControlPatrolViewModel viewModel)
        {
            this.ViewModel = viewModel;
            base.DataContext = viewModel;
        }
    }

    public class SettingControlPatrolViewModel: ViewModelBase
    {
        public event EventHandler SettingChanged;
        public SettingControlPatrolViewModel()
        {
            // The combo-box captions are read from Application.Current.Resources, so the
            // application and its resources must exist before this constructor runs.
            PatrolIntervalList = CreatePatrolIntervalItems();
        }

        public void UpdateLanguageResource()
        {
        }

        private const int PATROL_TIME_BESTEFFORT = 999;

        /// <summary>
        /// Remembers the last index that was not best-effort, so switching back to specify-time
        /// restores it. It starts at index 2, which GetPatrolTime maps to 5 seconds.
        /// </summary>
        int previousPatrolTimeEnum = 2;	// 5seconds

        private int _PatrolTimeEnum = 2;	// 5 seconds
        public int PatrolTimeEnum
        {
            get
            {
                return this._PatrolTimeEnum;
            }
            set
            {
                // The old index is saved only when it is not 999. For example, moving from 3 to
                // 999 saves 3, and a later set away from 999 keeps 3 instead of overwriting it
                // with 999.
                previousPatrolTimeEnum = this._PatrolTimeEnum == PATROL_TIME_BESTEFFORT ? this.previousPatrolTimeEnum : this._PatrolTimeEnum;
                base.SetProperty(ref this._PatrolTimeEnum, value, "PatrolTimeEnum");
                // PatrolTimeSec follows the new value even when SetProperty reported no change.
                PatrolTimeSec = GetPatrolTime(value);
            }
        }

        public string PatrolTime
        {
            get
            {
                try
                {
                    // Any exception here, such as a missing resource leaving the format string
                    // null, is caught, and an empty string is returned instead.
                    return string.Format(Application.Current.Resources["str_Setting_Patrol_Time"] as string, _PatrolTimeSec);
                }
                catch(Exception)
                {
                }
                return string.Empty;
            }
        }

        private int _PatrolTimeSec = 5;

        public int PatrolTimeSec
        {
            get
            {
                return this._PatrolTimeSec;
            }
            set
            {
                // PatrolTime is derived from this value, so its change notification is raised only
                // when the seconds actually change.
                if (base.SetProperty(ref this._PatrolTimeSec, value, "PatrolTimeSec"))
                {
                    OnPropertyChanged("PatrolTime");
                }
            }
        }

        public List<SettingComboBoxItem> PatrolIntervalList { get; set; }

        private Visibility _SpecifyTimePanelVisibility;
	    public Visibility SpecifyTimePanelVisibility
	    {
            get
            {
                return _SpecifyTimePanelVisibility;
            }
	        set
	        {
                if(base.SetProperty(ref this._SpecifyTimePanelVisibility, value, "SpecifyTimePanelVisibility"))
                {
                    OnPropertyChanged("SpecifyTimePanelVisibility");
                }
	        }
	    }


        private PatrolModeEnum _PatrolMode;
        public PatrolModeEnum PatrolMode
        {
            get
            {
                return _PatrolMode;
            }
            set
            {
                base.SetProperty(ref this._PatrolMode, value, "PatrolMode");
                // SettingChanged is raised on every set, before the visibility and interval are
                // adjusted, so handlers see the new mode with the old interval. Any mode outside
                // the two cases leaves the panel and interval unchanged.
                if (SettingChanged != null)
                {
                    SettingChanged(this, EventArgs.Empty);
                }
                switch(value)
                {
                    case PatrolModeEnum.SpecifyTime:
                        {
                            this.SpecifyTimePanelVisibility = System.Windows.Visibility.Visible;
                            // Restores the saved index; for example, 3 sets PatrolTimeSec to 10.
                            this.PatrolTimeEnum = this.previousPatrolTimeEnum;
                        }
                        break;

                    case PatrolModeEnum.BestEffort:
                        {
                            this.SpecifyTimePanelVisibility = Visibility.Collapsed;
                            this.PatrolTimeEnum = PATROL_TIME_BESTEFFORT;
                        }
                        break;
                }
            }
        }

        internal SettingControlPatrolViewModel Clone()
        {
            // The initialiser order matters. PatrolMode runs first and changes the interval
            // through its setter. The copied PatrolTimeEnum, PatrolTimeSec and
            // previousPatrolTimeEnum then overwrite that, so the clone ends with the source's
            // exact values.
            return new SettingControlPatrolViewModel()
            {
                PatrolMode = this.PatrolMode,
                PatrolTimeEnum = this.PatrolTimeEnum,
                PatrolTimeSec = this.PatrolTimeSec,
                previousPatrolTimeEnum = this.previousPatrolTimeEnum
            };
        }

        /// <summary>
        /// Converts an index to seconds: 6 gives 45, while 999 or any unknown index such as 12
        /// gives 0.
        /// </summary>
        public int GetPatrolTime(int enumTime)
        {
            int time = 5;
            switch(enumTime)
            {
                case 0:
                    {
                        time = 1;
                    }
                    break;
                case 1:
                    {
                        time = 3;
                    }
                    break;
                case 2:
                    {
                        time = 5;
                    }
                    break;
                case 3:
                    {
                        time = 10;
                    }
                    break;
                case 4:
                    {
                        time = 15;
                    }
                    break;
                case 5:
                    {
                        time = 30;
                    }
                    break;
                case 6:
                    {
                        time = 45;
                    }
                    break;
                case 7:
                    {
                        time = 60;
                    }
                    break;
                case PATROL_TIME_BESTEFFORT:
                default:
                    {
                        time = 0;
                    }
                    break;
            }
            return time;
        }

        /// <summary>
        /// The inverse of GetPatrolTime: 0 seconds maps to 999 and each listed second count maps to
        /// its index, so 15 gives 4. Any other count, such as 20, falls through and returns 5, the
        /// 30-second index.
        /// </summary>
        public int GetPatrolTimeEnum(int time)
        {
            int enumTime = 5;
            switch(time)
            {
                case 0:
                    {
                        enumTime = PATROL_TIME_BESTEFFORT;
                    }
                    break;
                case 1:
                    {
                        enumTime = 0;
                    }
                    break;
                case 3:
                    {
                        enumTime = 1;
                    }
                    break;
                case 5:
                    {
                        enumTime = 2;
                    }
                    break;
                case 10:
                    {
                        enumTime = 3;
                    }
                    break;
                case 15:
                    {
                        enumTime = 4;
                    }
                    break;
                case 30:
                    {
                        enumTime = 5;
                    }
                    break;
                case 45:
                    {
                        enumTime = 6;
                    }
                    break;
                case 60:
                    {
                        enumTime = 7;
                    }
                    break;
                default:
                    {
                        
                    }
                    break;
            }

            return enumTime;
        }

        /// <summary>
        /// Each entry pairs a caption from the application resources with its PatrolModeEnum value;
        /// best-effort comes first in the list.
        /// </summary>
        private List<SettingComboBoxItem> CreatePatrolIntervalItems()
        {
            return new List<SettingComboBoxItem>()
            {
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_Startup_Startup_Patrol_BestEffort"] as string, PatrolModeEnum.BestEffort),
                new SettingComboBoxItem(Application.Current.Resources["str_SettingDialog_Startup_Startup_Patrol_SpecifyTime"] as string, PatrolModeEnum.SpecifyTime)
            };
        }
    }
}
