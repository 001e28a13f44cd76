/*
 * Holds the bindable state for the air-conditioning page: layout sizes that mostly pass through
 * static values on App, plus the unit's mode, lighting, fan speed and target temperature along
 * with the button colours, dial enable flags and dial texts derived from them. Setting AirconMode
 * restyles the mode buttons and enables or disables the dials, but only while the main menu
 * binding reports CoolCIBus equal to 3. AirconFanspeed and AirconTargetTemp clamp their input and
 * choose their dial text from the mode stored at that moment, so the mode has to be assigned
 * before them for the text to match. Every notification goes through OnPropertyChanged, which
 * queues the PropertyChanged event on the main thread instead of raising it inline.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    public class Binding_AirConditioning_Aventa_E : INotifyPropertyChanged
    {
        //attributes used for making buttons etc work
        #region attributes

        //button attributes
        private Color borderColourOn = Color.LightSkyBlue;
        /// <summary>
        /// These two colours are the only highlight states that the mode and lighting setters
        /// assign. Color is a struct, so each assignment copies the value; changing borderColourOff
        /// later affects only later setter calls, not colours already given to buttons.
        /// </summary>
        public Color borderColourOff = Color.SlateGray;


        #endregion attributes

        #region Events

        /// <summary>
        /// Raised only from OnPropertyChanged, so subscribers run on the main thread whatever
        /// thread assigned the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        #endregion Events

        #region Layout Attributes

        /// <summary>
        /// Backing fields for the layout properties below. Each setter writes its field, but every
        /// getter except MarginSize returns a static value on App instead, so these fields record
        /// the last value assigned rather than what a binding reads.
        /// </summary>
        private Thickness _buttonsPaddingUnderDialSpacing;
       

        //Default Layout Sizes
        private float _defaultDialButtonsSize;
        private Thickness _marginButtonsBottom;
        private float _defaultButtonSizeMaxWidth;
        private float _defaultButtonSizeMinimumHeight;
        private float _defaultButtonSizeMinimumWidth;

        //Default Text Sizes
        private float _DefaultButtonTextSizes;
        private float _textSizeUnderDials;
        private float _textSizePageTitle;

        //home page button shapes
        private int _pageHomeButtonsSquareShape;
        private int _pageHomeButtonsSquareShapeSmall;
       
        //bottom margin for buttons
        private Thickness _marginFridgeButtonsBottom;

        private Thickness _marginDialsConverted;

        //Positioning
        private float _textSizeSmall;
        private float _textSizeMedium;
        private float _textSizeLarge;
        /// <summary>
        /// _marginSize is the one layout field that its own property returns; it stays 0 until
        /// MarginSize is set.
        /// </summary>
        private float _marginSize;
        private float _borderWidth;
        private float _borderRadius;
        private float _cornerRadius;
        private float _cornerRadiusSmall;
        private float _borderRadiusSmall;
        private float _borderWidthSmall;

        #endregion Layout Attributes


        #region Parameter Attributes

        //Parameters/statuses being monitored
        private int _airconMode;
        /// <summary>
        /// AirconLighting gives display text and colour to 0, 1 and 2; any other value is stored
        /// but leaves the text and colour as they were.
        /// </summary>
        private int _airconLighting;
        /// <summary>
        /// Holds the clamped speed: 0 to 2 in every mode except 2, and 0 to 3 while the mode is 2,
        /// so the getter can return less than was assigned.
        /// </summary>
        private int _airconFanspeed;
        /// <summary>
        /// Holds the clamped target, 16 through 31, whatever was assigned.
        /// </summary>
        private int _airconTargetTemp;
        private int _airconIFeelTemp;
        /// <summary>
        /// The two enable flags are driven by AirconMode, and only while CoolCIBus is 3.
        /// </summary>
        private bool _isTemperatureDialButtonsEnabled;
        private bool _isFanSpeedDialButtonsEnabled;
        private bool _temperatureOfftextIsOff;
        private bool _fanSpeedOfftextIsOff;
        private int _airconOffButton;
        private int _airconCoolButton;
        private int _airconHeatButton;
        private int _airconDryButton;
        private int _airconFanButton;
        private int _airconAutoButton;
        /// <summary>
        /// The mode, fan speed and target setters write a number, "NIGHT" or "OFF" into these two
        /// dial texts.
        /// </summary>
        private string _fanSpeedDialValueText;
        private string _temperatureDialValueText;
        /// <summary>
        /// Written by AirconLighting as "OFF", "ON" or "DIMMED".
        /// </summary>
        private string _frameHeaterText;

        #endregion Parameter Attributes

        #region Button Styling Attributes

        //Frame Parameters
        private Color _offButtonColour;
        private Color _autoButtonColour;
        private Color _coolButtonColour;
        private Color _heatButtonColour;
        private Color _dryButtonColour;
        private Color _fanButtonColour;
        private Color _iFeelButtonColour;
        /// <summary>
        /// _frameHeaterButtonColour follows AirconLighting; AirconMode only ever assigns the off
        /// colour to _iFeelButtonColour.
        /// </summary>
        private Color _frameHeaterButtonColour;

        #endregion Button Styling Attributes

        #region Layout Properties (Getters & Setters)

        public Thickness ButtonsPaddingUnderDialSpacing
        {
            get
            {
                // Example: assigning a new Thickness stores it in the field and raises the event,
                // yet the bound view then reads App.buttonsPaddingUnderDialSpacing, which the
                // setter did not change.
                return App.buttonsPaddingUnderDialSpacing;
            }
            set
            {
                // Comparing with the stored field means that assigning the same value again raises
                // no second notification.
                if (_buttonsPaddingUnderDialSpacing != value)
                {
                    _buttonsPaddingUnderDialSpacing = value;
                    OnPropertyChanged(nameof(ButtonsPaddingUnderDialSpacing));
                }
            }
        }

        public float DefaultDialButtonsSize
        {
            get
            {
                return App.DefaultDialButtonsSize;
            }
            set
            {
                // Float comparison is exact, so any difference, however small, raises a
                // notification.
                if(_defaultDialButtonsSize != value)
                {
                    _defaultDialButtonsSize = value;
                    OnPropertyChanged(nameof(DefaultDialButtonsSize));
                }
            }
        }

        //bottom margin for buttons
        public Thickness marginButtonsBottom
        {
            get
            {
                // The property name starts in lowercase; bindings must use marginButtonsBottom as
                // written.
                return App.marginButtonsBottom;
            }
            set
            {
                if (_marginButtonsBottom != value)
                {
                    _marginButtonsBottom = value;
                    OnPropertyChanged(nameof(marginButtonsBottom));
                }
            }
        }

        public float DefaultButtonSizeMaxWidth
        {
            get
            {
                return App.DefaultButtonSizeMaxWidth;
            }
            set
            {
                if (_defaultButtonSizeMaxWidth != value)
                {
                    _defaultButtonSizeMaxWidth = value;
                    OnPropertyChanged(nameof(DefaultButtonSizeMaxWidth));
                }
            }
        }
        public float DefaultButtonSizeMinimumHeight
        {
            get
            {
                return App.DefaultButtonSizeMinimumHeight;
            }
            set
            {
                if (_defaultButtonSizeMinimumHeight != value)
                {
                    _defaultButtonSizeMinimumHeight = value;
                    OnPropertyChanged(nameof(DefaultButtonSizeMinimumHeight));
                }
            }
        }
        public float DefaultButtonSizeMinimumWidth
        {
            get
            {
                return App.DefaultButtonSizeMinimumWidth;
            }
            set
            {
                if (_defaultButtonSizeMinimumWidth != value)
                {
                    _defaultButtonSizeMinimumWidth = value;
                    OnPropertyChanged(nameof(DefaultButtonSizeMinimumWidth));
                }
            }
        }

        public float DefaultButtonTextSizes
        {
            get
            {
                // Same pass-through as the other layout properties: the getter reads
                // App.DefaultButtonTextSizes, not _DefaultButtonTextSizes.
                return App.DefaultButtonTextSizes;
            }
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
            get
            {
                return App.TextSizeUnderDials;
            }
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
            get
            {
                return App.TextSizePageTitle;
            }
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
            get
            {
                // An integer shape value taken from App and passed through unchanged.
                return App.pageHomeButtonsSquareShape;
            }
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
            get
            {
                return App.pageHomeButtonsSquareShapeSmall;
            }
            set
            {
                if (_pageHomeButtonsSquareShapeSmall != value)
                {
                    _pageHomeButtonsSquareShapeSmall = value;
                    OnPropertyChanged(nameof(PageHomeButtonsSquareShapeSmall));
                }
            }
        }

        public Thickness MarginFridgeButtonsBottom
        {
            get
            {
                return App.marginFridgeButtonsBottom;
            }
            set
            {
                if (_marginFridgeButtonsBottom != value)
                {
                    _marginFridgeButtonsBottom = value;
                    OnPropertyChanged(nameof(MarginFridgeButtonsBottom));
                }
            }
        }

        public Thickness MarginDialsConverted
        {
            get
            {
                // Reads App.marginDials even though the field and property are named
                // MarginDialsConverted; no conversion takes place here.
                return App.marginDials;
            }
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged(nameof(MarginDialsConverted));
                }
            }
        }

        //Typical text Size for page
        public float TextSizeSmall
        {
            get
            {
                return App.TextSizeSmall;
            }
            set
            {
                if (_textSizeSmall != value)
                {
                    _textSizeSmall = value;
                    OnPropertyChanged(nameof(TextSizeSmall));
                }
            }
        }

        //Larger header text for switching pages
        public float TextSizeMedium
        {
            get
            {
                return App.TextSizeMedium;
            }
            set
            {
                if (_textSizeMedium != value)
                {
                    _textSizeMedium = value;
                    OnPropertyChanged("TextSizeMedium");
                }
            }
        }

        //Ridiculously large text size for connecting and system error messaging
        public float TextSizeLarge
        {
            get
            {
                return App.TextSizeLarge;
            }
            set
            {
                if (_textSizeLarge != value)
                {
                    _textSizeLarge = value;
                    OnPropertyChanged("TextSizeLarge");
                }
            }
        }

        public float MarginSize
        {
            get
            {
                // Unlike the other layout properties, this returns its own field, so the value set
                // here is the value bindings read.
                return _marginSize;
            }
            set
            {
                if (_marginSize != value)
                {
                    _marginSize = value;
                    OnPropertyChanged(nameof(MarginSize));
                }
            }
        }

        //Button Outline Size
        public float BorderWidth
        {
            get
            {
                // Reads App.borderWidth. The setter raises the name as a literal string, which has
                // to be changed by hand if the property is renamed.
                return App.borderWidth;
            }
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    OnPropertyChanged("BorderWidth");
                }
            }
        }

        //Button Corner Size
        public float BorderRadius
        {
            get
            {
                return App.borderRadius;
            }
            set
            {
                if (_borderRadius != value)
                {
                    _borderRadius = value;
                    OnPropertyChanged("BorderRadius");
                }
            }
        }

        //Rounded Corner Radius
        public float CornerRadius
        {
            get
            {
                return App.cornerRadius;
            }
            set
            {
                if (_cornerRadius != value)
                {
                    _cornerRadius = value;
                    OnPropertyChanged("CornerRadius");
                }
            }
        }

        public float cornerRadiusSmall
        {
            get
            {
                // The lowercase name is kept as written; it reads App.cornerRadiusSmall.
                return App.cornerRadiusSmall;
            }
            set
            {
                if (_cornerRadiusSmall != value)
                {
                    _cornerRadiusSmall = value;
                    OnPropertyChanged(nameof(cornerRadiusSmall));
                }
            }
        }

        public float BorderRadiusSmall
        {
            get
            {
                return App.borderRadiusSmall;
            }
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
            get
            {
                return App.borderWidthSmall;
            }
            set
            {
                if (_borderWidthSmall != value)
                {
                    _borderWidthSmall = value;
                    OnPropertyChanged(nameof(BorderWidthSmall));
                }
            }
        }

        #endregion Layout Properties (Getters & Setters)

        #region Parameter Events

        public int AirconMode
        {
            get
            {
                return _airconMode;
            }
            set
            {
                // Precondition: Application.Current must be the App instance, or the cast throws
                // InvalidCastException before the new mode is stored. CoolCIBus is read again on
                // every assignment.
                int bus = ((App)Application.Current).mainMenuBind.CoolCIBus;

                // Stored before the bus check so that the getter, AirconFanspeed and
                // AirconTargetTemp see the new mode even when no restyling happens.
                _airconMode = value;

                // For any bus value other than 3, the button colours, enable flags and dial texts
                // keep whatever they held before.
                if (bus == 3)
                {
                    if (_airconMode == 0)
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
                        // Writes the App static directly, so this object raises no PropertyChanged
                        // for it. Off uses LightSlateGray here, not borderColourOff.
                        App.mainmenuAirConBorderColour = Color.LightSlateGray;
                    }
                    else if (_airconMode == 1) //Fan button
                    {
                        // Fan and Cool enable both dials but do not rewrite the dial texts. After
                        // switching from Off to Fan, both dials still read "OFF" until
                        // AirconFanspeed and AirconTargetTemp are assigned again.
                        FanButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = true;
                        IsFanSpeedDialButtonsEnabled = true;
                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 2) //Cool
                    {
                        // Cool is also the only mode in which AirconFanspeed allows 3 and shows
                        // "NIGHT".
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
                    else if (_airconMode == 4) //Auto
                    {
                        // Auto disables only the temperature dial and forces its text to "OFF". A
                        // later AirconTargetTemp in mode 4 leaves that text alone, because 4 is
                        // not in that setter's list of modes that show a number.
                        AutoButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        FanButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = false;
                        IsFanSpeedDialButtonsEnabled = true;
                        TemperatureDialValueText = "OFF";
                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                }

                // Notifies on every assignment, even when the mode is unchanged. Modes other than
                // 0, 1, 2 and 4, such as 3 or 6, are stored without any restyling, so the previous
                // highlight stays.
                OnPropertyChanged(nameof(AirconMode));

            }
        }

        public int AirconLighting
        {
            get
            {
                return _airconLighting;
            }
            set
            {
                _airconLighting = value;

                // 0 shows "OFF" with the off colour, while 1 and 2 share the on colour and differ
                // only in text.
                if (_airconLighting == 0)
                {
                    FrameHeaterText = "OFF";
                    FrameHeaterButtonColour = borderColourOff;

                }
                else if (_airconLighting == 1)
                {
                    FrameHeaterText = "ON";
                    FrameHeaterButtonColour = borderColourOn;

                }
                else if (_airconLighting == 2)
                {
                    FrameHeaterText = "DIMMED";
                    FrameHeaterButtonColour = borderColourOn;
                }

                // Raised on every assignment; the text and colour setters it calls check equality
                // themselves.
                OnPropertyChanged(nameof(AirconLighting));
            }
        }

        public int AirconFanspeed
        {
            get
            {
                return _airconFanspeed;
            }
            set
            {
                //Adjust fanspeed based on certain aircon modes (modes to trap fanspeeds)
                _airconFanspeed = value;

                // Outside mode 2 the speed is capped at 2. Example: mode 1 with value 5 stores 2.
                if (_airconMode != 2 && _airconFanspeed >= 2)
                {
                    _airconFanspeed = 2;
                }

                // Zero and negative speeds become 0, so -1 stores 0 and shows "0".
                if (_airconFanspeed <= 0)
                {
                    _airconFanspeed = 0;
                }

                // This branch can only be reached in mode 2, because every other mode was already
                // capped at 2. Example: mode 2 with value 7 stores 3 and shows "NIGHT".
                if (_airconFanspeed >= 3)
                {
                    _airconFanspeed = 3;

                    if (_airconMode == 2)
                    {
                        FanSpeedDialValueText = "NIGHT";
                    }
                }
                else
                {
                    // Reads the getter, which already returns the clamped value. Example: mode 4
                    // with value 3 stores 2 and shows "2".
                    FanSpeedDialValueText = AirconFanspeed.ToString();
                }

                // In Off mode both texts are overwritten with "OFF" after the number was written,
                // but the clamped speed is still stored.
                if (_airconMode == 0)
                {
                    FanSpeedDialValueText = "OFF";
                    TemperatureDialValueText = "OFF";
                }

                // Raised on every assignment, even when clamping leaves the stored speed
                // unchanged.
                OnPropertyChanged(nameof(AirconFanspeed));
            }
        }

        public int AirconTargetTemp
        {
            get
            {
                return _airconTargetTemp;
            }
            set
            {
                //ensure aircon temp can't go off limits of characters

                _airconTargetTemp = value;

                // The lower bound comes first and the upper bound second. Example: 12 stores 16,
                // 35 stores 31, and 22 is kept.
                if (_airconTargetTemp <= 16)
                {
                    _airconTargetTemp = 16;
                }

                if (_airconTargetTemp >= 31)
                {
                    _airconTargetTemp = 31;
                }

                //String version for display purposes
                if(_airconMode == 3 || _airconMode == 6 || _airconMode == 2 || _airconMode == 1)
                {
                    // Only modes 1, 2, 3 and 6 show the number. Example: mode 2 with value 40
                    // shows "31", while mode 4 keeps the "OFF" that AirconMode set.
                    TemperatureDialValueText = _airconTargetTemp.ToString();
                }

                //OFF override text
                if(AirconMode == 0)
                {
                    // Checked last, so Off overrides any number written just above.
                    TemperatureDialValueText = "OFF";
                }

                // Raised on every assignment, whether or not clamping changed the value.
                OnPropertyChanged(nameof(AirconTargetTemp));
            }
        }

        public int AirconIFeelTemp
        {
            get
            {
                return _airconIFeelTemp;
            }
            set
            {
                // Stored as given: no clamping and no dial text, unlike AirconTargetTemp.
                if (_airconIFeelTemp != value)
                {
                    _airconIFeelTemp = value;
                    OnPropertyChanged(nameof(AirconIFeelTemp));
                }
            }
        }

        public bool IsTemperatureDialButtonsEnabled
        {
            get
            {
                return _isTemperatureDialButtonsEnabled;
            }
            set
            {
                // Because of the equality check, assigning the same mode repeatedly raises no
                // repeated notification for this flag.
                if (_isTemperatureDialButtonsEnabled != value)
                {
                    _isTemperatureDialButtonsEnabled = value;
                    OnPropertyChanged("IsTemperatureDialButtonsEnabled");
                }
            }
        }

        public bool IsFanSpeedDialButtonsEnabled
        {
            get
            {
                return _isFanSpeedDialButtonsEnabled;
            }
            set
            {
                if (_isFanSpeedDialButtonsEnabled != value)
                {
                    // Enabled in modes 1, 2 and 4 and disabled in mode 0, each time only while
                    // CoolCIBus is 3.
                    _isFanSpeedDialButtonsEnabled = value;
                    OnPropertyChanged("IsFanSpeedDialButtonsEnabled");
                }
            }
        }

        public bool TemperatureOfftextIsOff
        {
            get
            {
                return _temperatureOfftextIsOff;
            }
            set
            {
                if (_temperatureOfftextIsOff != value)
                {
                    _temperatureOfftextIsOff = value;
                    OnPropertyChanged(nameof(TemperatureOfftextIsOff));
                }
            }
        }

        public bool FanSpeedOfftextIsOff
        {
            get
            {
                return _fanSpeedOfftextIsOff;
            }
            set
            {
                if (_fanSpeedOfftextIsOff != value)
                {
                    _fanSpeedOfftextIsOff = value;
                    OnPropertyChanged(nameof(FanSpeedOfftextIsOff));
                }
            }
        }

        public int AirconOffButton
        {
            get
            {
                return _airconOffButton;
            }
            set
            {
                if(_airconOffButton != value)
                {
                    _airconOffButton = value;
                    OnPropertyChanged(nameof(AirconOffButton));
                }
            }
        }

        public int AirconCoolButton
        {
            get
            {
                return _airconCoolButton;
            }
            set
            {
                if (_airconCoolButton != value)
                {
                    _airconCoolButton = value;
                    OnPropertyChanged(nameof(AirconCoolButton));
                }
            }
        }

        public int AirconHeatButton
        {
            get
            {
                return _airconHeatButton;
            }
            set
            {
                if (_airconHeatButton != value)
                {
                    _airconHeatButton = value;
                    OnPropertyChanged(nameof(AirconHeatButton));
                }
            }
        }

        public int AirconDryButton
        {
            get
            {
                return _airconDryButton;
            }
            set
            {
                if (_airconDryButton != value)
                {
                    _airconDryButton = value;
                    OnPropertyChanged(nameof(AirconDryButton));
                }
            }
        }

        public int AirconFanButton
        {
            get
            {
                return _airconFanButton;
            }
            set
            {
                if (_airconFanButton != value)
                {
                    _airconFanButton = value;
                    OnPropertyChanged(nameof(AirconFanButton));
                }
            }
        }

        public int AirconAutoButton
        {
            get
            {
                return _airconAutoButton;
            }
            set
            {
                if (_airconAutoButton != value)
                {
                    _airconAutoButton = value;
                    OnPropertyChanged(nameof(AirconAutoButton));
                }

            }
        }

        public string FanSpeedDialValueText
        {
            get
            {
                return _fanSpeedDialValueText;
            }
            set
            {
             
                    //Other text fields need the current value
                    _fanSpeedDialValueText = value;

                    // There is no equality check, so every assignment notifies. In Off mode a
                    // single AirconFanspeed call writes the number and then "OFF", which queues
                    // two notifications; because bindings read the getter when the queued event
                    // runs, they show "OFF".
                    OnPropertyChanged(nameof(FanSpeedDialValueText));
            }
        }

        public string TemperatureDialValueText
        {
            get
            {
                return _temperatureDialValueText;

            }
            set
            {
                    //Other text fields need the current value
                    _temperatureDialValueText = value;

                // Same as the fan speed text: each assignment notifies, even with identical text.
                OnPropertyChanged(nameof(TemperatureDialValueText));
            }
        }

        public string FrameHeaterText
        {
            get
            {
                return _frameHeaterText;
            }
            set
            {
                // Unlike the dial texts, this one is equality-checked, so repeated lighting values
                // raise nothing new.
                if (_frameHeaterText != value)
                {
                    _frameHeaterText = value;
                    OnPropertyChanged(nameof(FrameHeaterText));
                }
            }

        }

        #endregion Parameter Events

        #region Button Styling Events

        /// <summary>
        /// The only colour property spelled Color; AirconMode and bindings refer to it by this
        /// exact name.
        /// </summary>
        public Color OffButtonColor
        {
            get
            {
                return _offButtonColour;
            }
            set
            {
                // The equality checks keep mode switches small. Example: going from mode 1 to mode
                // 2 notifies only FanButtonColour and CoolButtonColour, because the other colours
                // and both enable flags are unchanged.
                if (_offButtonColour != value)
                {
                    _offButtonColour = value;
                    OnPropertyChanged(nameof(OffButtonColor));
                }
            }

        }

        public Color AutoButtonColour
        {
            get
            {
                return _autoButtonColour;
            }
            set
            {
                if (_autoButtonColour != value)
                {
                    _autoButtonColour = value;
                    OnPropertyChanged(nameof(AutoButtonColour));
                }
            }
        }

        public Color CoolButtonColour
        {
            get
            {
                return _coolButtonColour;
            }
            set
            {
                if (_coolButtonColour != value)
                {
                    _coolButtonColour = value;
                    OnPropertyChanged(nameof(CoolButtonColour));
                }
            }
        }

        public Color HeatButtonColour
        {
            get
            {
                return _heatButtonColour;
            }
            set
            {
                if (_heatButtonColour != value)
                {
                    _heatButtonColour = value;
                    OnPropertyChanged(nameof(HeatButtonColour));
                }
            }
        }

        public Color DryButtonColour
        {
            get
            {
                return _dryButtonColour;
            }
            set
            {
                if (_dryButtonColour != value)
                {
                    _dryButtonColour = value;
                    OnPropertyChanged(nameof(DryButtonColour));
                }
            }
        }

        public Color FanButtonColour
        {
            get
            {
                return _fanButtonColour;
            }
            set
            {
                if (_fanButtonColour != value)
                {
                    _fanButtonColour = value;
                    OnPropertyChanged(nameof(FanButtonColour));
                }
            }
        }

        public Color IFeelButtonColour
        {
            get
            {
                return _iFeelButtonColour;
            }
            set
            {
                // AirconMode assigns only the off colour here, so nothing in this class highlights
                // this button.
                if (_iFeelButtonColour != value)
                {
                    _iFeelButtonColour = value;
                    OnPropertyChanged(nameof(IFeelButtonColour));
                }
            }
        }

        public Color FrameHeaterButtonColour
        {
            get
            {
                return _frameHeaterButtonColour;
            }
            set
            {
                // Written by AirconLighting: the on colour for 1 and 2, the off colour for 0.
                if (_frameHeaterButtonColour != value)
                {
                    _frameHeaterButtonColour = value;
                    OnPropertyChanged(nameof(FrameHeaterButtonColour));
                }
            }
        }
        #endregion Button Styling Events

        #region PropertyChanged

        /// <summary>
        /// Every call here passes the name explicitly, so CallerMemberName only fills in the name
        /// when a caller omits it.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Queues the raise on the main thread. Handlers read the getter when they run, so they
            // see the value current at that moment rather than the value at the time of the call.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The subscriber list is checked when the queued action runs; with no subscribers
                // nothing happens.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            });
        }

        #endregion PropertyChanged
    }

}
