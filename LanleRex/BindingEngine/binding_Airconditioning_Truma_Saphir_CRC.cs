/*
 * Holds the state of an air-conditioning control screen as bindable properties and turns raw unit
 * values into what the screen shows. Setting AirconMode, AirconFanspeed, AirconTargetTemp or
 * AirconLighting stores or clamps the value. It then pushes derived button colours, dial enable
 * flags and dial texts through other properties, each of which raises its own change notification.
 * The fan-speed and temperature setters build their text from the stored mode, so the mode should
 * be set before them for the texts to match it. Most layout properties return sizes held as
 * statics on App, and their setters only record a value and notify. Every notification is posted
 * to the main thread through OnPropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    /// <summary>
    /// Fields start at their default values, so mode, fan speed, target temperature and lighting
    /// are all zero and the dial texts are null until a setter runs; writing a field directly never
    /// triggers the derived colours or texts.
    /// </summary>
    public class binding_Airconditioning_Truma_Saphir_CRC : INotifyPropertyChanged
    {
        // Declarations of the properties

        #region Properties of declarations
        Thickness _buttonsPaddingUnderDialSpacing;
        /// <summary>
        /// Backing fields for the layout properties below; apart from _marginSize, they are only
        /// written by setters, because the matching getters return App statics instead.
        /// </summary>
        float _defaultDialButtonsSize;
        Thickness _marginButtonsBottom;
        float _defaultButtonSizeMaxWidth;
        float _defaultButtonSizeMinimumHeight;
        float _defaultButtonSizeMinimumWidth;
        float _DefaultButtonTextSizes;
        float _textSizeUnderDials;
        float _textSizePageTitle;
        int _pageHomeButtonsSquareShape;
        int _pageHomeButtonsSquareShapeSmall;
        Thickness _marginFridgeButtonsBottom;
        Thickness _marginDialsConverted;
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
        /// Raw unit values; _airconMode is also read by the fan-speed and temperature setters to
        /// decide what each dial shows, so its current value changes how those setters behave.
        /// </summary>
        int _airconMode;
        int _airconLighting;
        int _airconFanspeed;
        int _airconTargetTemp;
        int _airconIFeelTemp;
        /// <summary>
        /// Every button highlight in this class picks between this colour and borderColourOn; the
        /// main-menu border is the only exception, and it uses LightSlateGray when the mode is 0.
        /// </summary>
        public Color borderColourOff = Color.SlateGray;
        Color borderColourOn = Color.LightSkyBlue;

        /// <summary>
        /// Enable flags for the two dials, written by the AirconMode setter and changed only when
        /// the CoolCIBus check there passes.
        /// </summary>
        bool _isTemperatureDialButtonsEnabled;
        bool _isFanSpeedDialButtonsEnabled;
        bool _temperatureOfftextIsOff;
        bool _fanSpeedOfftextIsOff;
        /// <summary>
        /// Plain stored values for the mode buttons, kept apart from the colour properties that
        /// show which mode is highlighted.
        /// </summary>
        int _airconOffButton;
        int _airconCoolButton;
        int _airconHeatButton;
        int _airconDryButton;
        int _airconFanButton;
        int _airconAutoButton;

        /// <summary>
        /// Dial and lighting texts derived from the raw values by the mode, fan-speed,
        /// target-temperature and lighting setters.
        /// </summary>
        string _fanSpeedDialValueText;
        string _temperatureDialValueText;
        string _frameHeaterText;
        /// <summary>
        /// Current highlight colour per button; each is set to either borderColourOn or
        /// borderColourOff.
        /// </summary>
        Color _offButtonColour;
        Color _autoButtonColour;
        Color _coolButtonColour;
        Color _heatButtonColour;
        Color _dryButtonColour;
        Color _fanButtonColour;
        Color _iFeelButtonColour;
        Color _frameHeaterButtonColour;       

        #endregion

        // **************************************
        // ******            PROPERTY CHANGED AND EVENTHADNLER
        #region Events and property notifications

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        // **************************************
        // ******            PROPERTIES
        #region Properties

        #region others
        public Thickness ButtonsPaddingUnderDialSpacing
        {
            // The getter reads the App-wide static, not _buttonsPaddingUnderDialSpacing, so a
            // binding always shows App's current value; the layout properties in this region
            // follow the same pattern, except MarginSize.
            get { return App.buttonsPaddingUnderDialSpacing; }
            set
            {
                // Setting a value equal to the last one stored raises no notification; a different
                // value raises one, after which bindings re-read App's value rather than the value
                // just set.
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

        public Thickness marginButtonsBottom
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
            get { return App.pageHomeButtonsSquareShape; }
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

        public Thickness MarginFridgeButtonsBottom
        {
            get { return App.marginFridgeButtonsBottom; }
            set
            {
                if (_marginFridgeButtonsBottom != value)
                {
                    _marginFridgeButtonsBottom = value;
                    OnPropertyChanged();
                }
            }
        }

        public Thickness MarginDialsConverted
        {
            // Returns App.marginDials, so the field written by the setter is never what this
            // property reports.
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
                    // The name is passed explicitly here and matches what CallerMemberName would
                    // supply, so the notification names this property either way.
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

        public float MarginSize
        {
            // Unlike the other layout properties, this one returns its own field, so the value set
            // here is the value read back; it starts at 0.
            get { return _marginSize; }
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
            get { return App.cornerRadius; }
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
            get { return App.borderWidthSmall; }
            set
            {
                if (_borderWidthSmall != value)
                {
                    _borderWidthSmall = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Setting the mode always stores it and notifies, but it recolours buttons and toggles the
        /// dials only when the main menu's CoolCIBus is 4; otherwise the previous highlights stay.
        /// For modes 1 to 3 it does not rewrite the dial texts, so AirconFanspeed and
        /// AirconTargetTemp should be set after the mode to refresh them.
        /// </summary>
        public int AirconMode
        {
            get { return _airconMode; }
            set
            {
                // Read from the application's main-menu binding on each set, so
                // Application.Current must be an App whose mainMenuBind is assigned; otherwise the
                // cast or the member access throws before the mode is stored.
                int coolCIBUS = ((App)Xamarin.Forms.Application.Current).mainMenuBind.CoolCIBus;

                // Stored before the check, so the new mode is kept and later read by the fan-speed
                // and temperature setters even when CoolCIBus is not 4 and no colours change.
                _airconMode = value;
                if (coolCIBUS == 4)
                {
                    // Mode 0 highlights only Off, disables both dials and writes OFF to both dial
                    // texts; the main-menu border goes to LightSlateGray rather than
                    // borderColourOff.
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
                        // This writes a static on App, so the mode setter also changes state that
                        // is shared outside this object.
                        App.mainmenuAirConBorderColour = Color.LightSlateGray;
                    }
                    else if (_airconMode == 1) //Fanonly
                    {
                        // Modes 1, 2 and 3 each highlight one button (Fan, Cool and Heat) and
                        // enable both dials. The dial texts keep whatever they held, so after a
                        // switch from 0 to 2 both dials still read OFF until the fan-speed and
                        // temperature setters run again.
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
                    else if (_airconMode == 2) //COOLING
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
                    else if (_airconMode == 3) //HEATING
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
                    else if (_airconMode == 4)//AUTO 
                    {
                        // Mode 4 highlights Auto, disables only the temperature dial and shows OFF
                        // on it; the fan dial stays enabled and its text is left as it was.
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
                // Any mode other than 0 to 4, such as 6, reaches this point with no colour or dial
                // change, but the notification is still raised.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps 0, 1 and 2 to OFF, ON and DIMMED, with only OFF using the off colour; any other
        /// value is stored and notified but leaves the text and colour as they were.
        /// </summary>
        public int AirconLighting
        {
            get { return _airconLighting; }
            set
            {
                _airconLighting = value;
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
                OnPropertyChanged();
            }
        }

        public int AirconFanspeed
        {
            get { return _airconFanspeed; }
            set
            {
                // The clamps run in order: the mode cap first, then the floor, then the ceiling.
                // In mode 1 a value of 3 becomes 2 and shows "2". In mode 2 a value of 5 becomes 3
                // and shows NIGHT. A value of -4 in any mode becomes 0 and shows "0".
                _airconFanspeed = value;
                //trh values are 0 - 3
                if (_airconMode != 2 && _airconFanspeed >= 2) //Cooling mode is the only one which can have the full 0 - 3 range
                {
                    _airconFanspeed = 2;
                }
                if (_airconFanspeed <= 0) //speed is 0 - 3 for trh
                {
                    _airconFanspeed = 0;
                }
                // Only mode 2 can reach this branch, because every other mode was capped at 2
                // above, so a value here always ends as 3 with NIGHT shown.
                if (_airconFanspeed >= 3) //speed is 0 - 3 for trh
                {
                    _airconFanspeed = 3;
                    if (_airconMode == 2) //Cool mode show NIGHT
                    {
                        FanSpeedDialValueText = "NIGHT";   
                    }                                 
                }
                else //everything else show the fan speed
                {
                    // Reads back through the getter, so the text shows the clamped value rather
                    // than the value passed in.
                    FanSpeedDialValueText = AirconFanspeed.ToString();
                }
                // Runs last, so mode 0 overrides any number or NIGHT written above; it also resets
                // the temperature text, which the mode setter does not refresh for later modes.
                if (_airconMode == 0) //if aircon is off trh fanspeed OFF
                {
                    FanSpeedDialValueText = "OFF";
                    TemperatureDialValueText = "OFF";
                }
                OnPropertyChanged();
            }
        }

        public int AirconTargetTemp
        {
            get { return _airconTargetTemp; }
            set
            {
                // Clamped to 16 through 31 inclusive: 12 becomes 16, 40 becomes 31 and 22 stays
                // 22.
                _airconTargetTemp = value;
                if (_airconTargetTemp <= 16)
                {
                    _airconTargetTemp = 16;
                }
                if (_airconTargetTemp >= 31)
                {
                    _airconTargetTemp = 31;
                }
                // Modes 1, 2, 3 and 6 show the number. For any other mode, such as 4 or 5, the
                // temperature text is left unchanged, so in mode 4 it stays OFF if the mode setter
                // wrote that.
                if (_airconMode == 3 || _airconMode == 6 || _airconMode == 2 || _airconMode == 1) //these modes show the temp value
                {
                    TemperatureDialValueText = _airconTargetTemp.ToString();
                }
                // Checked after the number is written, so mode 0 ends with OFF; it goes through
                // the getter, which returns the same stored _airconMode.
                if (AirconMode == 0) //if aircon is off show OFF
                {
                    TemperatureDialValueText = "OFF";
                }
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored and notified only when it changes; no other property in this class reacts to it.
        /// </summary>
        public int AirconIFeelTemp
        {
            get { return _airconIFeelTemp; }
            set
            {
                if (_airconIFeelTemp != value)
                {
                    _airconIFeelTemp = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Written by the AirconMode setter; the equality check means repeated mode sets raise this
        /// notification only when the flag actually flips.
        /// </summary>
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

        public bool TemperatureOfftextIsOff
        {
            get { return _temperatureOfftextIsOff; }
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
            get { return _airconHeatButton; }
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
            get { return _airconDryButton; }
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
            get { return _airconAutoButton; }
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
        /// Unlike most setters here, this one has no equality check, so every assignment notifies
        /// even when the text is unchanged; in mode 0 the fan-speed setter assigns it twice in one
        /// call.
        /// </summary>
        public string FanSpeedDialValueText
        {
            get { return _fanSpeedDialValueText; }
            set
            {
                _fanSpeedDialValueText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also notifies on every assignment, even when the text is unchanged, because it has no
        /// equality check.
        /// </summary>
        public string TemperatureDialValueText
        {
            get { return _temperatureDialValueText; }
            set
            {
                _temperatureDialValueText = value;
                OnPropertyChanged();
            }
        }

        public string FrameHeaterText
        {
            get { return _frameHeaterText; }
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
        /// Button highlight colours notify only when the colour changes, so setting the same mode
        /// again raises no colour notifications.
        /// </summary>
        public Color OffButtonColor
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

        public Color AutoButtonColour
        {
            get { return _autoButtonColour; }
            set
            {
                if (_autoButtonColour != value)
                {
                   _autoButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Color CoolButtonColour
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

        public Color HeatButtonColour
        {
            get { return _heatButtonColour; }
            set
            {
                if (_heatButtonColour != value)
                {
                    _heatButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }
        public Color DryButtonColour
        {
            get { return _dryButtonColour; }
            set
            {
                if (_dryButtonColour != value)
                {
                    _dryButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        public Color FanButtonColour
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

        /// <summary>
        /// The mode setter sets this to the off colour in every mode it handles, so no mode value
        /// highlights it.
        /// </summary>
        public Color IFeelButtonColour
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

        /// <summary>
        /// Driven by AirconLighting: the off colour for 0 and the on colour for 1 and 2.
        /// </summary>
        public Color FrameHeaterButtonColour
        {
            get { return _frameHeaterButtonColour; }
            set
            {
                if (_frameHeaterButtonColour != value)
                {
                    _frameHeaterButtonColour = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        // **************************************
        // ******            METHODS
        #region methods

        // ===================================================================
        // === Method: OnPropertyChanged ===
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            //only run PropertyChanged events on main thread so UI elements like the handle will rotate in the circular dial
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // Posted to the main thread with BeginInvokeOnMainThread, so the event fires after
                // the setter has returned, and a handler reading the getter sees the latest stored
                // value, which may already be newer. PropertyChanged is read when the queued
                // action runs, not when it is queued. propertyName comes from CallerMemberName, so
                // nested sets inside AirconMode's setter raise each inner property's own name.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            });
        }
        #endregion
    }
}
