/*
 * Holds a power screen's state as bindable properties and raises PropertyChanged whenever a bound
 * view should read a value again. Layout properties read shared sizes from App. The data
 * properties take raw readings, turn them into text with units, pick dial colours, and keep
 * truncated integer copies of the mains, battery selection and solar values. Those copies are
 * combined only when PowerScreenButtonsImagesLogic changes value, and that step picks the charging
 * icons, so the readings have to be set before the flag is toggled. Voltage and current share the
 * top and bottom text slots of each battery dial, and the two reversed flags decide which reading
 * goes in which slot and which unit is added.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace LanleRex.BindingEngine
{
    //the actual settable properties
    public class Binding_Power : INotifyPropertyChanged
    {
        /// <summary>
        /// Every layout property down to BorderWidthSmall follows one pattern. The getter returns
        /// the matching static value on App. The setter records a changed value in its own field
        /// and raises PropertyChanged, which makes a bound view read the App value again rather
        /// than the field.
        /// </summary>
        Thickness _buttonsPaddingUnderDialSpacing;
        public Thickness ButtonsPaddingUnderDialSpacing
        {
            get
            {
                return App.buttonsPaddingUnderDialSpacing;
            }
            set
            {
                if (_buttonsPaddingUnderDialSpacing != value)
                {
                    _buttonsPaddingUnderDialSpacing = value;
                    // The notification carries this property's name through CallerMemberName, so a
                    // binding reads the getter again and gets App's current value.
                    OnPropertyChanged();
                }
            }
        }
        float _defaultButtonSizeMaxWidth;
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
                    OnPropertyChanged();
                }
            }
        }

        float _defaultDialButtonsSize;
        public float DefaultDialButtonsSize
        {
            get
            {
                return App.DefaultDialButtonsSize;
            }
            set
            {
                if (_defaultDialButtonsSize != value)
                {
                    _defaultDialButtonsSize = value;
                    OnPropertyChanged();
                }
            }
        }


        float _textSizeSelectedBatteryText;  
        public float TextSizeSelectedBatteryText
        {
            get
            {
                return App.TextSizeSelectedBatteryText;
            }
            set
            {
                if (_textSizeSelectedBatteryText != value)
                {
                    _textSizeSelectedBatteryText = value;
                    OnPropertyChanged();
                }
            }

        }

        float _textSizeSelectedBattery;   
        public float TextSizeSelectedBattery
        {
            get
            {
                return App.TextSizeSelectedBattery;
            }
            set
            {
                if (_textSizeSelectedBattery != value)
                {
                    _textSizeSelectedBattery = value;
                    OnPropertyChanged();
                }
            }
        }

        float _textSizeUnderDials;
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
                    OnPropertyChanged();
                }
            }
        }
        float _textSizeUnderPowerDials;
        public float TextSizeUnderPowerDials
        {
            get
            {
                return App.TextSizeUnderPowerDials;
            }
            set
            {
                if (_textSizeUnderPowerDials != value)
                {
                    _textSizeUnderPowerDials = value;
                    OnPropertyChanged();
                }
            }
        }

        float _textSizePageTitle;   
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
                    OnPropertyChanged();
                }
            }
        }
        Thickness _marginButtonsBottom;
        public Thickness marginButtonsBottom
        {
            get
            {
                return App.marginButtonsBottom;
            }
            set
            {
                if (_marginButtonsBottom != value)
                {
                    _marginButtonsBottom = value;
                    OnPropertyChanged();
                }
            }
        }
        Thickness _marginDialsPowerPage;      
        public Thickness MarginDialsPowerPage
        {
            get
            {
                // This getter reads App.marginDialsPowerPage, the power-page margin, while
                // MarginDialsConverted below reads App.marginDials.
                return App.marginDialsPowerPage;
            }
            set
            {
                if (_marginDialsPowerPage != value)
                {
                    _marginDialsPowerPage = value;
                    OnPropertyChanged();
                }
            }
        }

        int _pageHomeButtonsSquareShape;
        public int PageHomeButtonsSquareShape
        {
            get
            {
                // The getter returns an int taken from App, so any view bound to it gets a whole
                // number.
                return App.pageHomeButtonsSquareShape;
            }
            set
            {
                if (_pageHomeButtonsSquareShape != value)
                {
                    _pageHomeButtonsSquareShape = value;
                    OnPropertyChanged();
                }
            }
        }

        int _pageHomeButtonsSquareShapeSmall;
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
                    OnPropertyChanged();
                }
            }
        }

        Thickness _marginDialsConverted;
        public Thickness MarginDialsConverted
        {
            get
            {
                // The getter reads App.marginDials, a value on App whose name differs from this
                // property's name.
                return App.marginDials;
            }
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged();
                }
            }
        }

        float _textSizeSmall;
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

        float _textSizeMedium;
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
                    // An explicit name is passed here, and it equals the property name, so the
                    // effect is the same as the CallerMemberName default.
                    OnPropertyChanged("TextSizeMedium");
                }
            }
        }

        float _textSizeLarge;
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

        float _borderWidth;
        public float BorderWidth
        {
            get
            {
                // From here on, the border and corner values are read from App fields that start
                // with lower-case names, and their setters pass explicit names that match each
                // property.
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
        float _borderRadius;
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
        float _cornerRadius;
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


        float _cornerRadiusSmall;
        public float cornerRadiusSmall
        {
            get
            {
                return App.cornerRadiusSmall;
            }
            set
            {
                if (_cornerRadiusSmall != value)
                {
                    _cornerRadiusSmall = value;
                    OnPropertyChanged("cornerRadiusSmall");
                }
            }
        }

        float _borderRadiusSmall;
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
                    OnPropertyChanged("BorderRadiusSmall");
                }
            }
        }

        float _borderWidthSmall;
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
                    OnPropertyChanged("BorderWidthSmall");
                }
            }
        }

        /// <summary>
        /// Stores the reading and announces it only when it changes; no text or colour is derived
        /// from it.
        /// </summary>
        float _engineRunning;   
        public float EngineRunning
        {
            get
            {
                return _engineRunning;
            }
            set
            {
                if (_engineRunning != value && !float.IsNaN(value))
                {
                    _engineRunning = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The setter stores the value and raises PropertyChanged even when the value has not
        /// changed. It keeps a truncated integer copy in mainsTemp for the icon selection: 1.0
        /// gives 1 and 0.9 gives 0. Changing Mains does not redraw the icons by itself.
        /// </summary>
        float _mains;   
        public float Mains
        {
            get
            {
                return _mains;
            }
            set
            {
                _mains = value;
                mainsTemp = (int)_mains;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// A plain numeric property that raises PropertyChanged only when the stored value changes;
        /// nothing else reacts to it.
        /// </summary>
        float _power;   
        public float Power
        {
            get
            {
                return _power;
            }
            set
            {
                if (_power != value && !float.IsNaN(value))
                {
                    _power = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The vehicle battery voltage. A change updates the vehicle dial colour and one text slot,
        /// and raises those notifications before the VBattV notification.
        /// </summary>
        double _vBattV;    
        public double VBattV
        {
            get
            {
                return _vBattV;
            }
            set
            {
                if (_vBattV != value && !double.IsNaN(value))
                {
                    _vBattV = value;
                    // Exactly 0 is taken as no reading and greys the vehicle dial; any other
                    // value, negative ones included, turns it green.
                    if(_vBattV == 0)
                    {
                        VehicleFrameDialColour = dialColourOff;
                    }
                    else
                    {
                        VehicleFrameDialColour = dialColourGreen;
                    }
                    // Normally the voltage goes in the top slot. For example, 12.64 is formatted
                    // as "12.6" in the current culture, and the VehicleTopText setter adds " V" to
                    // give "12.6 V". When reversed, the bottom slot gets it and the bottom setter
                    // adds " V". Set IsVehicleTextReversed before the voltage, because flipping it
                    // later does not move text that is already there.
                    if (IsVehicleTextReversed == false)
                    {
                        VehicleTopText = _vBattV.ToString("0.0");
                    }
                    else
                    {
                        VehicleBottomText = _vBattV.ToString("0.0");
                    }
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The leisure battery voltage, handled the same way as VBattV but for the leisure dial's
        /// colour and text slots.
        /// </summary>
        double _lBattV;    
        public double LBattV
        {
            get
            {
                return _lBattV;
            }
            set
            {
                if (_lBattV != value && !double.IsNaN(value))
                {
                    _lBattV = value;
                    // A reading of exactly 0 greys the leisure dial; any non-zero value turns it
                    // green.
                    if(_lBattV == 0)
                    {
                        LeisureFrameDialColour = dialColourOff;
                    }
                    else
                    {
                        LeisureFrameDialColour = dialColourGreen;
                    }
                    // The slot and the unit both depend on IsLeisureTextReversed at this moment.
                    // For example, 13.18 not reversed ends up as "13.2 V" in LeisureTopText.
                    if (IsLeisureTextReversed == false)
                    {
                        LeisureTopText = _lBattV.ToString("0.0");
                    }
                    else
                    {
                        LeisureBottomText = _lBattV.ToString("0.0");
                    }
                    
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// One current reading feeds both dials. It fills the bottom slot of the leisure and of the
        /// vehicle dial, or the top slot of any dial whose reversed flag is set.
        /// </summary>
        double _battAmp;    
        public double BattAmp
        {
            get
            {
                return _battAmp;
            }
            set
            {
                if (_battAmp != value && !double.IsNaN(value))
                {
                    _battAmp = value;

                    // Example: 2.46 is formatted as "2.5", and the slot setter adds " A" because
                    // the current slot is the one opposite the voltage, giving "2.5 A".
                    if (IsLeisureTextReversed == false)
                    {
                        LeisureBottomText = _battAmp.ToString("0.0");
                    }
                    else
                    {
                        LeisureTopText = _battAmp.ToString("0.0");
                    }

                    if (IsVehicleTextReversed == false)
                    {
                        VehicleBottomText = _battAmp.ToString("0.0");
                    }
                    else
                    {
                        VehicleTopText = _battAmp.ToString("0.0");
                    }


                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// A stored integer that is announced only when it changes; no text, colour or icon here
        /// depends on it.
        /// </summary>
        int _battAState;  
        public int BattAState
        {
            get
            {
                return _battAState;
            }
            set
            {
                if (_battAState != value && !value.Equals("NaN"))
                {
                    _battAState = value;
                    
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The raw reading is in tenths of an amp. For example, 57 is divided by 10 to 5.7,
        /// formatted as "5.7", and the SolarAmpText setter turns that into "5.7 A".
        /// </summary>
        double _solAmp;   
        public double SolAmp
        {
            get
            {
                return _solAmp;
            }
            set
            {
                if (_solAmp != value && !double.IsNaN(value))
                {
                    _solAmp = value;
                    var solarAmp = _solAmp / 10.0;
                    string solarAmpText = solarAmp.ToString("0.0");
                    SolarAmpText = solarAmpText;
                                    
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The solar state. A changed value is truncated into solarStateTemp for the icon
        /// selection, so 1.0 becomes 1.
        /// </summary>
        float _solarState;   
        public float SolarState
        {
            get
            {
                return _solarState;
            }
            set
            {
                if (_solarState != value && !float.IsNaN(value))
                {
                    _solarState = value;
                    solarStateTemp = (int)_solarState;       
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// The setter stores the value and raises PropertyChanged even when it is unchanged. It
        /// also updates solarOnTemp for the icon selection and recolours the solar dial.
        /// </summary>
        float _solarOn;       
        public float SolarOn
        {
            get
            {
                return _solarOn;
            }
            set
            {
                _solarOn = value;
                solarOnTemp = (int)_solarOn;
                // Exactly 0 greys the solar dial; any other value turns it green.
                if (_solarOn == 0)
                {
                    SolarFrameDialColour = dialColourOff;
                }
                else
                {
                    SolarFrameDialColour = dialColourGreen;
                }
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The AC current, also in tenths of an amp. For example, 123 gives 12.3, which is
        /// formatted as "12.3", and the AcCurrentText setter turns that into "12.3 A".
        /// </summary>
        double _acCurrent;    
        public double AcCurrent
        {
            get
            {
                return _acCurrent;
            }
            set
            {
                if (_acCurrent != value && !double.IsNaN(value))
                {
                    _acCurrent = value;
                    // The local variables AcCurrent and AcCurrentText hide the properties of the
                    // same names, so the assignment below needs this. to reach the AcCurrentText
                    // property.
                    var AcCurrent = _acCurrent / 10.0;
                    string AcCurrentText = AcCurrent.ToString("0.0");
                    this.AcCurrentText = AcCurrentText;
                    
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The AC current limit in amps, clamped to 4 to 16, where 4 or less means the limit is
        /// off. A changed value updates the dial colour, IsACLimitOFF, AcAmpText and AcLimitTemp.
        /// </summary>
        float _acLimit;   
        public float AcLimit
        {
            get
            {
                return _acLimit;
            }
            set
            {
                if (_acLimit != value && !float.IsNaN(value))
                {
                    _acLimit = value;

                    // A value of 4 or less, such as 2, is stored as 4, greys the dial, sets
                    // IsACLimitOFF and shows "OFF". The later test for 5 or more then fails, so
                    // nothing overwrites that state.
                    if (_acLimit <= 4)
                    {
                        AcLimitFrameDialColour = dialColourOff;
                        IsACLimitOFF = true;
                        _acLimit = 4;
                        AcAmpText = "OFF";
                    }
                    // Values above 16 are stored as 16 before the on-branch runs, so a setting of
                    // 20 is shown as "16 A".
                    if (_acLimit >= 16)
                    {
                        _acLimit = 16;
                    }
                    // From 5 upward the dial takes the on-colour, and AcAmpText gets the number,
                    // to which its setter adds " A"; 6.5 shows "6.5 A". AcLimitTemp reads the
                    // property back, so it receives the clamped value.
                    if (_acLimit >= 5)
                    {
                        AcLimitTemp = AcLimit;
                        AcLimitFrameDialColour = dialColourOn;
                        IsACLimitOFF = false;
                        AcAmpText = _acLimit.ToString();
                    }

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Uses the same 4 to 16 clamp, dial colouring and IsACLimitOFF handling as AcLimit, but
        /// sets no AcAmpText, so the limit text shown on screen is left to AcLimit.
        /// </summary>
        float _totalLimitValue;

        public float TotalLimitValue
        {
            get
            {
                return _totalLimitValue;
            }
            set
            {
                if (_totalLimitValue != value && !float.IsNaN(value))
                {
                    _totalLimitValue = value;

                    // A total of 4 or less is stored as 4 and marks the limit as off, and the
                    // on-branch below is skipped.
                    if (_totalLimitValue <= 4)
                    {
                        _totalLimitValue = 4;
                        AcLimitFrameDialColour = dialColourOff;
                        IsACLimitOFF = true;
                    }
                    if (_totalLimitValue >= 16)
                    {
                        _totalLimitValue = 16;
                    }
                    if (_totalLimitValue >= 5)
                    {
                        // AcLimitTemp receives the clamped total, so 18 becomes 16.
                        AcLimitTemp = _totalLimitValue;
                        AcLimitFrameDialColour = dialColourOn;
                        IsACLimitOFF = false;
                    }

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Keeps the last active limit, raised to at least 5 whenever it is set: 3 is stored as 5.
        /// The change test runs before that floor, so setting 3 while 5 is stored still raises
        /// PropertyChanged.
        /// </summary>
        float _acLimitTemp;   
        public float AcLimitTemp
        {
            get
            {
                return _acLimitTemp;
            }
            set
            {
                if (_acLimitTemp != value && !float.IsNaN(value))
                {
                    _acLimitTemp = value;
                    if (_acLimitTemp < 5)
                    {
                        _acLimitTemp = 5;
                    }
                    OnPropertyChanged();
                }
            }
        }
  
        /// <summary>
        /// 0 selects the leisure battery. Any other value, not only 1, selects the vehicle battery
        /// and shows that battery's amps instead. The raw value goes to battSelectedTemp, where the
        /// icon selection recognises only 0 and 1. The setter raises PropertyChanged even when the
        /// value is unchanged.
        /// </summary>
        int _battSelected; 
        public int BattSelected
        {
            get
            {
                return _battSelected;
            }
            set
            {
                _battSelected = value;
                battSelectedTemp = _battSelected;
                // The two visibility flags are set as a pair, so after this setter runs exactly
                // one battery's amps are shown.
                if (_battSelected == 0)
                {
                    BattSelectedText = "LEISURE";
                    IsAmpsVisibleLeisure = true;
                    IsAmpsVisibleVehicle = false;
                }
                else
                {
                    BattSelectedText = "VEHICLE";
                    IsAmpsVisibleVehicle = true;
                    IsAmpsVisibleLeisure = false;
                }                

                OnPropertyChanged();
            }
        }

        Color borderColourOn = Color.LightSkyBlue;
        Color borderColourOff = Color.SlateGray;

        /// <summary>
        /// Fixed colours for the AC limit dial: the blue marks an active limit, and the grey marks
        /// an off limit or a battery or solar reading of zero.
        /// </summary>
        Color dialColourOn = Color.LightSkyBlue;
        Color dialColourOff = Color.SlateGray;

        /// <summary>
        /// The green marks a non-zero battery voltage or a non-zero solar-on value.
        /// </summary>
        public Color dialColourGreen = Color.GreenYellow;
        public Color dialColourRed = Color.Red;


        
        /// <summary>
        /// Swaps the leisure dial's slots: false puts volts on top and amps below, true does the
        /// reverse. The flag is read when a reading or slot text is set, so text already shown
        /// keeps its old slot and unit until new readings arrive.
        /// </summary>
        bool _isLeisureTextReversed;
        public bool IsLeisureTextReversed
        {
            get
            {
                return _isLeisureTextReversed;
            }
            set
            {
                if (_isLeisureTextReversed != value)
                {
                    _isLeisureTextReversed = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Does the same for the vehicle dial, and is read at the same moments by VBattV, BattAmp
        /// and the vehicle text setters.
        /// </summary>
        bool _isVehicleTextReversed;
        public bool IsVehicleTextReversed
        {
            get
            {
                return _isVehicleTextReversed;
            }
            set
            {
                if (_isVehicleTextReversed != value)
                {
                    _isVehicleTextReversed = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set to true by AcLimit or TotalLimitValue for a limit of 4 or less, and set back to
        /// false for a limit of 5 or more.
        /// </summary>
        bool _isACLimitOFF;  
        public bool IsACLimitOFF
        {
            get
            {
                return _isACLimitOFF;
            }
            set
            {
                if (_isACLimitOFF != value)
                {
                     _isACLimitOFF = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Driven by BattSelected together with IsAmpsVisibleVehicle, and true when the leisure
        /// battery is selected.
        /// </summary>
        bool _isAmpsVisibleLeisure;
        public bool IsAmpsVisibleLeisure
        {
            get
            {
                return _isAmpsVisibleLeisure;
            }
            set
            {
                if (_isAmpsVisibleLeisure != value)
                {
                    _isAmpsVisibleLeisure = value;
                    OnPropertyChanged();
                }
            }
        }

        bool _isAmpsVisibleVehicle;
        public bool IsAmpsVisibleVehicle
        {
            get
            {
                return _isAmpsVisibleVehicle;
            }
            set
            {
                if (_isAmpsVisibleVehicle != value)
                {
                    _isAmpsVisibleVehicle = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Truncated integer copies of Mains, BattSelected, SolarState and SolarOn. They start at
        /// 0, and in this class only the icon selection below reads them.
        /// </summary>
        int mainsTemp;
        int battSelectedTemp;
        int solarStateTemp;
        int solarOnTemp;
        /// <summary>
        /// Recomputes the charging icons from the four cached values, but only when this flag
        /// changes. A caller therefore updates the readings first and then toggles the flag;
        /// setting the same value twice does nothing.
        /// </summary>
        bool _powerScreenButtonsImagesLogic;
        public bool PowerScreenButtonsImagesLogic
        {
            get
            {
                return _powerScreenButtonsImagesLogic;
            }
            set
            {
                if (_powerScreenButtonsImagesLogic != value)
                {
                    _powerScreenButtonsImagesLogic = value;

                    // Each branch matches one exact combination of mains, selected battery, solar
                    // state and solar on. A combination that matches no branch, including any
                    // cached value other than 0 or 1, leaves the icons and their visibility as
                    // they were.
                    if (mainsTemp == 1 && battSelectedTemp == 0 && solarStateTemp == 1 && solarOnTemp == 1)
                    {
                        // Icons are given as strings, which Xamarin.Forms converts to file image
                        // sources. Mains on, leisure selected, solar state 1 and solar on: the
                        // leisure dial shows the bolt, the vehicle dial shows the sun, and both
                        // icons are visible.
                        PowerPageLeisureIcon = "lightning_bolt";
                        PowerPageVehicleIcon = "sun_icon";
                        VehiclePowerIcon = true;
                        LeisurePowerIcon = true;
                    }
                    else if (mainsTemp == 1 && battSelectedTemp == 1 && solarStateTemp == 0 && solarOnTemp == 1)
                    {
                        // Mains on with the vehicle selected and solar state 0 mirrors the case
                        // above: the sun on the leisure dial, the bolt on the vehicle dial, and
                        // both icons visible.
                        PowerPageLeisureIcon = "sun_icon";
                        PowerPageVehicleIcon = "lightning_bolt";
                        VehiclePowerIcon = true;
                        LeisurePowerIcon = true;
                    }
                    else if (mainsTemp == 0 && battSelectedTemp == 0 && solarStateTemp == 0 && solarOnTemp == 1)
                    {
                        // No mains, leisure selected, solar state 0 and solar on: only the leisure
                        // icon is visible, showing the sun. The vehicle icon source keeps its
                        // previous value but is hidden.
                        PowerPageLeisureIcon = "sun_icon";
                        VehiclePowerIcon = false;
                        LeisurePowerIcon = true;
                    }
                    else if (mainsTemp == 0 && battSelectedTemp == 0 && solarStateTemp == 1 && solarOnTemp == 1)
                    {
                        // This case changes the vehicle icon source to the sun and makes only the
                        // vehicle icon visible.
                        PowerPageVehicleIcon = "sun_icon";
                        VehiclePowerIcon = true;
                        LeisurePowerIcon = false;
                    }
                    else if (mainsTemp == 1 && battSelectedTemp == 0 && solarStateTemp == 0 && solarOnTemp == 1)
                    {
                        // Mains on and solar on with solar state 0 and leisure selected use the
                        // combined sun-and-bolt icon, shown on the leisure dial only.
                        PowerPageLeisureIcon = "sun_and_lightning_icon";
                        VehiclePowerIcon = false;
                        LeisurePowerIcon = true;
                    }
                    else if (mainsTemp == 1 && battSelectedTemp == 1 && solarStateTemp == 1 && solarOnTemp == 1)
                    {
                        // The vehicle case with solar state 1 uses the combined icon on the
                        // vehicle dial and hides the leisure icon.
                        PowerPageVehicleIcon = "sun_and_lightning_icon";
                        VehiclePowerIcon = true;
                        LeisurePowerIcon = false;
                    }
                    else if (mainsTemp == 1 && battSelectedTemp == 0 && solarStateTemp == 1 && solarOnTemp == 0 || mainsTemp == 1 && battSelectedTemp == 0 && solarStateTemp == 0 && solarOnTemp == 0)
                    {
                        // With solar off, mains alone puts the bolt on the leisure dial whatever
                        // the solar state, and hides the vehicle icon.
                        PowerPageLeisureIcon = "lightning_bolt";
                        VehiclePowerIcon = false;
                        LeisurePowerIcon = true;
                    }
                    else if (mainsTemp == 1 && battSelectedTemp == 1 && solarStateTemp == 1 && solarOnTemp == 0 || mainsTemp == 1 && battSelectedTemp == 1 && solarStateTemp == 0 && solarOnTemp == 0)
                    {
                        // The same two solar-off combinations with the vehicle selected put the
                        // bolt on the vehicle dial and hide the leisure icon.
                        PowerPageVehicleIcon = "lightning_bolt";
                        VehiclePowerIcon = true;
                        LeisurePowerIcon = false;
                    }

                    // This flag's own notification is raised after the icon and visibility
                    // notifications.
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Visibility of the leisure charging icon, set by the icon selection. The setter raises
        /// PropertyChanged even when the value is unchanged.
        /// </summary>
        bool _leisurePowerIcon;
        public bool LeisurePowerIcon
        {
            get
            {
                return _leisurePowerIcon;
            }
            set
            {               
                _leisurePowerIcon = value;
                OnPropertyChanged();
                
            }
        }
       
        /// <summary>
        /// Visibility of the vehicle charging icon, set by the icon selection, with the same
        /// unconditional notification.
        /// </summary>
        bool _vehiclePowerIcon;
        public bool VehiclePowerIcon
        {
            get
            {
                return _vehiclePowerIcon;
            }
            set
            {
                _vehiclePowerIcon = value;
                OnPropertyChanged(); 
                 
            }
        }

        /// <summary>
        /// Holds "LEISURE" or "VEHICLE" as set by BattSelected, and is announced only on change.
        /// </summary>
        string _battSelectedText;   
        public string BattSelectedText
        {
            get
            {
                return _battSelectedText;
            }
            set
            {
                if (_battSelectedText != value && !value.Equals("NaN"))
                {
                    _battSelectedText = value;
                    OnPropertyChanged();
                }

            }

        }
        /// <summary>
        /// Any text except "OFF" gets " A" added, so "12" is stored as "12 A", while "OFF" is
        /// stored as it is.
        /// </summary>
        string _acAmpText;  
        public string AcAmpText
        {
            get
            {
                return _acAmpText;
            }
            set
            {
                if (_acAmpText != value && !value.Equals("NaN"))
                {
                    _acAmpText = value;

                    if (_acAmpText != "OFF")
                    {
                        string unit = "A";
                        var temp = string.Format("{0} {1}", this._acAmpText, unit);
                        _acAmpText = temp;
                    }
                    OnPropertyChanged();
                }

            }

        }

        /// <summary>
        /// Plain text with no unit added, announced only when it changes.
        /// </summary>
        string _leisureValueText;  
        public string LeisureValueText
        {
            get
            {
                return _leisureValueText;
            }
            set
            {
                if (_leisureValueText != value && !value.Equals("NaN"))
                {
                    _leisureValueText = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Plain text like LeisureValueText, with no unit added.
        /// </summary>
        string _batteryValueText;  
        public string BatteryValueText
        {
            get
            {
                return _batteryValueText;
            }
            set
            {
                if (_batteryValueText != value && !value.Equals("NaN"))
                {
                    _batteryValueText = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Stores the given number followed by a unit chosen from IsLeisureTextReversed: "V" when
        /// not reversed, because the top slot then holds the voltage, and "A" when reversed, when
        /// it holds the current.
        /// </summary>
        string _leisureTopText;
        public string LeisureTopText
        {
            get
            {
                return _leisureTopText;
            }
            set
            {
                if (_leisureTopText != value && !value.Equals("NaN"))
                {
                    _leisureTopText = value;

                    string unit;

                    if (IsLeisureTextReversed == false)
                    {
                        unit = "V";
                    }
                    else
                    {
                        unit = "A";
                    }

                    // Example: "13.2" given while not reversed is stored as "13.2 V".
                    var temp = string.Format("{0} {1}", this._leisureTopText, unit);
                    _leisureTopText = temp;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// The opposite of LeisureTopText: "A" when not reversed and "V" when reversed, so the two
        /// slots always carry different units.
        /// </summary>
        string _leisureBottomText;
        public string LeisureBottomText
        {
            get
            {
                return _leisureBottomText;
            }
            set
            {
                if (_leisureBottomText != value && !value.Equals("NaN"))
                {
                    _leisureBottomText = value;

                    string unit;

                    if (IsLeisureTextReversed == false)
                    {
                        unit = "A";
                    }
                    else
                    {
                        unit = "V";
                    }

                    var temp = string.Format("{0} {1}", this._leisureBottomText, unit);
                    _leisureBottomText = temp;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The vehicle dial's top slot, with the unit chosen from IsVehicleTextReversed in the same
        /// way as LeisureTopText.
        /// </summary>
        string _vehicleTopText;
        public string VehicleTopText
        {
            get
            {
                return _vehicleTopText;
            }
            set
            {
                if (_vehicleTopText != value && !value.Equals("NaN"))
                {
                    _vehicleTopText = value;

                    string unit;

                    if (IsVehicleTextReversed == false)
                    {
                        unit = "V";
                    }
                    else
                    {
                        unit = "A";
                    }

                    var temp = string.Format("{0} {1}", this._vehicleTopText, unit);
                    _vehicleTopText = temp;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// The vehicle dial's bottom slot: "A" normally and "V" when IsVehicleTextReversed is true.
        /// </summary>
        string _vehicleBottomText;
        public string VehicleBottomText
        {
            get
            {
                return _vehicleBottomText;
            }
            set
            {
                if (_vehicleBottomText != value && !value.Equals("NaN"))
                {
                    _vehicleBottomText = value;

                    string unit;

                    if (IsVehicleTextReversed == false)
                    {
                        unit = "A";
                    }
                    else
                    {
                        unit = "V";
                    }

                    var temp = string.Format("{0} {1}", this._vehicleBottomText, unit);
                    _vehicleBottomText = temp;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Receives the text formatted by SolAmp and adds " A", so "5.7" becomes "5.7 A".
        /// </summary>
        string _solarAmpText; 
        public string SolarAmpText
        {
            get
            {
                return _solarAmpText;
            }
            set
            {
                if (_solarAmpText != value && !value.Equals("NaN"))
                {
                    _solarAmpText = value;
                    string unit = "A";
                    var temp = string.Format("{0} {1}", this._solarAmpText, unit);
                    _solarAmpText = temp;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Adds " A" to any text it is given, so "10" becomes "10 A".
        /// </summary>
        string _acCurrentLimitText;
        public string AcCurrentLimitText
        {
            get
            {
                return _acCurrentLimitText;
            }
            set
            {
                if (_acCurrentLimitText != value && !value.Equals("NaN"))
                {
                    _acCurrentLimitText = value;
                    string unit = "A";
                    var temp = string.Format("{0} {1}", this._acCurrentLimitText, unit);
                    _acCurrentLimitText = temp;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Receives the text formatted by AcCurrent and adds " A".
        /// </summary>
        string _acCurrentText;
        public string AcCurrentText
        {
            get
            {
                return _acCurrentText;
            }
            set
            {
                if (_acCurrentText != value && !value.Equals("NaN"))
                {
                    _acCurrentText = value;
                    string unit = "A";
                    var temp = string.Format("{0} {1}", this._acCurrentText, unit);
                    _acCurrentText = temp;
                    OnPropertyChanged();
                }
            }
        }

        ImageSource _powerPagePower;
        public ImageSource PowerPagePower
        {
            get
            {
                return _powerPagePower;
            }
            set
            {
                if (_powerPagePower != value)
                {
                    _powerPagePower = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set from string names by the icon selection, and announced only when the source differs.
        /// </summary>
        ImageSource _powerPageLeisureIcon;
        public ImageSource PowerPageLeisureIcon
        {
            get
            {
                return _powerPageLeisureIcon;
            }
            set
            {
                if (_powerPageLeisureIcon != value)
                {
                    _powerPageLeisureIcon = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The vehicle dial's charging icon, set in the same way as the leisure one.
        /// </summary>
        ImageSource _powerPageVehicleIcon;
        public ImageSource PowerPageVehicleIcon
        {
            get
            {
                return _powerPageVehicleIcon;
            }
            set
            {
                if (_powerPageVehicleIcon != value)
                {
                    _powerPageVehicleIcon = value;
                    OnPropertyChanged();
                }
            }
        }

        //Frames 'Border' Colour

        Color _selectedBatteryFrameColour;
        public Color SelectedBatteryFrameColour
        {
            get
            {
                return _selectedBatteryFrameColour;
            }
            set
            {
                if (_selectedBatteryFrameColour != value)
                {
                    _selectedBatteryFrameColour = value;
                    OnPropertyChanged();
                }
            }
        }
    

        //Frames (DialBorder) Colour

        Color _acLimitFrameDialColour;
        /// <summary>
        /// Set by AcLimit and TotalLimitValue: the on-colour for a limit of 5 or more, the grey for
        /// 4 or less.
        /// </summary>
        public Color AcLimitFrameDialColour
        {
            get
            {
                return _acLimitFrameDialColour;
            }
            set
            {
                if (_acLimitFrameDialColour != value)
                {
                    _acLimitFrameDialColour = value;
                    OnPropertyChanged();
                }
            }
        }

        Color _acCurrentFrameDialColour;
        public Color AcCurrentFrameDialColour
        {
            get
            {
                return _acCurrentFrameDialColour;
            }
            set
            {
                if (_acCurrentFrameDialColour != value)
                {
                    _acCurrentFrameDialColour = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set by LBattV. Because of the change test here, a repeated zero reading does not
        /// announce the colour again.
        /// </summary>
        Color _leisureFrameDialColour;
        public Color LeisureFrameDialColour
        {
            get
            {
                return _leisureFrameDialColour;
            }
            set
            {
                if (_leisureFrameDialColour != value)
                {
                    _leisureFrameDialColour = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set by SolarOn: grey for 0 and green otherwise.
        /// </summary>
        Color _solarFrameDialColour;
        public Color SolarFrameDialColour
        {
            get
            {
                return _solarFrameDialColour;
            }
            set
            {
                if (_solarFrameDialColour != value)
                {
                    _solarFrameDialColour = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set by VBattV: grey for a voltage of exactly 0 and green otherwise.
        /// </summary>
        Color _vehicleFrameDialColour;
        public Color VehicleFrameDialColour
        {
            get
            {
                return _vehicleFrameDialColour;
            }
            set
            {
                if (_vehicleFrameDialColour != value)
                {
                    _vehicleFrameDialColour = value;
                    OnPropertyChanged();
                }
            }
        }


        //Interfaces

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed. The
        /// null-conditional invoke means that raising an event before any view has subscribed does
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
