/*
 * Turns the air conditioner's mode, fan speed, target temperature and lighting values into
 * bindable button colours, dial texts and enabled flags, and exposes App's shared layout sizes for
 * binding. Each of the four aircon setters stores or clamps its value and then writes derived
 * values through other setters here. Each of those setters raises PropertyChanged through
 * OnPropertyChanged, which posts the event to the main thread. Mode changes only restyle the
 * screen when the main menu binding's CoolCIBus is 0x02, and they also set
 * App.mainmenuAirConBorderColour. The fan speed and temperature setters read the stored mode, so
 * the mode must be set before them for the dial texts to come out right.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace LanleRex.BindingEngine
{
    public class Binding_AirConditioning : INotifyPropertyChanged
    {

        /// <summary>
        /// Raised only from OnPropertyChanged, which posts the call to the main thread, so handlers
        /// run after the setter has returned, not inside it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Like most layout properties below, the getter returns App's shared static value, while
        /// the setter writes only the private field and raises the notification. A binding that
        /// re-reads after the event still gets App's value, so changing what is shown means
        /// changing the App field.
        /// </summary>
        public Thickness ButtonsPaddingUnderDialSpacing
        {
            get => App.buttonsPaddingUnderDialSpacing;
            set
            {
                if (_buttonsPaddingUnderDialSpacing != value)
                {
                    _buttonsPaddingUnderDialSpacing = value;
                    OnPropertyChanged("ButtonsPaddingUnderDialSpacing");
                }
            }
        }

        /// <summary>
        /// The getter reads App.DefaultDialButtonsSize. The backing field written by the setter is
        /// never returned.
        /// </summary>
        public float DefaultDialButtonsSize
        {
            get => App.DefaultDialButtonsSize;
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
        /// The notification string must match this lowercase property name exactly, since bindings
        /// are matched on the name string.
        /// </summary>
        public Thickness marginButtonsBottom
        {
            get => App.marginButtonsBottom;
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
            get => App.DefaultButtonSizeMaxWidth;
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
            get => App.DefaultButtonSizeMinimumHeight;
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
            get => App.DefaultButtonSizeMinimumWidth;
            set
            {
                if (_defaultButtonSizeMinimumWidth != value)
                {
                    _defaultButtonSizeMinimumWidth = value;
                    OnPropertyChanged("DefaultButtonSizeMinimumWidth");
                }
            }
        }

        /// <summary>
        /// The backing field is spelled _DefaultButtonTextSizes, unlike its neighbours. The
        /// notification name must still match the property name.
        /// </summary>
        public float DefaultButtonTextSizes
        {
            get => App.DefaultButtonTextSizes;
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
            get => App.TextSizeUnderDials;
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
            get => App.TextSizePageTitle;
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
        /// An int rather than a float, read from App.pageHomeButtonsSquareShape. It follows the
        /// same read-from-App, write-locally pattern as the sizes above.
        /// </summary>
        public int PageHomeButtonsSquareShape
        {
            get => App.pageHomeButtonsSquareShape;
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
            get => App.pageHomeButtonsSquareShapeSmall;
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
            get => App.marginFridgeButtonsBottom;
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
        /// The getter reads App.marginDials, a field whose name differs from this property's name.
        /// </summary>
        public Thickness MarginDialsConverted
        {
            get => App.marginDials;
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged("MarginDialsConverted");
                }
            }
        }

        public float TextSizeSmall
        {
            get => App.TextSizeSmall;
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
            get => App.TextSizeMedium;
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
            get => App.TextSizeLarge;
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
        /// The only layout property whose getter returns its own backing field. A value set here is
        /// the value read back, and it is 0 until first set.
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
            get => App.borderWidth;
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
            get => App.borderRadius;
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
            get => App.cornerRadius;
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
        /// A lowercase property name, so bindings must use "cornerRadiusSmall" exactly. Its getter
        /// reads App.cornerRadiusSmall.
        /// </summary>
        public float cornerRadiusSmall
        {
            get => App.cornerRadiusSmall;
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
            get => App.borderRadiusSmall;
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
            get => App.borderWidthSmall;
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
        /// Mode codes handled below: 0 off, 1 auto, 2 dry, 3 cool, 4 fan, 5 IFeel, 6 heat. The
        /// getter returns the stored code even when no styling was applied for it.
        /// </summary>
        public int AirconMode
        {
            get => _airconMode;
            set
            {
                // Read on every set. This needs Application.Current to be an App and mainMenuBind
                // to be non-null; otherwise the cast or the member access throws before the mode
                // is stored.
                var myCoolCIBus = ((App)Application.Current).mainMenuBind.CoolCIBus;
                // Stored before the bus check, so the getter and the fan speed and temperature
                // setters see the new mode even when no styling is applied.
                _airconMode = value;
                // Only a bus value of 0x02 restyles the screen. For any other value the colours,
                // enabled flags and dial texts keep their previous values, while the mode is still
                // stored and announced.
                if (myCoolCIBus == 0x02)
                { // is Aircon connected via CIBus or something completely different ?
                    // CIbus mode functions below - Check for aircon mode
                    if (_airconMode == 0) //aircon off                
                    {
                        // Every branch writes all seven mode colours, one to borderColourOn and
                        // the rest to borderColourOff, so only the current mode's button is lit.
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
                        // Off uses LightSlateGray for the shared main menu border, not
                        // borderColourOff, which is SlateGray.
                        App.mainmenuAirConBorderColour = Color.LightSlateGray;
                    }
                    else if (_airconMode == 1) // as per CI bus aircon auto mode function with dial buttons. same as manual cooling basically
                    {
                        // The temperature text is not set here. It comes from AirconTargetTemp,
                        // which shows the number in mode 1. The fan dial is disabled and shows
                        // AUTO.
                        AutoButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        FanButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = true;
                        IsFanSpeedDialButtonsEnabled = false;
                        FanSpeedDialValueText = "AUTO";
                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 2) // as per CI bus aircon dry
                    {
                        // Dry has the same dial state as auto: the temperature dial is enabled,
                        // and the fan dial is disabled with AUTO text.
                        DryButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        FanButtonColour = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = true;
                        IsFanSpeedDialButtonsEnabled = false;
                        FanSpeedDialValueText = "AUTO";
                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 3) // as per CI bus aircon manual cooling mode function with dial buttons. same as auto mode basically
                    {
                        // No dial text is set in cool mode, so both texts keep what they held
                        // until the next fan speed or temperature write. Example: with mode 0 and
                        // fan speed 2 the fan text is OFF; switching to mode 3 leaves it OFF until
                        // AirconFanspeed is set again, which then gives "2".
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
                    else if (_airconMode == 4) // as per CI bus aircon fan mode
                    {
                        // Fan mode blanks the temperature dial with OFF. The fan speed text comes
                        // from AirconFanspeed, which shows numbers in mode 4.
                        FanButtonColour = borderColourOn;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        OffButtonColor = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        IFeelButtonColour = borderColourOff;
                        IsTemperatureDialButtonsEnabled = false;
                        IsFanSpeedDialButtonsEnabled = true;
                        TemperatureDialValueText = "OFF";
                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 5) // as per CI bus aircon IFEEL mode
                    {
                        // IFeel changes colours only, so the enabled flags and dial texts carry
                        // over from the previous mode. Coming from off, both dials stay disabled
                        // and show OFF.
                        IFeelButtonColour = borderColourOn;
                        OffButtonColor = borderColourOff;
                        CoolButtonColour = borderColourOff;
                        HeatButtonColour = borderColourOff;
                        DryButtonColour = borderColourOff;
                        FanButtonColour = borderColourOff;
                        AutoButtonColour = borderColourOff;
                        App.mainmenuAirConBorderColour = borderColourOn;
                    }
                    else if (_airconMode == 6) // as per CI bus aircon heat mode
                    {
                        // Heat has the same dial state as cool: both dials are enabled and both
                        // texts are left to the fan speed and temperature setters.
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
                }
                // Raised on every set, even for an unchanged value. It is also raised for codes
                // outside 0 to 6, which change nothing else.
                OnPropertyChanged("AirconMode");
            }
        }

        /// <summary>
        /// Values other than 0, 1 and 2 are stored and announced but leave the text and colour as
        /// they were. The results go to the FrameHeater text and colour properties.
        /// </summary>
        public int AirconLighting
        {
            get => _airconLighting;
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
                    // Dimmed uses the same on colour as fully on. Only the text tells the two
                    // states apart.
                    FrameHeaterText = "DIMMED";
                    FrameHeaterButtonColour = borderColourOn;
                }
                OnPropertyChanged("AirconLighting");
            }
        }

        /// <summary>
        /// Clamps the speed to 0..4, where 4 means automatic. The dial text is chosen from the
        /// stored mode, so the mode must already be current.
        /// </summary>
        public int AirconFanspeed
        {
            get => _airconFanspeed;
            set
            {
                _airconFanspeed = value;
                // Values out of range are pulled to the nearest end. For example, -2 becomes 0 and
                // 9 becomes 4.
                if (_airconFanspeed <= 0)
                {
                    _airconFanspeed = 0;
                }
                if (_airconFanspeed >= 4)
                {
                    _airconFanspeed = 4;
                    // In mode 0 this branch is skipped; the off check below would overwrite the
                    // text anyway.
                    if (AirconMode != 0) //if not OFF, then its Auto
                    {
                        FanSpeedDialValueText = "AUTO";
                    }
                }
                if (_airconFanspeed <= 3)
                {
                    // Numeric text is shown only in cool, heat and fan modes. In auto, dry and
                    // IFeel a speed of 0..3 leaves the text unchanged, so auto and dry keep the
                    // AUTO set by the mode. Example: mode 6 with value 3 gives "3".
                    if (_airconMode == 3 | _airconMode == 6 | _airconMode == 4)
                    {
                        FanSpeedDialValueText = _airconFanspeed.ToString();
                    }
                }
                // Checked last so it wins over both branches above. In mode 0 both dials read OFF
                // whatever the speed, and the temperature text is also reset here.
                if (_airconMode == 0)
                {
                    // if Aircon switched off
                    FanSpeedDialValueText = "OFF";
                    TemperatureDialValueText = "OFF";
                }
                OnPropertyChanged("AirconFanspeed");
            }
        }

        /// <summary>
        /// Clamps the target to 16..31 and shows it only in modes that use a set point. The backing
        /// field starts at 0, so the getter returns 0, outside that range, until the first set.
        /// </summary>
        public int AirconTargetTemp
        {
            get => _airconTargetTemp;
            set
            {
                _airconTargetTemp = value;
                // For example, 12 is stored as 16 and 35 as 31. The clamped value is the one
                // returned by the getter.
                if (_airconTargetTemp <= 16)
                {
                    _airconTargetTemp = 16;
                }
                if (_airconTargetTemp >= 31)
                {
                    _airconTargetTemp = 31;
                }
                // Modes 1, 2, 3 and 6 show the number. In fan mode the OFF written by the mode
                // setter stays, and in IFeel the previous text stays.
                if (_airconMode == 3 | _airconMode == 6 | _airconMode == 2 | _airconMode == 1) // if cool mode or Heat mode or Dry mode or Auto mode
                {
                    TemperatureDialValueText = _airconTargetTemp.ToString();
                }

                // Uses the getter, which returns the same stored mode. Because this runs last, off
                // always shows OFF even after the number branch.
                if (AirconMode == 0)
                {
                    // if Aircon switched off
                    TemperatureDialValueText = "OFF";
                }
                OnPropertyChanged("AirconTargetTemp");
            }
        }

        public int AirconIFeelTemp
        {
            get => _airconIFeelTemp;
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
        /// Written by AirconMode for modes 0 to 4 and 6. A value set directly here is overwritten
        /// by the next mode write on bus 0x02, but kept through an IFeel write.
        /// </summary>
        public bool IsTemperatureDialButtonsEnabled
        {
            get => _isTemperatureDialButtonsEnabled;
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
            get => _isFanSpeedDialButtonsEnabled;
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
        /// Stored and announced only. Nothing in this class sets it from the aircon values.
        /// </summary>
        public bool TemperatureOfftextIsOff
        {
            get => _temperatureOfftextIsOff;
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
            get => _fanSpeedOfftextIsOff;
            set
            {
                if (_fanSpeedOfftextIsOff != value)
                {
                    _fanSpeedOfftextIsOff = value;
                    OnPropertyChanged("FanSpeedOfftextIsOff");
                }
            }
        }

        public int AirconOffButton
        {
            get => _airconOffButton;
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
            get => _airconCoolButton;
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
            get => _airconHeatButton;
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
            get => _airconDryButton;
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
            get => _airconFanButton;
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
            get => _airconAutoButton;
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
        /// There is no equality check, so every write queues an event, even when the text is the
        /// same. Mode, fan speed and temperature writes can each queue one.
        /// </summary>
        public string FanSpeedDialValueText
        {
            get => _fanSpeedDialValueText;

            set
            {
                _fanSpeedDialValueText = value;
                OnPropertyChanged("FanSpeedDialValueText");
            }
        }

        /// <summary>
        /// Like the fan text, this always notifies. It is written by AirconMode, AirconFanspeed and
        /// AirconTargetTemp, and the last writer wins.
        /// </summary>
        public string TemperatureDialValueText
        {
            get => _temperatureDialValueText;
            set
            {
                _temperatureDialValueText = value;
                OnPropertyChanged("TemperatureDialValueText");
            }
        }

        /// <summary>
        /// Written by AirconLighting. Because of the equality check, a repeated ON or OFF raises no
        /// event.
        /// </summary>
        public string FrameHeaterText
        {
            get => _frameHeaterText;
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
        /// Set by AirconMode along with the other six mode colours. The equality check means
        /// rewriting a colour that is already set queues no event.
        /// </summary>
        public Color OffButtonColor
        {
            get => _offButtonColour;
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
            get => _autoButtonColour;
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
            get => _coolButtonColour;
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
            get => _heatButtonColour;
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
            get => _dryButtonColour;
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
            get => _fanButtonColour;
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
            get => _iFeelButtonColour;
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
        /// Set by AirconLighting: the off colour for level 0 and the on colour for levels 1 and 2.
        /// </summary>
        public Color FrameHeaterButtonColour
        {
            get => _frameHeaterButtonColour;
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
        /// The colour backing fields hold the struct default until AirconMode is first set while
        /// the bus value is 0x02.
        /// </summary>
        private Color _offButtonColour;
        /// <summary>
        /// The highlight for the active mode button, the lighting button and the main menu border.
        /// It is private, so only this class chooses it.
        /// </summary>
        private Color borderColourOn = Color.LightSkyBlue;
        /// <summary>
        /// Public, so other code can change the inactive shade. It is read each time a mode or
        /// lighting value is applied, so a change shows only on the next such write.
        /// </summary>
        public Color borderColourOff = Color.SlateGray;
        private Color _autoButtonColour;
        private Color _coolButtonColour;
        private Color _heatButtonColour;
        private Color _dryButtonColour;
        private Color _fanButtonColour;
        private Color _iFeelButtonColour;
        private Color _frameHeaterButtonColour;



        /// <summary>
        /// Written by the layout setters. Apart from _marginSize, no getter reads these fields; the
        /// getters return App's values.
        /// </summary>
        private Thickness _buttonsPaddingUnderDialSpacing;
        private Thickness _marginButtonsBottom;
        private float _defaultDialButtonsSize;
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
        /// The ints start at 0, so before any set the mode reads as off, but no off styling has
        /// been applied and the target temperature is below its clamp range.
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
        /// The texts are null until their first write, so a bound label shows nothing until a mode,
        /// fan speed or temperature value arrives.
        /// </summary>
        private string _fanSpeedDialValueText;
        private string _temperatureDialValueText;
        private string _frameHeaterText;


        /// <summary>
        /// Posts the event to the main thread instead of raising it in place, so setters can run on
        /// any thread. The handler list is read when the posted action runs. Every caller here
        /// passes an explicit name; CallerMemberName fills it in only when the argument is omitted.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            Device.BeginInvokeOnMainThread(() => { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); });
        }
    }
}
