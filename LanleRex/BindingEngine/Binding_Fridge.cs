/*
 * Holds the fridge screen's state for data binding. Integer codes for mode, setting, temperature
 * band, frame heater, door and error arrive through setters, and some of those setters derive
 * display text and button border colours. The layout and text-size properties read shared values
 * from App rather than from their own fields, so their setters only raise a change notice that
 * makes bindings re-read App. Every notice is posted to the UI thread, so the event arrives after
 * the setter has returned. Setting FridgeMode also writes App.mainmenuFridgeBorderColour, the only
 * state outside this object that any setter here changes.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    /// <summary>
    /// Binding class for Fridge Page. 
    /// </summary>
    public class Binding_Fridge : INotifyPropertyChanged
    {

        #region Property Changed Event.
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Queues the notice on the UI thread instead of raising it inline, so a setter called off
        /// that thread still notifies on it. Handlers run later and read the property's value at
        /// that moment, which may be newer than the value that triggered the notice.
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            });
        }


        #endregion
        #region Private declarations
        /// <summary>
        /// Backing fields for the layout properties. Their getters read App instead, so these
        /// fields serve only the setters' change test.
        /// </summary>
        private Thickness _buttonsPaddingUnderDialSpacing;
        private float _defaultDialButtonsSize;
        private Thickness _marginButtonsBottom;
        private float _defaultButtonSizeMaxWidth;
        private float _defaultButtonSizeMinimumHeight;
        private float _defaultButtonSizeMinimumWidth;
        private float _DefaultButtonTextSizes;
        private float _textSizeUnderDials;
        private float _textSizePageTitle;

        private int _pageHomeButtonsSquareShape;
        private int _pageHomeButtonsSquareShapeSmall;
        private Thickness _marginFridgeButtonsBottom;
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

        //from controller
        private int _fridgeMode;
        /// <summary>
        /// Raw codes as received, except _fridgeSetting, which its setter keeps within 0 to 4.
        /// </summary>
        private int _fridgeSetting;
        private int _fridgeHeater;
        private int _fridgeTemp;
        private int _fridgeManual;
        private int _fridgeDoorLB;
        private int _fridgeDoorHB;
        private int _fridgeError;
        /// <summary>
        /// Display strings derived by the code setters. Each stays null until its source setter
        /// first produces text.
        /// </summary>
        private string _settingsDialValueText;
        private string _temperatureDialValueText;
        private string _frameHeaterText;

        //locals
        private Color _offButtonColour;
        /// <summary>
        /// Mode button borders, switched between borderColourOn and borderColourOff by the
        /// FridgeMode setter.
        /// </summary>
        private Color _autoButtonColour;
        private Color _gasButtonColour;
        private Color _twelveVoltButtonColour;
        private Color _twoThirtyButtonColour;
        private Color _frameHeaterButtonColour;

        /// <summary>
        /// Highlight pair used by FridgeMode: the active mode's button gets the first colour and
        /// the other mode buttons get the second.
        /// </summary>
        public Color borderColourOn = Color.LightSkyBlue;
        public Color borderColourOff = Color.SlateGray;
        #endregion


        #region  Constructor

        /// <summary>
        /// All state starts at field defaults: codes are 0 and display strings are null until the
        /// first setter call.
        /// </summary>
        public Binding_Fridge()
        {
        }
        #endregion


        #region Public getter setters

        /// <summary>
        /// The getter reads App's shared value. The setter stores into the private field and raises
        /// a notice only when the value differs from that field, so a bound view then re-reads App,
        /// not the stored value. The layout properties below follow this pattern, except
        /// MarginSize.
        /// </summary>
        public Thickness ButtonsPaddingUnderDialSpacing
        {
            get { return App.buttonsPaddingUnderDialSpacing; }
            set { if (_buttonsPaddingUnderDialSpacing != value) { _buttonsPaddingUnderDialSpacing = value; OnPropertyChanged(); } }
        }
        public float DefaultDialButtonsSize
        {
            get { return App.DefaultDialButtonsSize; }
            set { if (_defaultDialButtonsSize != value) { _defaultDialButtonsSize = value; OnPropertyChanged(); } }
        }
        public Thickness marginButtonsBottom
        {
            get { return App.marginButtonsBottom; }
            set { if (_marginButtonsBottom != value) { _marginButtonsBottom = value; OnPropertyChanged(); } }
        }
        public float DefaultButtonSizeMaxWidth
        {
            get { return App.DefaultButtonSizeMaxWidth; }
            set { if (_defaultButtonSizeMaxWidth != value) { _defaultButtonSizeMaxWidth = value; OnPropertyChanged(); } }
        }
        public float DefaultButtonSizeMinimumHeight
        {
            get { return App.DefaultButtonSizeMinimumHeight; }
            set { if (_defaultButtonSizeMinimumHeight != value) { _defaultButtonSizeMinimumHeight = value; OnPropertyChanged(); } }
        }
        public float DefaultButtonSizeMinimumWidth
        {
            get { return App.DefaultButtonSizeMinimumWidth; }
            set { if (_defaultButtonSizeMinimumWidth != value) { _defaultButtonSizeMinimumWidth = value; OnPropertyChanged(); } }
        }
        public float DefaultButtonTextSizes
        {
            get { return App.DefaultButtonTextSizes; }
            set { if (_DefaultButtonTextSizes != value) { _DefaultButtonTextSizes = value; OnPropertyChanged(); } }
        }
        public float TextSizeUnderDials
        {
            get { return App.TextSizeUnderDials; }
            set { if (_textSizeUnderDials != value) { _textSizeUnderDials = value; OnPropertyChanged(); } }
        }
        public float TextSizePageTitle
        {
            get { return App.TextSizePageTitle; }
            set { if (_textSizePageTitle != value) { _textSizePageTitle = value; OnPropertyChanged(); } }
        }

        public int PageHomeButtonsSquareShape
        {
            get { return App.pageHomeButtonsSquareShape; }
            set { if (_pageHomeButtonsSquareShape != value) { _pageHomeButtonsSquareShape = value; OnPropertyChanged(); } }
        }

        public int PageHomeButtonsSquareShapeSmall
        {
            get { return App.pageHomeButtonsSquareShapeSmall; }
            set { if (_pageHomeButtonsSquareShapeSmall != value) { _pageHomeButtonsSquareShapeSmall = value; OnPropertyChanged(); } }
        }



        public Thickness MarginFridgeButtonsBottom
        {
            get { return App.marginFridgeButtonsBottom; }
            set { if (_marginFridgeButtonsBottom != value) { _marginFridgeButtonsBottom = value; OnPropertyChanged(); } }
        }

        public Thickness MarginDialsConverted
        {
            get { return App.marginDials; }
            set { if (_marginDialsConverted != value) { _marginDialsConverted = value; OnPropertyChanged(); } }
        }

        /// <summary>
        /// From here the setters pass the property name as a string instead of relying on
        /// CallerMemberName. The string must match the property name exactly, or bound views will
        /// not refresh.
        /// </summary>
        public float TextSizeSmall
        {
            get { return App.TextSizeSmall; }
            set
            {
                if (_textSizeSmall != value)
                {
                    _textSizeSmall = value;
                    OnPropertyChanged("TextSizeSmall");
                }
            }
        }

        public float TextSizeMedium
        {
            get { return App.TextSizeMedium; }
            set
            {
                if (_textSizeMedium != value)
                {
                    _textSizeMedium = value;
                    OnPropertyChanged("TextSizeMedium");
                }
            }
        }

        public float TextSizeLarge
        {
            get { return App.TextSizeLarge; }
            set
            {
                if (_textSizeLarge != value)
                {
                    _textSizeLarge = value;
                    OnPropertyChanged("TextSizeLarge");
                }
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property reads and writes its own field, so it reads 0 until
        /// it is first set.
        /// </summary>
        public float MarginSize
        {
            get { return _marginSize; }
            set
            {
                if (_marginSize != value)
                {
                    _marginSize = value;
                    OnPropertyChanged("MarginSize");
                }
            }
        }

        public float BorderWidth
        {
            get { return App.borderWidth; }
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    OnPropertyChanged("BorderWidth");
                }
            }
        }

        public float BorderRadius
        {
            get { return App.borderRadius; }
            set
            {
                if (_borderRadius != value)
                {
                    _borderRadius = value;
                    OnPropertyChanged("BorderRadius");
                }
            }
        }
        public float CornerRadius
        {
            get { return App.cornerRadius; }
            set
            {
                if (_cornerRadius != value)
                {
                    _cornerRadius = value;
                    OnPropertyChanged("CornerRadius");
                }
            }
        }

        /// <summary>
        /// Bindings must use this lower-case name, and the notice string matches it.
        /// </summary>
        public float cornerRadiusSmall
        {
            get { return App.cornerRadiusSmall; }
            set
            {
                if (_cornerRadiusSmall != value)
                {
                    _cornerRadiusSmall = value;
                    OnPropertyChanged("cornerRadiusSmall");
                }
            }
        }

        public float BorderRadiusSmall
        {
            get { return App.borderRadiusSmall; }
            set
            {
                if (_borderRadiusSmall != value)
                {
                    _borderRadiusSmall = value;
                    OnPropertyChanged("BorderRadiusSmall");
                }
            }
        }
        public float BorderWidthSmall
        {
            get { return App.borderWidthSmall; }
            set
            {
                if (_borderWidthSmall != value)
                {
                    _borderWidthSmall = value;
                    OnPropertyChanged("BorderWidthSmall");
                }
            }
        }

        public int FridgeMode { get { return _fridgeMode; }
            //set attribute changes
            //changes from either the controls or the system push changes for rendering
            set
            {
                // There is no change test, so every assignment restyles the buttons and raises a
                // FridgeMode notice, even for an unchanged mode. The colour setters still skip
                // their own notices when their colour does not change.
                _fridgeMode = value;

                // Codes 0 to 4 each light exactly one of OffButtonColor, AutoButtonColour,
                // GasButtonColour, TwelveVoltButtonColour and TwoThirtyButtonColour, and dim the
                // other four. For example, 3 lights TwelveVoltButtonColour. Code 0 also dims
                // App.mainmenuFridgeBorderColour, while 1 to 4 light it. Any other code is stored
                // and announced but leaves every colour as it was.
                if (_fridgeMode == 0) { OffButtonColor = borderColourOn; AutoButtonColour = borderColourOff;
                    GasButtonColour = borderColourOff; TwelveVoltButtonColour = borderColourOff;
                    TwoThirtyButtonColour = borderColourOff;
                    App.mainmenuFridgeBorderColour = borderColourOff;
                }
                else if (_fridgeMode == 1)
                {
                    AutoButtonColour = borderColourOn; OffButtonColor = borderColourOff;
                    GasButtonColour = borderColourOff; TwelveVoltButtonColour = borderColourOff;
                    TwoThirtyButtonColour = borderColourOff;
                    App.mainmenuFridgeBorderColour = borderColourOn;
                }
                else if (_fridgeMode == 2) {
                    GasButtonColour = borderColourOn; AutoButtonColour = borderColourOff;
                    OffButtonColor = borderColourOff; TwelveVoltButtonColour = borderColourOff;
                    TwoThirtyButtonColour = borderColourOff;
                    App.mainmenuFridgeBorderColour = borderColourOn;
                }
                else if (_fridgeMode == 3)
                {
                    TwelveVoltButtonColour = borderColourOn; AutoButtonColour = borderColourOff;
                    GasButtonColour = borderColourOff; OffButtonColor = borderColourOff;
                    TwoThirtyButtonColour = borderColourOff;
                    App.mainmenuFridgeBorderColour = borderColourOn;
				}
                else if (_fridgeMode == 4)
                {
                    TwoThirtyButtonColour = borderColourOn; AutoButtonColour = borderColourOff;
                    GasButtonColour = borderColourOff; TwelveVoltButtonColour = borderColourOff;
                    OffButtonColor = borderColourOff;
                    App.mainmenuFridgeBorderColour = borderColourOn;
                }

                OnPropertyChanged("FridgeMode");
            }
        }

        public int FridgeSetting { get { return _fridgeSetting; }
            set {
                // The change test compares the raw incoming value with the clamped stored value.
                // An out-of-range value such as 7 is stored as 4, so setting 7 again passes the
                // test and raises the notices again.
                if (_fridgeSetting != value)
                {
                    _fridgeSetting = value;
                    // Clamps to 0 to 4 and then shows the value one-based. For example, 7 becomes
                    // 4 and displays 5, -3 becomes 0 and displays 1, and 2 displays 3.
                    if (_fridgeSetting > 4) { _fridgeSetting = 4; }
                    if (_fridgeSetting < 0) { _fridgeSetting = 0; }
                    int value2 = _fridgeSetting + 1;
                    SettingsDialValueText = value2.ToString();
                    OnPropertyChanged("FridgeSetting");
                }
            }
        }

        public int FridgeHeater { get { return _fridgeHeater; }
            set {
                if (_fridgeHeater != value)
                {
                    _fridgeHeater = value;
                    // Any non-zero code counts as on: 0 shows OFF, and both 1 and 2 show ON.
                    if (_fridgeHeater == 0) { FrameHeaterText = "OFF"; } else { FrameHeaterText = "ON"; }
                    OnPropertyChanged("FridgeHeater");
                }
            }
        }

        public int FridgeTemp { get { return _fridgeTemp; }
            set {
                if (_fridgeTemp != value)
                {
                    _fridgeTemp = value;
                    // Codes 0 to 2 map to COLD, 3 to OPTIMAL, and 4 to 6 to WARM. Any other code,
                    // such as -1 or 7, keeps the previous text (null before the first mapped code)
                    // while FridgeTemp itself still updates and raises its notice.
                    if (_fridgeTemp == 0 || _fridgeTemp == 1 || _fridgeTemp == 2) {
                        TemperatureDialValueText = "COLD";
                    } else if (_fridgeTemp == 3){
                        TemperatureDialValueText = "OPTIMAL";
                    } else if (_fridgeTemp == 4 || _fridgeTemp == 5 || _fridgeTemp == 6) {
                        TemperatureDialValueText = "WARM"; }
                        
                    OnPropertyChanged("FridgeTemp"); }}}

        /// <summary>
        /// FridgeManual, FridgeDoorLB, FridgeDoorHB and FridgeError are stored and announced as
        /// they arrive. No text or colour is derived from them here.
        /// </summary>
        public int FridgeManual { get { return _fridgeManual; }
            set {
                if (_fridgeManual != value) {
                    _fridgeManual = value;
                    OnPropertyChanged("FridgeManual"); } } }

        public int FridgeDoorLB { get { return _fridgeDoorLB; }
            set {
                if (_fridgeDoorLB != value)
                {
                    _fridgeDoorLB = value;
                    OnPropertyChanged("FridgeDoorLB");
                }
            }
        }

        public int FridgeDoorHB { get { return _fridgeDoorHB; }
            set {
                if (_fridgeDoorHB != value)
                {
                    _fridgeDoorHB = value;
                    OnPropertyChanged("FridgeDoorHB");
                }
            }
        }

        public int FridgeError { get { return _fridgeError; }
            set {
                if (_fridgeError != value)
                {
                    _fridgeError = value;
                    OnPropertyChanged("FridgeError");
                }
            }
        }

        /// <summary>
        /// Written by the FridgeSetting setter. The change test means that a setting which clamps
        /// to the same value produces no second text notice.
        /// </summary>
        public string SettingsDialValueText { get { return _settingsDialValueText; }
            set {
                if (_settingsDialValueText != value)
                {
                    _settingsDialValueText = value;
                    OnPropertyChanged("SettingsDialValueText");
                } } }

        /// <summary>
        /// Written by the FridgeTemp setter, and only for codes 0 to 6.
        /// </summary>
        public string TemperatureDialValueText
        { get { return _temperatureDialValueText; }
            set {
                if (_temperatureDialValueText != value)
                {
                    _temperatureDialValueText = value;
                    OnPropertyChanged("TemperatureDialValueText");
			}
		}
	}

        /// <summary>
        /// Written by the FridgeHeater setter, so it holds either OFF or ON once the heater code
        /// has changed from its initial 0.
        /// </summary>
        public string FrameHeaterText
        {
            get { return _frameHeaterText; }
            set {
                if (_frameHeaterText != value) {
                    _frameHeaterText = value;
                    OnPropertyChanged("FrameHeaterText"); } }
        }

        /// <summary>
        /// This name ends in Color while its neighbours end in Colour. Bindings and the FridgeMode
        /// setter must use this spelling.
        /// </summary>
        public Color OffButtonColor
        {
            get { return _offButtonColour; }
            set {
                if (_offButtonColour != value)
                {
                    _offButtonColour = value;
                    OnPropertyChanged("OffButtonColor");
                }
            }
        }

        public Color AutoButtonColour
        {
            get { return _autoButtonColour; }
            set
            {
                if (_autoButtonColour != value)
                {
                    _autoButtonColour = value;
                    OnPropertyChanged("AutoButtonColour");
                }
            }
        }

        public Color GasButtonColour
        {
            get { return _gasButtonColour; }
            set
            {
                if (_gasButtonColour != value)
                {
                    _gasButtonColour = value;
                    OnPropertyChanged("GasButtonColour");
                }
            }
        }

        public Color TwelveVoltButtonColour
        {
            get { return _twelveVoltButtonColour; }
            set
            {
                if (_twelveVoltButtonColour != value)
                {
                    _twelveVoltButtonColour = value;
                    OnPropertyChanged("TwelveVoltButtonColour");
                }
            }
        }

        public Color TwoThirtyButtonColour
        {
            get { return _twoThirtyButtonColour; }
            set
            {
                if (_twoThirtyButtonColour != value)
                {
                    _twoThirtyButtonColour = value;
                    OnPropertyChanged("TwoThirtyButtonColour");
                }
            }
        }
        /// <summary>
        /// Same pattern as the mode button colours: the notice is raised only when the colour
        /// actually changes.
        /// </summary>
        public Color FrameHeaterButtonColour
        {
            get { return _frameHeaterButtonColour; }
            set
            {
                if (_frameHeaterButtonColour != value)
                {
                    _frameHeaterButtonColour = value;
                    OnPropertyChanged("FrameHeaterButtonColour");
                }
            }
        }


        #endregion

    }
}
