/*
 * Acts as a bindable view model for the stability-control unit: incoming status, voltage and
 * actuator values are assigned to properties, whose setters pick images, advance event,
 * intervention and error counters, write those counters to small text files in the documents
 * folder and, when enabled, call App's notification methods. A 200 ms timer blinks the status
 * image while statuses 4 to 6 are active. A one-second timer reads a Stopwatch to show the current
 * duration and adds one second per tick to a persisted total of hours, minutes and seconds. Layout
 * sizes and margins are read from shared values on App. Before durations advance,
 * StopwatchtimerStart must start the one-second timer and the Stopwatch must be running, which
 * StopPageTimer does.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Timer = System.Timers.Timer;

namespace LanleRex.BindingEngine
{
    public class Binding_Alko : INotifyPropertyChanged
    {
        int tempHour;
        int tempMinute;
        int tempSeconds;
        int tempMilliseconds;

        public event PropertyChangedEventHandler PropertyChanged;

        public Color borderColourOn = Color.LightSkyBlue;
        public Color borderColourOff = Color.SlateGray;
        public Color wasteBorderColourOn = Color.Orange;
        private float _defaultButtonSizeMaxWidthWater;
        private float _textSizeUnderPowerDials;
        private float _defaultDialButtonsSize;
        private Thickness _marginDialsWaterPage;
        private Thickness _marginButtonsBottom;
        private float _defaultButtonSizeMinimumHeight;
        private float _defaultButtonSizeMinimumWidthWater;
        private float _DefaultButtonTextSizes;
        private float _textSizeUnderDials;
        private float _textSizePageTitle;
        private int _pageHomeButtonsSquareShape;
        private int _pageHomeButtonsSquareShapeSmall;
        private Thickness _marginWaterButtonsBottom;
        private Thickness _marginDialsConverted;

        private float _textSizeSmall;
        private float _textSizeMedium;
        private float _textSizeLarge;
        private float _marginSize;
        private float _borderWidth;
        private float _borderRadius;
        private float _cornerRadius;
        private float _cornerRadiusSmall;
        private float _borderRadiusSmall;
        private float _borderWidthSmall;

        /// <summary>
        /// Folder for every counter and setting file the setters write; each write replaces the
        /// whole file, and any IO exception surfaces in the setter that caused it.
        /// </summary>
        private string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Blink timer: while enabled it flips StatusImageVisibility. The status setter turns it on
        /// for statuses 4 to 6 and off for 0 to 3 and 7.
        /// </summary>
        private Timer timer = new Timer();

        /// <summary>
        /// Times the current session; StopWatchtimerUpdate formats its Elapsed value into
        /// CurrentDuration. It is public, and StopPageTimer is what starts it here.
        /// </summary>
        public Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Calls StopWatchtimerUpdate once a second while running; each tick also adds one second
        /// to the persisted total time.
        /// </summary>
        public Timer stopwatchTimerUpdate = new Timer();

        /// <summary>
        /// One latch per counted status: isActive for 1, isWaistingText for 2, isErrors for 3,
        /// isErrors1 for 4, isInterventions for 5, isSelfTest for 6 and isAtcBlocked for 7. A latch
        /// is set the first time its status arrives, so repeats add nothing until another status
        /// clears it.
        /// </summary>
        bool isInterventions;
        bool isErrors;
        bool isErrors1;
        bool isActive;
        bool isWaistingText;
        bool isSelfTest;
        bool isAtcBlocked;

        private int _atcStatus;
        private double _atcVoltage;
        private int _actStatusLED;
        private int _actHistogram;
        private int _atcActuatorStatus;
        private bool _isNotificationsEnabled;
        private bool _textBoxPopUp;
        private string _currentEvents;
        private string _currentInterventions;
        private string _currentErrors;
        private string _currentDuration;
        private string _currentVoltage;
        private string _totalEvents;
        private string _totalInterventions;
        private string _totalErrors;
        private int _currentTimeHour;
        private int _currentTimeMinute;
        private int _currentTimeSecond;
        private string _totalDuration;
        private int _currentEventsInt;
        private int _currentInterventionsInt;
        private int _currentErrorsInt;
        private int _currentDurationInt;
        private int _currentVoltageInt;
        private int _totalEventsInt;
        private int _totalInterventionsInt;
        private int _totalErrorsInt;
        private int _totalTimeHour;
        private int _totalTimeMinute;
        private int _totalTimeSecond;
        private int _totalDurationInt;
        private Thickness _popupMarginBoxShape;
        private Thickness _popupMarginButtons;

        private bool _statusImageVisibility;
        private ImageSource _statusImage;
        private ImageSource _alarmsActiveImage;
        private ImageSource _atcActuatorStatusImage;
        private bool _atcWarningEvent;


        /// <summary>
        /// Sets up both timers. InitialiseStopwatchTimer enables the one-second timer and the next
        /// line stops it at once, so no duration ticks happen until StopwatchtimerStart is called.
        /// </summary>
        public Binding_Alko()
        {
            InitialiseTimer();
            InitialiseStopwatchTimer();
            stopwatchTimerUpdate.Stop();

        }

        private void InitialiseTimer()
        {
            // Replaces the instance from the field initializer, so the handler below is attached
            // to this new timer only.
            timer = new Timer();

            if (timer != null)
            {
                // Removing before adding keeps the handler attached once, even if this method runs
                // again.
                timer.Elapsed -= StartPageRefreshTimerAsync;
                timer.Elapsed += StartPageRefreshTimerAsync;
                timer.Interval = 200;
                // Start followed by Enabled = false leaves the timer stopped with its settings in
                // place; the status setter enables it later.
                timer.Start();
                timer.Enabled = false;
                timer.AutoReset = true;
            }
        }

        private void InitialiseStopwatchTimer()
        {
            if (stopwatchTimerUpdate != null)
            {
                // Remove-then-add keeps a single subscription, as with the blink timer.
                stopwatchTimerUpdate.Elapsed -= StopWatchtimerUpdate;
                stopwatchTimerUpdate.Elapsed += StopWatchtimerUpdate;
                stopwatchTimerUpdate.Interval = 1000;
                stopwatchTimerUpdate.Enabled = true;
                stopwatchTimerUpdate.AutoReset = true;
            }
        }


        /// <summary>
        /// Pauses the once-a-second duration updates and total-time counting; the Stopwatch itself
        /// keeps running.
        /// </summary>
        public void StopwatchtimerStop()
        {
            stopwatchTimerUpdate.Stop();
        }

        /// <summary>
        /// Resumes the one-second ticks; this is required after construction, which leaves the
        /// timer stopped.
        /// </summary>
        public void StopwatchtimerStart()
        {
            stopwatchTimerUpdate.Start();
        }

        #region Variables

        /// <summary>
        /// Layout values follow one pattern: the getter returns the shared value on App, not the
        /// backing field. A set only stores the field and, when it differs from the last value set,
        /// raises a change, which makes bindings re-read the App value.
        /// </summary>
        public float DefaultButtonSizeMaxWidthWater
        {
            get => App.DefaultButtonSizeMaxWidthWater;
            set
            {
                if (_defaultButtonSizeMaxWidthWater != value)
                {
                    _defaultButtonSizeMaxWidthWater = value;
                    OnPropertyChanged(nameof(DefaultButtonSizeMaxWidthWater));
                }
            }
        }
        public float TextSizeUnderPowerDials
        {
            get => App.TextSizeUnderPowerDials;
            set
            {
                if (_textSizeUnderPowerDials != value)
                {
                    _textSizeUnderPowerDials = value;
                    OnPropertyChanged(nameof(TextSizeUnderPowerDials));
                }
            }
        }

        public float DefaultDialButtonsSize
        {
            get => App.DefaultDialButtonsSize;
            set
            {
                if (_defaultDialButtonsSize != value)
                {
                    _defaultDialButtonsSize = value;
                    OnPropertyChanged(nameof(DefaultDialButtonsSize));
                }
            }
        }

        public Thickness MarginDialsWaterPage
        {
            get => App.marginDialsWaterPage;
            set
            {
                if (_marginDialsWaterPage != value)
                {
                    _marginDialsWaterPage= value;
                    OnPropertyChanged(nameof(MarginDialsWaterPage));
                }
            }
        }

        public Thickness marginButtonsBottom
        {
            get => App.marginButtonsBottom;
            set
            {
                if (_marginButtonsBottom != value)
                {
                    _marginButtonsBottom = value;
                    OnPropertyChanged(nameof(marginButtonsBottom));
                }
            }
        }

        public float DefaultButtonSizeMinimumHeight
        {
            get => App.DefaultButtonSizeMinimumHeight;
            set
            {
                if (_defaultButtonSizeMinimumHeight != value)
                {
                    _defaultButtonSizeMinimumHeight = value;
                    OnPropertyChanged(nameof(DefaultButtonSizeMinimumHeight));
                }
            }
        }

        public float DefaultButtonSizeMinimumWidthWater
        {
            get => App.DefaultButtonSizeMinimumWidthWater;
            set
            {
                if (_defaultButtonSizeMinimumWidthWater != value)
                {
                    _defaultButtonSizeMinimumWidthWater = value;
                    OnPropertyChanged(nameof(DefaultButtonSizeMinimumWidthWater));
                }
            }
        }

        public float DefaultButtonTextSizes
        {
            get => App.DefaultButtonTextSizes;
            set
            {
                if (_DefaultButtonTextSizes != value)
                {
                    _DefaultButtonTextSizes = value;
                    OnPropertyChanged(nameof(DefaultButtonTextSizes));
                }
            }
        }

        public float TextSizeUnderDials
        {
            get => App.TextSizeUnderDials;
            set
            {
                if (_textSizeUnderDials != value)
                {
                    _textSizeUnderDials = value;
                    OnPropertyChanged(nameof(TextSizeUnderDials));
                }
            }
        }

        public float TextSizePageTitle
        {
            get => App.TextSizePageTitle;
            set
            {
                if (_textSizePageTitle != value)
                {
                    _textSizePageTitle = value;
                    OnPropertyChanged(nameof(TextSizePageTitle));
                }
            }
        }

        public int PageHomeButtonsSquareShape
        {
            get => App.pageHomeButtonsSquareShape;
            set
            {
                if (_pageHomeButtonsSquareShape != value)
                {
                    _pageHomeButtonsSquareShape = value;
                    OnPropertyChanged(nameof(PageHomeButtonsSquareShape));
                }
            }
        }

        public int PageHomeButtonsSquareShapeSmall
        {
            get => App.pageHomeButtonsSquareShapeSmall;
            set
            {
                if (_pageHomeButtonsSquareShapeSmall != value)
                {
                    _pageHomeButtonsSquareShapeSmall = value;
                    OnPropertyChanged(nameof(PageHomeButtonsSquareShapeSmall));
                }
            }
        }

        public Thickness marginWaterButtonsBottom
        {
            get => App.marginWaterButtonsBottom;
            set
            {
                if (_marginWaterButtonsBottom != value)
                {
                    _marginWaterButtonsBottom = value;
                    OnPropertyChanged(nameof(marginWaterButtonsBottom));
                }
            }
        }

        public Thickness MarginDialsConverted
        {
            get => App.marginDials;
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged(nameof(MarginDialsConverted));
                }
            }
        }

        /// <summary>
        /// The change raised here carries the name TextSizeSmall.
        /// </summary>
        public float TextSizeSmall
        {
            get => App.TextSizeSmall;
            set
            {
                if (_textSizeSmall != value)
                {
                    _textSizeSmall = value;
                    OnPropertyChanged(nameof(TextSizeSmall));
                }
            }
        }

        public float TextSizeMedium
        {
            get => App.TextSizeMedium;
            set
            {
                if (_textSizeMedium != value)
                {
                    _textSizeMedium = value;
                    OnPropertyChanged(nameof(TextSizeMedium));
                }
            }
        }
        public float TextSizeLarge
        {
            get => App.TextSizeLarge;
            set
            {
                if (_textSizeLarge != value)
                {
                    _textSizeLarge = value;
                    OnPropertyChanged(nameof(TextSizeLarge));
                }
            }
        }

        /// <summary>
        /// Unlike the other layout values, this one reads its own field, so a set changes what the
        /// getter returns.
        /// </summary>
        public float MarginSize
        {
            get => _marginSize;
            set
            {
                if (_marginSize != value)
                {
                    _marginSize = value;
                    OnPropertyChanged(nameof(MarginSize));
                }
            }
        }

        public float BorderWidth
        {
            get => App.borderWidth;
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    OnPropertyChanged(nameof(BorderWidth));
                }
            }
        }

        public float BorderRadius
        {
            get => App.borderRadius;
            set
            {
                if (_borderRadius != value)
                {
                    _borderRadius = value;
                    OnPropertyChanged(nameof(BorderRadius));
                }
            }
        }

        public float CornerRadius
        {
            get => App.cornerRadius;
            set
            {
                if (_cornerRadius != value)
                {
                    _cornerRadius = value;
                    OnPropertyChanged(nameof(CornerRadius));
                }
            }
        }
        public float cornerRadiusSmall
        {
            get => App.cornerRadiusSmall;
            set
            {
                if(_cornerRadiusSmall != value)
                {
                    _cornerRadiusSmall = value;
                    OnPropertyChanged(nameof(cornerRadiusSmall));
                }
            }
        }

        public float BorderRadiusSmall
        {
            get => App.borderRadiusSmall;
            set
            {
                if (_borderRadiusSmall != value)
                {
                    _borderRadiusSmall = value;
                    OnPropertyChanged(nameof(BorderRadiusSmall));
                }
            }
        }

        public float BorderWidthSmall
        {
            get => App.borderWidthSmall;
            set
            {
                if (_borderWidthSmall != value)
                {
                    _borderWidthSmall = value;
                    OnPropertyChanged(nameof(BorderWidthSmall));
                }
            }
        }

        #endregion

        /// <summary>
        /// Every set runs the branch for its value, even a repeat, so the image and blink timer
        /// follow each update while counters move only through the latches. Values outside 0 to 7
        /// match no branch: only the stored value and its change notice update.
        /// </summary>
        public int AtcStatus
        {
            get => _atcStatus;
            set
            {
                _atcStatus = value;

                // Status 0 clears every latch except isSelfTest, so a following 1, 2, 3, 4, 5 or 7
                // is counted again.
                if (_atcStatus == 0)
                {
                    // The string converts implicitly to a file-based ImageSource.
                    StatusImage = "atc_status_0";
                    // Statuses 0 to 3 and 7 stop the blink and force the image visible, because a
                    // stopped blink could otherwise leave it hidden.
                    timer.Enabled = false;
                    StatusImageVisibility = true;
                    isErrors = false;
                    isErrors1 = false;
                    isInterventions = false;
                    isActive = false;
                    isAtcBlocked = false;
                    isWaistingText = false;
                }
                else if (_atcStatus == 1)
                {
                    StatusImage = "atc_status_1";
                    timer.Enabled = false;
                    StatusImageVisibility = true;
                    isErrors = false;
                    isErrors1 = false;
                    isInterventions = false;
                    isAtcBlocked = false;
                    isSelfTest = false;
                    isWaistingText = false;

                    // Counts an event only when status 1 is entered. For example, 1, 1, 1 counts
                    // once, while 1, 0, 1 counts twice because status 0 clears isActive.
                    if (isActive == false)
                    {
                        CurrentEventsInt++;
                        TotalEventsInt++;
                        isActive = true;
                        // Only the current count is written here; TotalEventsInt writes its own
                        // file in its setter.
                        string file = Path.Combine(documentsPath, "_currentEvents.txt");
                        File.WriteAllText(file, CurrentEventsInt.ToString());
                    }
                }
                else if (_atcStatus == 2)
                {
                    StatusImage = "atc_status_2";
                    timer.Enabled = false;
                    StatusImageVisibility = true;
                    isErrors = false;
                    isErrors1 = false;
                    isInterventions = false;
                    isSelfTest = false;
                    isActive = false;
                    isAtcBlocked = false;

                    // Entering status 2 counts as an event and, with notifications on, raises the
                    // status notification once for each entry.
                    if (isWaistingText == false)
                    {
                        CurrentEventsInt++;
                        TotalEventsInt++;
                        isWaistingText = true;
                        string file = System.IO.Path.Combine(documentsPath, "_currentEvents.txt");
                        File.WriteAllText(file, CurrentEventsInt.ToString());
                        if (IsNotificationsEnabled)
                        {
                            App.NotificationAndroidATCStatus();
                        }
                    }
                }
                else if (_atcStatus == 3)
                {
                    StatusImage = "atc_status_3";
                    timer.Enabled = false;
                    StatusImageVisibility = true;
                    isErrors1 = false;
                    isInterventions = false;
                    isActive = false;
                    isSelfTest = false;
                    isWaistingText = false;
                    isAtcBlocked = false;

                    // Errors are counted under isErrors, while status 4 uses isErrors1. Going from
                    // 3 to 4 therefore counts two errors, because 4 clears isErrors and 3 clears
                    // isErrors1.
                    if (isErrors == false)
                    {
                        CurrentErrorsInt++;
                        TotalErrorsInt++;
                        isErrors = true;
                        // Statuses 3 and 4 both write the current error count to this same file.
                        string file = System.IO.Path.Combine(documentsPath, "_currentAtcError.txt");
                        File.WriteAllText(file, CurrentErrorsInt.ToString());
                        if (IsNotificationsEnabled)
                        {
                            App.NotificationAndroidATCError();
                        }
                    }
                }
                else if (_atcStatus == 4)
                {
                    // Same image as status 3, but this status blinks it.
                    StatusImage = "atc_status_3";
                    // Statuses 4 to 6 leave StatusImageVisibility to the blink timer, which
                    // toggles it on each tick.
                    timer.Enabled = true;

                    isErrors = false;
                    isInterventions = false;
                    isActive = false;
                    isAtcBlocked = false;
                    isSelfTest = false;
                    isWaistingText = false;

                    if (isErrors1 == false)
                    {
                        CurrentErrorsInt++;
                        TotalErrorsInt++;
                        isErrors1 = true;
                        string file = Path.Combine(documentsPath, "_currentAtcError.txt");
                        File.WriteAllText(file, CurrentErrorsInt.ToString());
                        if (IsNotificationsEnabled)
                        {
                            App.NotificationAndroidATCError();
                        }
                    }
                }
                else if (_atcStatus == 5)
                {
                    StatusImage = "atc_status_5";
                    timer.Enabled = true;

                    isErrors = false;
                    isErrors1 = false;
                    isActive = false;
                    isAtcBlocked = false;
                    isSelfTest = false;
                    isWaistingText = false;

                    // Interventions are counted on entering status 5, and with notifications on
                    // this raises the warning notification rather than the error one.
                    if (isInterventions == false)
                    {
                        CurrentInterventionsInt++;
                        TotalInterventionsInt++;
                        isInterventions = true;
                        string file = Path.Combine(documentsPath, "_currentInterventions.txt");
                        File.WriteAllText(file, CurrentInterventionsInt.ToString());
                        if (IsNotificationsEnabled)
                        {
                            App.NotificationAndroidATCWarning();
                        }
                    }
                }
                else if (_atcStatus == 6)
                {
                    StatusImage = "atc_status_6";
                    timer.Enabled = true;

                    isErrors = false;
                    isErrors1 = false;
                    isInterventions = false;
                    isAtcBlocked = false;
                    isWaistingText = false;
                    isActive = false;

                    // Counted as an event. Its latch isSelfTest is cleared by statuses 1, 2, 3, 4,
                    // 5 and 7 but not by 0, so 6, 0, 6 counts one event.
                    if (isSelfTest == false)
                    {
                        CurrentEventsInt++;
                        TotalEventsInt++;
                        isSelfTest = true;
                        string file = Path.Combine(documentsPath, "_currentEvents.txt");
                        File.WriteAllText(file, CurrentEventsInt.ToString());
                        if (IsNotificationsEnabled)
                        {
                            App.NotificationAndroidATCStatus();
                        }
                    }
                }
                else if (_atcStatus == 7)
                {
                    StatusImage = "atc_status_7";
                    timer.Enabled = false;
                    StatusImageVisibility = true;

                    isErrors = false;
                    isErrors1 = false;
                    isInterventions = false;
                    isSelfTest = false;
                    isWaistingText = false;
                    isActive = false;

                    // Entering status 7 counts as an event, not an error, yet with notifications
                    // on it raises the error notification.
                    if (isAtcBlocked == false)
                    {
                        CurrentEventsInt++;
                        TotalEventsInt++;
                        isAtcBlocked = true;
                        string file = Path.Combine(documentsPath, "_currentEvents.txt");
                        File.WriteAllText(file, CurrentEventsInt.ToString());
                        if (IsNotificationsEnabled)
                        {
                            App.NotificationAndroidATCError();
                        }
                    }
                }
                // Raised after the image, counters and files are updated, so listeners see the new
                // state.
                OnPropertyChanged(nameof(AtcStatus));
            }
        }
        /// <summary>
        /// Also sets the display text. Example: 12.34 gives "12.3", so CurrentVoltage becomes "
        /// Voltage = 12.3V"; formatting uses the current culture, so the separator may be a comma.
        /// </summary>
        public double AtcVoltage
        {
            get => _atcVoltage;
            set
            {
                _atcVoltage = value;
                CurrentVoltage = _atcVoltage.ToString("0.0");
                OnPropertyChanged(nameof(AtcVoltage));
            }
        }
        public int ActStatusLED
        {
            get => _actStatusLED;
            set
            {
                _actStatusLED = value;
                OnPropertyChanged(nameof(ActStatusLED));
            }
        }
        public int ActHistogram
        {
            get => _actHistogram;
            set
            {
                _actHistogram = value;
                OnPropertyChanged(nameof(ActHistogram));
            }
        }
        /// <summary>
        /// Values 0 to 6 select images alko_0 to alko_6. Any other value keeps the previous image
        /// but still raises the change.
        /// </summary>
        public int AtcActuatorStatus
        {
            get => _atcActuatorStatus;
            set
            {
                _atcActuatorStatus = value;
                if (_atcActuatorStatus == 0)
                {
                    ActActuatorStatusImage = "alko_0";
                }
                else if (_atcActuatorStatus == 1)
                {
                    ActActuatorStatusImage = "alko_1";
                }
                else if (_atcActuatorStatus == 2)
                {
                    ActActuatorStatusImage = "alko_2";
                }
                else if (_atcActuatorStatus == 3)
                {
                    ActActuatorStatusImage = "alko_3";
                }
                else if (_atcActuatorStatus == 4)
                {
                    ActActuatorStatusImage = "alko_4";
                }
                else if (_atcActuatorStatus == 5)
                {
                    ActActuatorStatusImage = "alko_5";
                }
                else if (_atcActuatorStatus == 6)
                {
                    ActActuatorStatusImage = "alko_6";
                }

                OnPropertyChanged(nameof(AtcActuatorStatus));
            }
        }
        /// <summary>
        /// The status setter and AtcWarningEvent read this flag at the moment they would notify, so
        /// turning it off silences later notifications only.
        /// </summary>
        public bool IsNotificationsEnabled
        {
            get => _isNotificationsEnabled;
            set
            {
                _isNotificationsEnabled = value;
                if (_isNotificationsEnabled == true)
                {
                    AlarmsActiveImage = "alerts_active_button";
                }
                else
                {
                    AlarmsActiveImage = "alerts_inactive_button";
                }
                // Writes "True" or "False" on every set, even when the value is unchanged.
                string file = Path.Combine(documentsPath, "_alkoNotificationsEnabled.txt");
                File.WriteAllText(file, IsNotificationsEnabled.ToString());

                OnPropertyChanged(nameof(IsNotificationsEnabled));
            }
        }
        public bool TextBoxPopUp
        {
            get => _textBoxPopUp;
            set
            {
                _textBoxPopUp = value;
                OnPropertyChanged(nameof(TextBoxPopUp));
            }
        }

        /// <summary>
        /// The setter stores its input with a prefix, so the getter returns the prefixed text;
        /// feeding that back into the setter would prefix it twice. Example: "3" becomes "   Events
        /// = 3".
        /// </summary>
        public string CurrentEvents
        {
            get =>
            _currentEvents;
            set
            {
                _currentEvents = value;
                _currentEvents = string.Format("   Events = " + _currentEvents);
                OnPropertyChanged(nameof(CurrentEvents));
            }
        }
        public string CurrentInterventions
        {
            get =>
            _currentInterventions;
            set
            {
                _currentInterventions = value;
                _currentInterventions = string.Format("   Interventions = " + _currentInterventions);
                OnPropertyChanged(nameof(CurrentInterventions));
            }
        }
        public string CurrentErrors
        {
            get =>
            _currentErrors;
            set
            {
                _currentErrors = value;
                _currentErrors = string.Format("   Errors = " + _currentErrors);
                OnPropertyChanged(nameof(CurrentErrors));
            }
        }

        /// <summary>
        /// Set once a second by StopWatchtimerUpdate. Each set rewrites _CurrentDuration.txt with
        /// the prefixed text, such as "   Duration: 0h, 1m, 5s".
        /// </summary>
        public string CurrentDuration
        {
            get => _currentDuration;
            set
            {
                _currentDuration = value;
                _currentDuration = string.Format("   Duration: " + _currentDuration);

                string file = Path.Combine(documentsPath, "_CurrentDuration.txt");
                File.WriteAllText(file, CurrentDuration.ToString());

                OnPropertyChanged(nameof(CurrentDuration));
            }
        }
        /// <summary>
        /// Filled both by AtcVoltage, with one decimal, and by CurrentVoltageInt, as a whole
        /// number; whichever was set last is shown.
        /// </summary>
        public string CurrentVoltage
        {
            get => _currentVoltage;
            set
            {
                _currentVoltage = value;
                _currentVoltage = string.Format("   Voltage = " + _currentVoltage + "V");
                OnPropertyChanged(nameof(CurrentVoltage));
            }
        }

        /// <summary>
        /// Display text for TotalEventsInt; "5" becomes "   Events: 5", with a colon where the
        /// current-count texts use an equals sign.
        /// </summary>
        public string TotalEvents
        {
            get => _totalEvents;
            set
            {
                _totalEvents = value;
                _totalEvents = string.Format("   Events: " + _totalEvents);
                OnPropertyChanged(nameof(TotalEvents));
            }
        }
        public string TotalInterventions
        {
            get => _totalInterventions;
            set
            {
                _totalInterventions = value;
                _totalInterventions = string.Format("   Interventions: " + _totalInterventions);
                OnPropertyChanged(nameof(TotalInterventions));
            }
        }
        public string TotalErrors
        {
            get => _totalErrors;
            set
            {
                _totalErrors = value;
                _totalErrors = string.Format("   Errors: " + _totalErrors);
                OnPropertyChanged(nameof(TotalErrors));
            }
        }

        /// <summary>
        /// Stores the value only on change, but the notice it raises on every set names
        /// TotalTimeHour.
        /// </summary>
        public int currentTimeHour
        {
            get => _currentTimeHour;

            set
            {
                if (_currentTimeHour != value)
                {
                    _currentTimeHour = value;
                }
                OnPropertyChanged(nameof(TotalTimeHour));
            }
        }

        /// <summary>
        /// Same pattern as currentTimeHour; the notice names TotalTimeMinute.
        /// </summary>
        public int currentTimeMinute
        {
            get => _currentTimeMinute;

            set
            {
                if (_currentTimeMinute != value)
                {
                    _currentTimeMinute = value;
                }
                OnPropertyChanged(nameof(TotalTimeMinute));
            }
        }

        /// <summary>
        /// A new value of 60 or more adds one to TotalTimeMinute, which persists it. The value
        /// itself is stored as given, not wrapped back to zero, and the notice names
        /// TotalTimeSecond.
        /// </summary>
        public int currentTimeSecond
        {
            get => _currentTimeSecond;

            set
            {
                if (_currentTimeSecond != value)
                {
                    _currentTimeSecond = value;

                    if (_currentTimeSecond >= 60)
                    {
                        TotalTimeMinute++;
                    }

                }
                OnPropertyChanged(nameof(TotalTimeSecond));
            }
        }

        /// <summary>
        /// Stops the blink timer, leaving StatusImageVisibility at its last value, and starts the
        /// Stopwatch; the one-second timer is left alone. AutoReset is left true, so a later
        /// status 4, 5 or 6 that enables the timer gets a steady blink again.
        /// </summary>
        public void StopPageTimer()
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Stop();
            }
            stopwatch.Start();
        }
        /// <summary>
        /// Runs on a thread-pool thread, so the changes it raises reach PropertyChanged handlers
        /// off the UI thread. Elapsed.Hours is the hour component from 0 to 23, so whole days are
        /// not shown. TotalTimeSecond is raised and persisted before CalculatetotalTime carries it.
        /// </summary>
        void StopWatchtimerUpdate(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
        {
            var currentTime = string.Format("{0}h, {1}m, {2}s", stopwatch.Elapsed.Hours, stopwatch.Elapsed.Minutes, stopwatch.Elapsed.Seconds);
            CurrentDuration = currentTime;
            TotalTimeSecond++;
            CalculatetotalTime();
        }

        /// <summary>
        /// Flips visibility on each 200 ms tick, so the image is shown for 200 ms and hidden for
        /// 200 ms; this also runs on a timer thread.
        /// </summary>
        void StartPageRefreshTimerAsync(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
        {
            StatusImageVisibility = !StatusImageVisibility;
        }


        /// <summary>
        /// Display text for the carried total, for example "   Total Duration: 1h, 0m, 0s".
        /// </summary>
        public string TotalDuration
        {
            get => _totalDuration;
            set
            {
                _totalDuration = value;
                _totalDuration = string.Format("   Total Duration: " + _totalDuration);
                OnPropertyChanged(nameof(TotalDuration));
            }
        }

        /// <summary>
        /// Writes _totalTimeHour.txt only when the value changes, but raises the change on every
        /// set.
        /// </summary>
        public int TotalTimeHour
        {
            get => _totalTimeHour;

            set
            {
                if (_totalTimeHour != value)
                {
                    _totalTimeHour = value;

                    string file = Path.Combine(documentsPath, "_totalTimeHour.txt");
                    File.WriteAllText(file, TotalTimeHour.ToString());
                }

                OnPropertyChanged(nameof(TotalTimeHour));
            }
        }

        /// <summary>
        /// Persisted to _totalTimeMinute.txt on change; currentTimeSecond and CalculatetotalTime
        /// both increase it.
        /// </summary>
        public int TotalTimeMinute
        {
            get => _totalTimeMinute;

            set
            {
                if (_totalTimeMinute != value)
                {
                    _totalTimeMinute = value;

                    string file = Path.Combine(documentsPath, "_totalTimeMinute.txt");
                    File.WriteAllText(file, TotalTimeMinute.ToString());
                }

                OnPropertyChanged(nameof(TotalTimeMinute));
            }
        }

        /// <summary>
        /// Persisted to _totalTimeSecond.txt on change, which happens once a second while the
        /// update timer runs.
        /// </summary>
        public int TotalTimeSecond
        {
            get => _totalTimeSecond;
            set
            {
                if (_totalTimeSecond != value)
                {
                    _totalTimeSecond = value;

                    string file = Path.Combine(documentsPath, "_totalTimeSecond.txt");
                    File.WriteAllText(file, TotalTimeSecond.ToString());
                }

                OnPropertyChanged(nameof(TotalTimeSecond));
            }
        }

        /// <summary>
        /// Carries seconds into minutes and then minutes into hours, one carry each per call.
        /// Example: at 0h 59m 59s a tick makes the seconds 60, so the minutes become 60 and the
        /// seconds 0, then the hours become 1 and the minutes 0, giving "1h, 0m, 0s". Each carry
        /// rewrites the files it touches.
        /// </summary>
        private void CalculatetotalTime()
        {
            if (TotalTimeSecond >= 60)
            {
                TotalTimeMinute = TotalTimeMinute + 1;
                TotalTimeSecond = 0;
            }
            if (TotalTimeMinute >= 60)
            {
                TotalTimeHour = TotalTimeHour + 1;
                TotalTimeMinute = 0;
            }
            // Concatenating with the empty string turns each int into text before it is formatted.
            var totalTime = string.Format("{0}h, {1}m, {2}s", "" + TotalTimeHour, "" + TotalTimeMinute, "" + TotalTimeSecond);
            TotalDuration = totalTime;
        }

        /// <summary>
        /// The display text updates only for positive counts, so setting 0 leaves CurrentEvents
        /// showing the last number, or null if it was never set.
        /// </summary>
        public int CurrentEventsInt
        {
            get => _currentEventsInt;
            set
            {
                _currentEventsInt = value;
                if (_currentEventsInt > 0)
                {
                    CurrentEvents = _currentEventsInt.ToString();
                }
                OnPropertyChanged(nameof(CurrentEventsInt));
            }
        }
        /// <summary>
        /// Same rule as CurrentEventsInt; the status setter raises this on entering status 5.
        /// </summary>
        public int CurrentInterventionsInt
        {
            get => _currentInterventionsInt;
            set
            {
                _currentInterventionsInt = value;
                if (_currentInterventionsInt > 0)
                {
                    CurrentInterventions = _currentInterventionsInt.ToString();
                }
                OnPropertyChanged(nameof(CurrentInterventionsInt));
            }
        }
        /// <summary>
        /// Same rule; statuses 3 and 4 each raise this once per entry.
        /// </summary>
        public int CurrentErrorsInt
        {
            get => _currentErrorsInt;
            set
            {
                _currentErrorsInt = value;
                if (_currentErrorsInt > 0)
                {
                    CurrentErrors = _currentErrorsInt.ToString();
                }
                OnPropertyChanged(nameof(CurrentErrorsInt));
            }
        }
        public int CurrentDurationInt
        {
            get => _currentDurationInt;
            set
            {
                _currentDurationInt = value;
                OnPropertyChanged(nameof(CurrentDurationInt));
            }
        }
        /// <summary>
        /// Overwrites CurrentVoltage with a whole number; for example, 12 gives "   Voltage = 12V".
        /// </summary>
        public int CurrentVoltageInt
        {
            get => _currentVoltageInt;
            set
            {
                _currentVoltageInt = value;
                CurrentVoltage = _currentVoltageInt.ToString();
                OnPropertyChanged(nameof(CurrentVoltageInt));
            }
        }
        /// <summary>
        /// Positive values update the text and are written to _totalEvents.txt. Zero or negative
        /// values are neither shown nor written, so the file keeps the last positive total.
        /// </summary>
        public int TotalEventsInt
        {
            get => _totalEventsInt;
            set
            {
                _totalEventsInt = value;

                if (_totalEventsInt > 0)
                {
                    TotalEvents = _totalEventsInt.ToString();

                    string file = Path.Combine(documentsPath, "_totalEvents.txt");
                    File.WriteAllText(file, _totalEventsInt.ToString());

                }
                OnPropertyChanged(nameof(TotalEventsInt));
            }
        }

        /// <summary>
        /// Same rule as TotalEventsInt, written to _totalInterventions.txt.
        /// </summary>
        public int TotalInterventionsInt
        {
            get => _totalInterventionsInt;
            set
            {
                _totalInterventionsInt = value;
                if (_totalInterventionsInt > 0)
                {
                    TotalInterventions = _totalInterventionsInt.ToString();

                    string file = Path.Combine(documentsPath, "_totalInterventions.txt");
                    File.WriteAllText(file, _totalInterventionsInt.ToString());
                }
                OnPropertyChanged(nameof(TotalInterventionsInt));
            }
        }
        /// <summary>
        /// Same rule, written to _totalAtcError.txt; statuses 3 and 4 both add to it.
        /// </summary>
        public int TotalErrorsInt
        {
            get => _totalErrorsInt;
            set
            {
                _totalErrorsInt = value;

                if (_totalErrorsInt > 0)
                {
                    TotalErrors = _totalErrorsInt.ToString();

                    string file = Path.Combine(documentsPath, "_totalAtcError.txt");
                    File.WriteAllText(file, _totalErrorsInt.ToString());

                }
                OnPropertyChanged(nameof(TotalErrorsInt));
            }
        }

        public int TotalDurationInt
        {
            get { return _totalDurationInt; }
            set
            {
                _totalDurationInt = value;
                OnPropertyChanged(nameof(TotalDurationInt));
            }
        }

        /// <summary>
        /// Reads App's shared value, like the layout values above.
        /// </summary>
        public Thickness PopupMarginBoxShape
        {
            get => App.popupMarginBoxShape;
            set
            {
                if (_popupMarginBoxShape != value)
                {
                    _popupMarginBoxShape = value;
                    OnPropertyChanged(nameof(PopupMarginBoxShape));
                }

            }
        }

        public Thickness PopupMarginButtons
        {
            get => App.popupMarginButtons;
            set
            {
                if (_popupMarginButtons != value)
                {
                    _popupMarginButtons = value;
                    OnPropertyChanged(nameof(PopupMarginButtons));
                }

            }
        }

        /// <summary>
        /// Written by the status setter and by the blink timer; it raises a change on every set,
        /// even when the value is the same.
        /// </summary>
        public bool StatusImageVisibility
        {
            get => _statusImageVisibility;
            set
            {
                _statusImageVisibility = value;
                OnPropertyChanged(nameof(StatusImageVisibility));
            }
        }
        public ImageSource StatusImage
        {
            get => _statusImage;
            set
            {
                _statusImage = value;
                OnPropertyChanged(nameof(StatusImage));
            }
        }

        public ImageSource AlarmsActiveImage
        {
            get => _alarmsActiveImage;
            set
            {
                _alarmsActiveImage = value;
                OnPropertyChanged(nameof(AlarmsActiveImage));
            }
        }

        public ImageSource ActActuatorStatusImage
        {
            get => _atcActuatorStatusImage;
            set
            {
                _atcActuatorStatusImage = value;
                OnPropertyChanged(nameof(ActActuatorStatusImage));
            }
        }

        /// <summary>
        /// With notifications off, a set is ignored entirely: the field keeps its old value and no
        /// change is raised. With them on, the warning fires only when the value changes to true;
        /// for example, false, true, true notifies once.
        /// </summary>
        public bool AtcWarningEvent
        {
            get => _atcWarningEvent;
            set
            {
                if (IsNotificationsEnabled)
                {
                    if (_atcWarningEvent != value)
                    {
                        _atcWarningEvent = value;
                        if (AtcWarningEvent)
                        {
                            App.NotificationAndroidATCWarning();
                        }
                    }

                    OnPropertyChanged(nameof(AtcWarningEvent));
                }
            }
        }
        /// <summary>
        /// CallerMemberName supplies the caller's name when none is passed, but each property here
        /// passes one itself. Handlers run on whichever thread called the setter.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }

}
