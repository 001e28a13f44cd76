/*
 * Holds the state behind an air-conditioning control page and turns incoming values into what the
 * page shows. Most layout properties pass through sizes held as static members of App. The
 * AirconMode, AirconFanspeed, AirconTargetTemp and AirconLighting setters store or clamp their
 * input, then drive the dial texts, dial enable flags and button colours through other properties
 * of the same object. The fan speed and temperature setters read the stored mode, so a new mode
 * should be written before them for the dial texts to match it. Every change notification is
 * posted to the main thread rather than raised inline.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;


namespace LanleRex.BindingEngine
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound page elements refresh when a setter announces a
    /// change. Some setters only store a value; others cascade into further property writes, each
    /// of which raises its own notification.
    /// </summary>
    public class Binding_Airconditioning_Aventa_C : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the layout properties. Except for _marginSize, these are written by
        /// the setters but never read, because the matching getters return App's static values
        /// instead.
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
        /// <summary>
        /// Device state as last written. _airconMode is also read by the fan speed and temperature
        /// setters to decide clamping and dial text.
        /// </summary>
        private int _airconMode;
        private int _airconLighting;
        private int _airconFanspeed;
        private int _airconTargetTemp;
        private int _airconIFeelTemp;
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
        /// Current dial and frame-heater captions. They hold literal words such as OFF, NIGHT or
        /// DIMMED, or a number turned into text.
        /// </summary>
        private string _fanSpeedDialValueText;
        private string _temperatureDialValueText;
        private string _frameHeaterText;
        /// <summary>
        /// Current border colours of the mode buttons and the frame-heater button, each set to
        /// either borderColourOn or borderColourOff.
        /// </summary>
        private Color _offButtonColour;
        private Color _autoButtonColour;
        private Color _coolButtonColour;
        private Color _heatButtonColour;
        private Color _dryButtonColour;
        private Color _fanButtonColour;
        private Color _iFeelButtonColour;
        private Color _frameHeaterButtonColour;
        /// <summary>
        /// borderColourOn marks the selected mode button and a lit frame-heater button, and is
        /// copied to the main menu's air-con border. borderColourOff is used for every unselected
        /// button.
        /// </summary>
        private Color borderColourOn = Color.LightSkyBlue;
        public Color borderColourOff = Color.SlateGray;
       


        /// <summary>
        /// Raised only through OnPropertyChanged, which queues each invocation on the main thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The getter returns App.buttonsPaddingUnderDialSpacing, not the backing field. The setter
        /// records the value and announces a change, so a binding then re-reads the App value. The
        /// layout properties that follow use the same pattern with their own App member.
        /// </summary>
        public Thickness ButtonsPaddingUnderDialSpacing
        {
            get { return App.buttonsPaddingUnderDialSpacing; }
            set
            {
                if (_buttonsPaddingUnderDialSpacing != value)
                {
                    _buttonsPaddingUnderDialSpacing = value;
                    OnPropertyChanged("ButtonsPaddingUnderDialSpacing");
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
                    OnPropertyChanged("DefaultDialButtonsSize");
                }
            }
        }

        /// <summary>
        /// Its name differs in case from the other layout properties, and bindings must use this
        /// exact spelling, since the notification string matches it.
        /// </summary>
        public Thickness marginButtonsBottom
        {
            get { return App.marginButtonsBottom; }
            set
            {
                if (_marginButtonsBottom != value)
                {
                    _marginButtonsBottom = value;
                    OnPropertyChanged("marginButtonsBottom");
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
                    OnPropertyChanged("DefaultButtonSizeMaxWidth");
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
                    OnPropertyChanged("DefaultButtonSizeMinimumHeight");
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
                    OnPropertyChanged("DefaultButtonSizeMinimumWidth");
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
                    OnPropertyChanged("DefaultButtonTextSizes");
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
                    OnPropertyChanged("TextSizeUnderDials");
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
                    OnPropertyChanged("TextSizePageTitle");
                }
            }
        }

        /// <summary>
        /// Whole-number size taken from App.pageHomeButtonsSquareShape; the Small variant below
        /// reads its own App member in the same way.
        /// </summary>
        public int PageHomeButtonsSquareShape
        {
            get { return App.pageHomeButtonsSquareShape; }
            set
            {
                if (_pageHomeButtonsSquareShape != value)
                {
                    _pageHomeButtonsSquareShape = value;
                    OnPropertyChanged("PageHomeButtonsSquareShape");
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
                    OnPropertyChanged("PageHomeButtonsSquareShapeSmall");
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
                    OnPropertyChanged("MarginFridgeButtonsBottom");
                }
            }
        }
        /// <summary>
        /// The getter reads App.marginDials, so the value shown here is not the one passed to the
        /// setter.
        /// </summary>
        public Thickness MarginDialsConverted
        {
            get { return App.marginDials; }
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged("MarginDialsConverted");
                }
            }
        }

        /// <summary>
        /// The three text sizes below come from App's static values. A set here only triggers a
        /// re-read of those values.
        /// </summary>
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
                    OnPropertyChanged("TextSizeSmall");
                }
            }
        }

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

        /// <summary>
        /// Unlike the other layout properties, this one returns its own backing field, so a value
        /// written here is the value read back. It starts at 0 until set.
        /// </summary>
        public float MarginSize
        {
            get
            {
                return _marginSize;
            }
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
        /// Lower-case property name. The notification string matches it, so bindings must use the
        /// same spelling.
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

        /// <summary>
        /// Selects which mode button is highlighted and which dials are usable. Mode numbers follow
        /// the branch comments: 0 off, 1 fan, 2 cool, 3 heat, 4 auto.
        /// </summary>
        public int AirconMode
        {
            get
            {
                return _airconMode;
            }
            set
            {
                // Reads CoolCIBus from the main menu's binding object on the running App. All
                // colour, flag and text changes below happen only when it equals 1. For any other
                // value the mode is stored and announced with no other effect.
                int coolCIBus = (Application.Current as App).mainMenuBind.CoolCIBus;
                _airconMode = value;
                if (coolCIBus == 1)
                {
                    // Off highlights only the Off button, disables both dials and sets both dial
                    // captions to OFF. It also turns the shared main-menu air-con border grey.
                    if (_airconMode == 0)
                    {
                        //off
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
                        App.mainmenuAirConBorderColour = Color.LightSlateGray;
                    }
                    else
                    if (_airconMode == 1)
                    {
                        //fan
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
                    else
                    if (_airconMode == 2)
                    {
                        //cool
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
                    else
                    if (_airconMode == 3)
                    {
                        //heat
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
                    else
                    if (_airconMode == 4)
                    {
                        //auto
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
                //end of coolcibus=1
                OnPropertyChanged("AirconMode");
            }
        }

        /// <summary>
        /// Maps the lighting value to a caption and a button colour: 0 gives OFF with the normal
        /// colour, 1 gives ON and 2 gives DIMMED, both highlighted. Any other value is stored but
        /// leaves the previous caption and colour in place.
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
                else
                if (_airconLighting == 1)
                {
                    FrameHeaterText = "ON";
                    FrameHeaterButtonColour = borderColourOn;
                }

                else
                if (_airconLighting == 2)
                {
                    FrameHeaterText = "DIMMED";
                    FrameHeaterButtonColour = borderColourOn;
                }
                OnPropertyChanged("AirconLighting");
            }
        }




        /// <summary>
        /// Clamps the requested fan speed and sets the fan dial caption. The allowed range is 0 to
        /// 3 in cool mode and 0 to 2 in every other mode.
        /// </summary>
        public int AirconFanspeed
        {
            get { return _airconFanspeed; }
            set
            {
                _airconFanspeed = value;
                // Caps at 2 outside cool mode before the other checks. For example, 3 in heat mode
                // becomes 2, so the NIGHT branch below can only be reached in mode 2.
                if (_airconMode != 2 && _airconFanspeed >= 2)
                {
                    _airconFanspeed = 2;
                }
                // Negative or zero requests settle at 0. For example, -1 becomes 0 and the caption
                // reads 0.
                if (_airconFanspeed <= 0)
                {
                    _airconFanspeed = 0;
                }
                // Only cool mode gets past the cap above. For example, 5 in mode 2 becomes 3 and
                // the caption reads NIGHT.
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
                    // The getter returns the already clamped field. For example, 7 in mode 1 is
                    // capped to 2 and the caption becomes 2.
                    FanSpeedDialValueText = AirconFanspeed.ToString();
                }
                // In off mode both dial captions are forced back to OFF after the steps above, so
                // a number never shows while the unit is off.
                if (_airconMode == 0)
                {
                    FanSpeedDialValueText = "OFF";
                    TemperatureDialValueText = "OFF";
                }
                OnPropertyChanged("AirconFanspeed");
            }
        }

        /// <summary>
        /// Clamps the target temperature to 16 to 31 and refreshes the temperature dial caption for
        /// modes that show a number.
        /// </summary>
        public int AirconTargetTemp
        {
            get { return _airconTargetTemp; }
            set
            {
                _airconTargetTemp = value;
                // For example, 12 becomes 16, 40 becomes 31 and 22 passes unchanged.
                if (_airconTargetTemp <= 16)
                {
                    _airconTargetTemp = 16;
                }
                if (_airconTargetTemp >= 31)
                {
                    _airconTargetTemp = 31;
                }
                // The caption shows the number only for modes 1, 2, 3 and 6. In mode 4 and other
                // modes the previous caption, such as the OFF set by auto mode, is kept.
                if (_airconMode == 3 || _airconMode == 6 || _airconMode == 2 || _airconMode == 1)
                {
                    TemperatureDialValueText = _airconTargetTemp.ToString();
                }
                // Reads the mode through the property getter, which returns the same stored field.
                // This check overrides the caption with OFF when the unit is off.
                if (AirconMode == 0)
                {
                    TemperatureDialValueText = "OFF";
                }
                
                OnPropertyChanged("AirconTargetTemp");
            }
        }

        /// <summary>
        /// Stored and announced only when it changes. Nothing in this class derives other state
        /// from it.
        /// </summary>
        public int AirconIFeelTemp
        {
            get { return _airconIFeelTemp; }
            set
            {
                if (_airconIFeelTemp != value)
                {
                    _airconIFeelTemp = value;
                    OnPropertyChanged("AirconIFeelTemp");
                }
            }
        }

        /// <summary>
        /// Written by the AirconMode setter. The equality check means re-selecting a mode with the
        /// same enable state raises no notification.
        /// </summary>
        public bool IsTemperatureDialButtonsEnabled
        {
            get { return _isTemperatureDialButtonsEnabled; }
            set
            {
                if (_isTemperatureDialButtonsEnabled != value)
                {
                    _isTemperatureDialButtonsEnabled = value;
                    OnPropertyChanged("IsTemperatureDialButtonsEnabled");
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
                    OnPropertyChanged("IsFanSpeedDialButtonsEnabled");
                }
            }
        }


        /// <summary>
        /// Flag for the page that is only stored and announced. No code in this class reads or
        /// writes it.
        /// </summary>
        public bool TemperatureOfftextIsOff
        {
            get { return _temperatureOfftextIsOff; }
            set
            {
                if (_temperatureOfftextIsOff != value)
                {
                    _temperatureOfftextIsOff = value;
                    OnPropertyChanged("TemperatureOfftextIsOff");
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
                    OnPropertyChanged("FanSpeedOfftextIsOff");
                }
            }
        }

        /// <summary>
        /// The button values here and below are stored and announced on change only. The mode logic
        /// works from AirconMode, not from these.
        /// </summary>
        public int AirconOffButton
        {
            get { return _airconOffButton; }
            set
            {
                if (_airconOffButton != value)
                {
                    _airconOffButton = value;
                    OnPropertyChanged("AirconOffButton");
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
                    OnPropertyChanged("AirconCoolButton");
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
                    OnPropertyChanged("AirconHeatButton");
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
                    OnPropertyChanged("AirconDryButton");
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
                    OnPropertyChanged("AirconFanButton");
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
                    OnPropertyChanged("AirconAutoButton");
                }
            }
        }

        /// <summary>
        /// No equality check, so each write is announced. In off mode AirconFanspeed writes a
        /// number and then OFF, raising two notifications. Because both are queued to the main
        /// thread, a handler that reads the property sees OFF.
        /// </summary>
        public string FanSpeedDialValueText
        {
            get
            {
                return _fanSpeedDialValueText;
            }
            set
            {
                _fanSpeedDialValueText = value;
                OnPropertyChanged("FanSpeedDialValueText");
            }
        }

        /// <summary>
        /// The same always-announce behaviour as the fan speed caption. It is written by the mode,
        /// fan speed and target temperature setters.
        /// </summary>
        public string TemperatureDialValueText
        {
            get
            {
                return _temperatureDialValueText;
            }
            set
            {
                _temperatureDialValueText = value;
                OnPropertyChanged("TemperatureDialValueText");
            }
        }

        /// <summary>
        /// Set by AirconLighting to OFF, ON or DIMMED. A repeat of the same caption raises nothing.
        /// </summary>
        public string FrameHeaterText
        {
            get { return _frameHeaterText; }
            set
            {
                if (_frameHeaterText != value)
                {
                    _frameHeaterText = value;
                    OnPropertyChanged("FrameHeaterText");
                }
            }
        }

        /// <summary>
        /// The colour properties below compare before storing, so a mode change only announces the
        /// buttons whose colour actually changed.
        /// </summary>
        public Color OffButtonColor
        {
            get { return _offButtonColour; }
            set
            {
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

        public Color CoolButtonColour
        {
            get { return _coolButtonColour; }
            set
            {
                if (_coolButtonColour != value)
                {
                    _coolButtonColour = value;
                    OnPropertyChanged("CoolButtonColour");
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
                    OnPropertyChanged("HeatButtonColour");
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
                    OnPropertyChanged("DryButtonColour");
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
                    OnPropertyChanged("FanButtonColour");
                }
            }
        }

        public Color IFeelButtonColour
        {
            get { return _iFeelButtonColour; }
            set
            {
                if (_iFeelButtonColour != value)
                {
                    _iFeelButtonColour = value;
                    OnPropertyChanged("IFeelButtonColour");
                }
            }
        }

        /// <summary>
        /// Follows the lighting state: borderColourOn for ON and DIMMED, borderColourOff for OFF.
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



        /// <summary>
        /// Posts the event to the main thread instead of raising it inline, so a setter called from
        /// another thread still notifies bindings where the page can update. The handler list is
        /// read when the posted action runs, not when the setter runs. Every caller here passes an
        /// explicit name, so the caller-name default is unused.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            Device.BeginInvokeOnMainThread(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));

        }
    }
}
