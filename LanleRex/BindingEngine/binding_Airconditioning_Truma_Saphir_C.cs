/*
 * Keeps an air conditioner control screen's state as bindable properties, and turns mode, fan
 * speed, target temperature and lighting values into button highlight colours, dial labels and
 * dial enabled flags. All layout properties except MarginSize return shared values held on App.
 * The aircon properties keep their own state in private fields. Setting AirconMode recolours the
 * mode buttons and switches the dials on or off. The fan speed and target temperature setters
 * clamp their input and build the dial text from the mode stored at that moment, so the mode
 * should be set before them. Every notification goes through OnPropertyChanged, which raises
 * PropertyChanged on the UI thread.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that a binding re-reads a property each time its name
    /// is raised. Setters of derived state also set other properties here, and each of those raises
    /// its own notification.
    /// </summary>
    public class binding_Airconditioning_Truma_Saphir_C : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
            /// <summary>
            /// Backing fields for the layout properties below. For all but _marginSize the getter
            /// reads App instead, so these fields only hold the last value set and serve the
            /// setters' change checks.
            /// </summary>
            Xamarin.Forms.Thickness _buttonsPaddingUnderDialSpacing;
            float _defaultDialButtonsSize;
            Xamarin.Forms.Thickness _marginButtonsBottom;
            float _defaultButtonSizeMaxWidth;
            float _defaultButtonSizeMinimumHeight;
            float _defaultButtonSizeMinimumWidth;
            float _DefaultButtonTextSizes;
            float _textSizeUnderDials;
            float _textSizePageTitle;
            int _pageHomeButtonsSquareShape;
            int _pageHomeButtonsSquareShapeSmall;
            Xamarin.Forms.Thickness _marginFridgeButtonsBottom;
            Xamarin.Forms.Thickness _marginDialsConverted;   
            float _textSizeSmall;

            float _textSizeMedium;
            float _textSizeLarge;
            float _marginSize;
            float _borderWidth;
            float _borderRadius;
            float _cornerRadius;
            float _cornerRadiusSmall;
            float _borderRadiusSmall;
            float _borderWidthSmall;

            /// <summary>
            /// Aircon state codes as received. The fan speed and target temperature setters also
            /// read _airconMode to decide the clamping range and the dial text.
            /// </summary>
            int _airconMode;
            int _airconLighting;
            int _airconFanspeed;
            int _airconTargetTemp;
            int _airconIFeelTemp;
            /// <summary>
            /// The enabled flags are written by the AirconMode setter. Each one raises a
            /// notification only when its value actually flips.
            /// </summary>
            bool _isTemperatureDialButtonsEnabled;
            bool _isFanSpeedDialButtonsEnabled;
            bool _temperatureOfftextIsOff;
            bool _fanSpeedOfftextIsOff;
            int _airconOffButton;
            int _airconCoolButton;
            int _airconHeatButton;
            int _airconDryButton;
            int _airconFanButton;
            int _airconAutoButton;
            /// <summary>
            /// Dial and lighting labels, written by the mode, fan speed, target temperature and
            /// lighting setters.
            /// </summary>
            string _fanSpeedDialValueText;
            string _temperatureDialValueText;
            string _frameHeaterText;
            /// <summary>
            /// Button highlight colours. Each mode and lighting branch sets them to either
            /// borderColourOn or borderColourOff.
            /// </summary>
            Xamarin.Forms.Color _offButtonColour;
            Xamarin.Forms.Color _autoButtonColour;
            Xamarin.Forms.Color _coolButtonColour;
            Xamarin.Forms.Color _heatButtonColour;
            Xamarin.Forms.Color _dryButtonColour;
            Xamarin.Forms.Color _fanButtonColour;
            Xamarin.Forms.Color _iFeelButtonColour;
            Xamarin.Forms.Color _frameHeaterButtonColour;

        /// <summary>
        /// Always raised through OnPropertyChanged, on the UI thread, carrying the name of the
        /// property that was set.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public Xamarin.Forms.Thickness ButtonsPaddingUnderDialSpacing
        {
            // Returns the shared App value rather than the field. A set therefore only raises a
            // notification that makes bindings read App again, and what they show changes only
            // when App's value does. The same holds for every layout property here except
            // MarginSize.
            get {return App.buttonsPaddingUnderDialSpacing;}
                set
                {
                // The change check compares against the last value set through this setter, not
                // against what the getter returns.
                if (_buttonsPaddingUnderDialSpacing != value)
                {
                    _buttonsPaddingUnderDialSpacing = value;
                    OnPropertyChanged();
                }
            }
        }

        public float DefaultDialButtonsSize
        {
            get { return App.DefaultDialButtonsSize; }
            set
            {
                if (_defaultDialButtonsSize != value)
                {
                    _defaultDialButtonsSize = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Thickness marginButtonsBottom
        {
            get { return App.marginButtonsBottom; }
            set
            {
                if (_marginButtonsBottom != value)
                {
                    _marginButtonsBottom = value;
                    OnPropertyChanged();
                }
            }
        }

        public float DefaultButtonSizeMaxWidth
        {
            get { return App.DefaultButtonSizeMaxWidth; }
            set
            {
                if (_defaultButtonSizeMaxWidth != value)
                {
                    _defaultButtonSizeMaxWidth = value;
                    OnPropertyChanged();
                }
            }
        }

        public float DefaultButtonSizeMinimumHeight
        {
            get { return App.DefaultButtonSizeMinimumHeight; }
            set
            {
                if (_defaultButtonSizeMinimumHeight != value)
                {
                    _defaultButtonSizeMinimumHeight = value;
                    OnPropertyChanged();
                }
            }
        }

        public float DefaultButtonSizeMinimumWidth
        {
            get { return App.DefaultButtonSizeMinimumWidth; }
            set
            {
                if (_defaultButtonSizeMinimumWidth != value)
                {
                    _defaultButtonSizeMinimumWidth = value;
                    OnPropertyChanged();
                }
            }
        }

        public float DefaultButtonTextSizes
        {
            get { return App.DefaultButtonTextSizes; }
            set
            {
                if (_DefaultButtonTextSizes != value)
                {
                    _DefaultButtonTextSizes = value;
                    OnPropertyChanged();
                }
            }
        }

        public float TextSizeUnderDials
        {
            get { return App.TextSizeUnderDials; }
            set
            {
                if (_textSizeUnderDials != value)
                {
                    _textSizeUnderDials = value;
                    OnPropertyChanged();
                }
            }
        }

        public float TextSizePageTitle
        {
            get { return App.TextSizePageTitle; }
            set
            {
                if (_textSizePageTitle != value)
                {
                    _textSizePageTitle = value;
                    OnPropertyChanged();
                }
            }
        }

        public int PageHomeButtonsSquareShape
        {
            get {return App.pageHomeButtonsSquareShape;}
                set
                {
                if (_pageHomeButtonsSquareShape != value)
                {
                    _pageHomeButtonsSquareShape = value;
                    OnPropertyChanged();
                }
            }
        }

        public int PageHomeButtonsSquareShapeSmall
        {
            get { return App.pageHomeButtonsSquareShapeSmall; }
            set
            {
                if (_pageHomeButtonsSquareShapeSmall != value)
                {
                    _pageHomeButtonsSquareShapeSmall = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Thickness MarginFridgeButtonsBottom
        {
            get {return App.marginFridgeButtonsBottom;}
            set
            {
                if (_marginFridgeButtonsBottom != value)
                {
                    _marginFridgeButtonsBottom = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Thickness MarginDialsConverted
        {
            // Reads App.marginDials, an App member whose name differs from this property's.
            get { return App.marginDials; }
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged();
                }
            }
        }

        public float TextSizeSmall
        {
            get { return App.TextSizeSmall; }
            set
            {
                if (_textSizeSmall != value)
                {
                    _textSizeSmall = value;
                    OnPropertyChanged();
                }
            }
        }

        public float TextSizeMedium
        {
            get {return App.TextSizeMedium;}
            set
            {
                if (_textSizeMedium != value)
                {
                    _textSizeMedium = value;
                    OnPropertyChanged();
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
                    OnPropertyChanged();
                }
            }
        }

        public float MarginSize
        {
            // Unlike the other layout properties, this returns its own field, so a value set here
            // is what bindings read back. It is 0 until first set.
            get {return _marginSize;}
            set
            {
                if (_marginSize != value)
                {
                    _marginSize = value;
                    OnPropertyChanged();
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
                    OnPropertyChanged();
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
                    OnPropertyChanged();
                }
            }
        }

        public float CornerRadius
        {
            get {return App.cornerRadius;}
            set
            {
                if (_cornerRadius != value)
                {
                    _cornerRadius = value;
                    OnPropertyChanged();
                }
            }
        }

        public float cornerRadiusSmall
        {
            get { return App.cornerRadiusSmall; }
            set
            {
                if (_cornerRadiusSmall != value)
                {
                    _cornerRadiusSmall = value;
                    OnPropertyChanged();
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
                    OnPropertyChanged();
                }
            }
        }

        public float BorderWidthSmall
        {
            get {return App.borderWidthSmall;}
            set
            {
                if (_borderWidthSmall != value)
                {
                    _borderWidthSmall = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The setter always stores the value and notifies, even when the value is unchanged. It
        /// restyles the screen only when the app's CoolCIBus value is 5, and codes outside 0 to 4
        /// leave colours, flags and texts as they were.
        /// </summary>
        public int AirconMode
        {
            get
            {
                return _airconMode;
            }
            set
            {
                // Needs Application.Current to be the App with a mainMenuBind. The as cast yields
                // null for any other type, and the member access would then throw before the mode
                // is stored.
                var CoolSetting = (Xamarin.Forms.Application.Current as App).mainMenuBind.CoolCIBus;
                _airconMode = value;

                if (CoolSetting == 5)
                {
                    // Off: every button except Off gets the off colour, both dials are disabled,
                    // and both dial texts become OFF.
                    if (_airconMode == 0) //off
                    {
                        OffButtonColor = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        FanButtonColour = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = false;
                        IsFanSpeedDialButtonsEnabled = false;
                        TemperatureDialValueText = "OFF";
                            FanSpeedDialValueText = "OFF";
                            // Writes the shared App colour. Off uses LightSlateGray here, while
                            // the active modes use borderColourOn.
                            App.mainmenuAirConBorderColour = Color.LightSlateGray;
                    }
                    else if (_airconMode == 1) //fan activated
                    {
                        FanButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        // Fan, cool and heat enable both dials but leave the dial texts alone. The
                        // fan speed and temperature setters fill those texts from the stored mode,
                        // so after leaving off the dials show OFF until those setters run.
                        IsTemperatureDialButtonsEnabled = true;
                        IsFanSpeedDialButtonsEnabled = true;
                        
                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 2) //cool activated
                    {
                        CoolButtonColour = borderColourOn;
                        OffButtonColor = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        FanButtonColour = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = true;
                        IsFanSpeedDialButtonsEnabled = true;

                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 3) //heat activated
                    {
                        HeatButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        DryButtonColour = borderColourOff;
                        FanButtonColour = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = true;
                        IsFanSpeedDialButtonsEnabled = true;

                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 4) //auto
                    {
                        AutoButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        FanButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        // Auto disables only the temperature dial and labels it OFF. The fan speed
                        // dial stays enabled and keeps its current text.
                        IsTemperatureDialButtonsEnabled = false;
                        IsFanSpeedDialButtonsEnabled = true;
                        TemperatureDialValueText = "OFF";

                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                }

                // Raised on every set, so bindings refresh even when the same mode arrives again.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lighting code 0 gives OFF with the off colour. Code 1 gives ON and code 2 gives DIMMED,
        /// both with the on colour. Any other value keeps the previous text and colour, though
        /// AirconLighting itself still notifies.
        /// </summary>
        public int AirconLighting
        {
            get {return _airconLighting;}
            set
            {
                _airconLighting = value;
                if(_airconLighting == 0) // off
                {
                        FrameHeaterText = "OFF";
                        FrameHeaterButtonColour = borderColourOff;
                }
                else //if on / Dimmed
                {
                    if (_airconLighting == 1)
                    {
                        FrameHeaterText = "ON";
                        FrameHeaterButtonColour = borderColourOn;
                    }

                    else if (_airconLighting == 2)
                    {
                        FrameHeaterText = "DIMMED";
                        FrameHeaterButtonColour = borderColourOn;
                    }
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Clamps the speed to a range set by the stored mode, then derives the dial text. Cool (2)
        /// allows 0 to 3, with 3 shown as NIGHT; every other mode allows 0 to 2. Examples: cool
        /// with 5 stores 3 and shows NIGHT; heat with 5 stores 2 and shows 2.
        /// </summary>
        public int AirconFanspeed
        {
            get { return _airconFanspeed; }
            set
            {
                _airconFanspeed = value;

                // Caps non-cool modes at 2 here, so the branch for 3 below can only be reached in
                // cool mode.
                if(_airconMode != 2 && _airconFanspeed >=2)
                {
                    _airconFanspeed = 2;
                }

                // Negative input becomes 0. For example, -4 stores 0 and the dial shows 0.
                if (_airconFanspeed <= 0)
                {
                    _airconFanspeed = 0;
                }

                if (_airconFanspeed >= 3)
                {
                    _airconFanspeed = 3;
                    // Always true when reached, since the other modes were already capped at 2
                    // above.
                    if(_airconMode == 2)
                    {
                        FanSpeedDialValueText = "NIGHT";
                    }
                }
                else
                {
                    // Reads the property getter, which returns the already clamped field, so the
                    // text matches the stored speed at this point.
                    FanSpeedDialValueText = AirconFanspeed.ToString();
                }

                // In fan mode any non-zero request is shown as 1 and stored as 2. A request of 1
                // shows 1 and stores 2, and a request of 3 is first capped to 2 and then shows 1.
                // A request of 0 keeps 0 and shows 0. The getter then returns 2 while the dial
                // reads 1.
                if (_airconMode == 1 && _airconFanspeed >=1)
                {
                    FanSpeedDialValueText = "1";
                    _airconFanspeed = 2;
                }

                // Off replaces the text set above on both dials, while the field still keeps its
                // clamped number.
                if (_airconMode == 0)
                {
                    FanSpeedDialValueText = "OFF";
                        TemperatureDialValueText = "OFF";
                }

                // Notifies on every set; the text setters above have already raised their own
                // notifications.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Clamps to 16 through 31, so 12 stores 16 and 40 stores 31. The number is shown only in
        /// modes 1, 2, 3 and 6. In auto and other codes the dial keeps whatever text AirconMode
        /// last wrote.
        /// </summary>
        public int AirconTargetTemp
        {
            get {return _airconTargetTemp;}
            set
            {
                _airconTargetTemp = value;

                if (_airconTargetTemp <= 16)
                {
                    _airconTargetTemp = 16;
                }
                
                if (_airconTargetTemp >= 31)
                {
                    _airconTargetTemp = 31;
                }

                if(_airconMode == 3 || _airconMode == 6 || _airconMode == 2 || _airconMode == 1)
                {
                    TemperatureDialValueText = _airconTargetTemp.ToString();
                }

                // Off labels the dial OFF, while the clamped number is still stored and returned
                // by the getter.
                if(AirconMode == 0)
                {
                    TemperatureDialValueText = "OFF";
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored, and raised only on an actual change. No text or colour here is derived from it.
        /// </summary>
        public int AirconIFeelTemp
        {
            get {return _airconIFeelTemp;}
            set
            {
                if (_airconIFeelTemp != value)
                {
                    _airconIFeelTemp = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsTemperatureDialButtonsEnabled
        {
            get { return _isTemperatureDialButtonsEnabled; }
            set
            {
                if (_isTemperatureDialButtonsEnabled != value)
                {
                    _isTemperatureDialButtonsEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsFanSpeedDialButtonsEnabled
        {
            get { return _isFanSpeedDialButtonsEnabled; }
            set
            {
                if (_isFanSpeedDialButtonsEnabled != value)
                {
                    _isFanSpeedDialButtonsEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Plain flags with change checks; the dial enabled state is driven by the two
        /// IsXxxDialButtonsEnabled properties above.
        /// </summary>
        public bool TemperatureOfftextIsOff
        {
            get {return _temperatureOfftextIsOff;}
            set
            {
                if (_temperatureOfftextIsOff != value)
                {
                    _temperatureOfftextIsOff = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool FanSpeedOfftextIsOff
        {
            get { return _fanSpeedOfftextIsOff; }
            set
            {
                if (_fanSpeedOfftextIsOff != value)
                {
                    _fanSpeedOfftextIsOff = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Button codes stored as given, each notifying only when its value changes. The mode
        /// button colours come from AirconMode, not from these.
        /// </summary>
        public int AirconOffButton
        {
            get { return _airconOffButton; }
            set
            {
                if (_airconOffButton != value)
                {
                    _airconOffButton = value;
                    OnPropertyChanged();
                }
            }
        }

        public int AirconCoolButton
        {
            get { return _airconCoolButton; }
            set
            {
                if (_airconCoolButton != value)
                {
                    _airconCoolButton = value;
                    OnPropertyChanged();
                }
            }
        }

        public int AirconHeatButton
        {
            get {return _airconHeatButton;}
            set
            {
                if (_airconHeatButton != value)
                {
                    _airconHeatButton = value;
                    OnPropertyChanged();
                }
            }
        }

        public int AirconDryButton
        {
            get {return _airconDryButton;}
            set
            {
                if (_airconDryButton != value)
                {
                    _airconDryButton = value;
                    OnPropertyChanged();
                }
            }
        }

        public int AirconFanButton
        {
            get { return _airconFanButton; }
            set
            {
                if (_airconFanButton != value)
                {
                    _airconFanButton = value;
                    OnPropertyChanged();
                }
            }
        }
        public int AirconAutoButton
        {
            get {return _airconAutoButton;}
            set
            {
                if (_airconAutoButton != value)
                {
                    _airconAutoButton = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Has no equality check, so every set raises a notification even when the text is the
        /// same, unlike FrameHeaterText.
        /// </summary>
        public string FanSpeedDialValueText
        {
            get {return _fanSpeedDialValueText;}
            set
            {
                _fanSpeedDialValueText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also notifies on every set. One AirconFanspeed call in off mode therefore raises this
        /// once, besides its own fan speed text.
        /// </summary>
        public string TemperatureDialValueText
        {
            get {return _temperatureDialValueText;}
            set
            {
                _temperatureDialValueText = value;
                OnPropertyChanged();
            }
        }

        public string FrameHeaterText
        {
            get {return _frameHeaterText;}
            set
            {
                if (_frameHeaterText != value)
                {
                    _frameHeaterText = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Color is a struct compared by value, so setting the same colour again raises nothing.
        /// </summary>
        public Xamarin.Forms.Color OffButtonColor
        {
            get { return _offButtonColour; }
            set
            {
                if (_offButtonColour != value)
                {
                    _offButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Color AutoButtonColour
        {
            get {return _autoButtonColour;}
            set
            {
                if (_autoButtonColour != value)
                {
                    _autoButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Color CoolButtonColour
        {
            get { return _coolButtonColour; }
            set
            {
                if (_coolButtonColour != value)
                {
                    _coolButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Color HeatButtonColour
        {
            get {return _heatButtonColour;}
            set
            {
                if (_heatButtonColour != value)
                {
                    _heatButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Color DryButtonColour
        {
            get {return _dryButtonColour;}
            set
            {
                if (_dryButtonColour != value)
                {
                    _dryButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Color FanButtonColour
        {
            get { return _fanButtonColour; }
            set
            {
                if (_fanButtonColour != value)
                {
                    _fanButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }
        public Xamarin.Forms.Color IFeelButtonColour
        {
            get { return _iFeelButtonColour; }
            set
            {
                if (_iFeelButtonColour != value)
                {
                    _iFeelButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Xamarin.Forms.Color FrameHeaterButtonColour
        {
            get {return _frameHeaterButtonColour;}
            set
            {
                if (_frameHeaterButtonColour != value)
                {
                    _frameHeaterButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, which is why the setters call
        /// this with no argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Posts the event to the UI thread, so handlers may run after the setter has returned.
            // They then read whatever value the property holds at that time, so several quick sets
            // each notify but may all show the last value.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The handler list is read when the posted action runs, not when the property was
                // set.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            });
        }
    #endregion
        /// <summary>
        /// Highlight colour for the selected mode or lit button, and for the shared main menu
        /// border in the active modes.
        /// </summary>
        Xamarin.Forms.Color borderColourOn = Xamarin.Forms.Color.LightSkyBlue;
        /// <summary>
        /// Colour for buttons that are not selected. It is public and writable, and a change
        /// affects only colours assigned by later mode or lighting sets.
        /// </summary>
        public Xamarin.Forms.Color borderColourOff = Xamarin.Forms.Color.SlateGray;
    }
}
