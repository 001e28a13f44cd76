/*
 * Keeps the heating page's state as bindable properties and turns raw heater readings into what
 * the screen shows. Values arrive through setters such as HeaterModel, TriggerMode, HeaterBoost,
 * HeaterElectric, HeaterGas, HeaterTimer1 to 4, the water timers and HotWaterNowState. These
 * setters derive texts, image sources, colours, border sizes and visibility flags by assigning
 * other properties, and properties raise PropertyChanged under their own names. Derived values use
 * other properties as they stand at that moment and are not recomputed later, so order matters:
 * HeaterModel before the gas, electric and water values, TriggerMode before HeaterBoost and the
 * water and override texts, and the degree and water-timer texts before ActiveTimer. The timer
 * hour and minute setters call one another to drag later timers forward when an earlier one passes
 * them, and to wrap values past their top limits.
 */
using System;
using Xamarin.Forms;
using LanleRex.Functions;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace LanleRex
{
    /// <summary>
    /// Implements INotifyPropertyChanged so Xamarin.Forms bindings refresh. Many setters assign
    /// other properties, so one incoming value can raise a burst of change events. Each event fires
    /// after the property that raised it has been updated.
    /// </summary>
    public class Binding_Heating : INotifyPropertyChanged
    {
        Binding_Misc miscBind = new Binding_Misc();
        /// <summary>
        /// Only the HeaterTimer1 to 4 setters use this converter. Its two results feed the matching
        /// HeaterTimerHour and HeaterTimerMinute properties.
        /// </summary>
        ConvertHeaterTimerBytesToTime math = new ConvertHeaterTimerBytesToTime();

        //Colour Variables
        public Color borderColourOn = Color.LightSkyBlue;
        /// <summary>
        /// borderColourOn marks an active button and borderColourOff an inactive one. They are
        /// plain fields, so changing them raises no event and only affects colours assigned
        /// afterwards. The border switch in WaterButtonTextColour tests for Color.LightSkyBlue
        /// directly, not for this field.
        /// </summary>
        public Color borderColourOff = Color.SlateGray;
        public Color heaterColourOn = Color.Red;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional invoke skips raising when nothing is subscribed. Every caller here
        /// passes the name as a literal, and that string must match the property name exactly,
        /// including case, as with cornerRadiusSmall, or bound views will not refresh.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        //Screen Layout Variables
        private float _DefaultButtonTextSizes;
        /// <summary>
        /// Each layout property from here to BorderWidthSmall reads a shared static value from App
        /// in its getter, except MarginSize. The setter only stores into a private field and raises
        /// the event, which makes bound views read App's value again. To show a new size, change it
        /// on App first, then assign a value here that differs from the one last stored.
        /// </summary>
        public float DefaultButtonTextSizes
        {
            get { return App.DefaultButtonTextSizes; }
            set
            {
                // The guard compares against the private field, not against App's value. Assigning
                // the same number twice raises the event only once, even if App's value changed in
                // between.
                if (_DefaultButtonTextSizes != value)
                {
                    _DefaultButtonTextSizes = value;
                    OnPropertyChanged("DefaultButtonTextSizes");
                }
            }
        }

        private float _heaterButtonHeightRequest;
        /// <summary>
        /// Same pattern as DefaultButtonTextSizes: the value shown comes from
        /// App.HeaterButtonHeightRequest, and assignments only trigger a re-read.
        /// </summary>
        public float HeaterButtonHeightRequest
        {
            get { return App.HeaterButtonHeightRequest; }
            set
            {
                if (_heaterButtonHeightRequest != value)
                {
                    _heaterButtonHeightRequest = value;
                    OnPropertyChanged("HeaterButtonHeightRequest");
                }
            }
        }

        private Thickness _marginLaunchPage;
        /// <summary>
        /// Thickness values are compared on all four sides by !=, so a change to any one side
        /// counts as a change and raises the event.
        /// </summary>
        public Thickness MarginLaunchPage
        {
            get { return App.marginLaunchPage; }
            set
            {
                if (_marginLaunchPage != value)
                {
                    _marginLaunchPage = value;
                    OnPropertyChanged("MarginLaunchPage");
                }
            }
        }

        private Thickness _heaterPageButtonsMargin;
        public Thickness HeaterPageButtonsMargin
        {
            get { return App.heaterPageButtonsMargin; }
            set
            {
                if (_heaterPageButtonsMargin != value)
                {
                    _heaterPageButtonsMargin = value;
                    OnPropertyChanged("HeaterPageButtonsMargin");
                }
            }
        }

        private Thickness _heaterPagetopButtonsMargin;
        public Thickness HeaterPagetopButtonsMargin
        {
            get { return App.heaterPagetopButtonsMargin; }
            set
            {
                if (_heaterPagetopButtonsMargin != value)
                {
                    _heaterPagetopButtonsMargin = value;
                    OnPropertyChanged("HeaterPagetopButtonsMargin");
                }
            }
        }

        private float _heatingDescriptionsText;
        public float HeatingDescriptionsText
        {
            get { return App.HeatingDescriptionsText; }
            set
            {
                if (_heatingDescriptionsText != value)
                {
                    _heatingDescriptionsText = value;
                    OnPropertyChanged("HeatingDescriptionsText");
                }
            }
        }

        private float _defaultDialButtonsSize;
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

        private float _heatingUnderDialTextSize;
        public float HeatingUnderDialTextSize
        {
            get { return App.HeatingUnderDialTextSize; }
            set
            {
                if (_heatingUnderDialTextSize != value)
                {
                    _heatingUnderDialTextSize = value;
                    OnPropertyChanged("HeatingUnderDialTextSize");
                }
            }
        }

        private float _textSizePageTitle;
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

        private int _pageHomeButtonsSquareShape;
        /// <summary>
        /// An int rather than a float, read from App.pageHomeButtonsSquareShape. The small variant
        /// below follows the same store-and-notify pattern.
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

        private int _pageHomeButtonsSquareShapeSmall;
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

        private Thickness _heatingButtonIconsPadding;
        public Thickness HeatingButtonIconsPadding
        {
            get { return App.HeatingButtonIconsPadding; }
            set
            {
                if (_heatingButtonIconsPadding != value)
                {
                    _heatingButtonIconsPadding = value;
                    OnPropertyChanged("HeatingButtonIconsPadding");
                }
            }
        }

        private Thickness _hatingRightIndentTwo;
        public Thickness HatingRightIndentTwo
        {
            get { return App.HatingRightIndentTwo; }
            set
            {
                if (_hatingRightIndentTwo != value)
                {
                    _hatingRightIndentTwo = value;
                    OnPropertyChanged("HatingRightIndentTwo");
                }
            }
        }

        private Thickness _heatingRightIndentOne;
        public Thickness HeatingRightIndentOne
        {
            get { return App.HeatingRightIndentOne; }
            set
            {
                if (_heatingRightIndentOne != value)
                {
                    _heatingRightIndentOne = value;
                    OnPropertyChanged("HeatingRightIndentOne");
                }
            }
        }

        /// <summary>
        /// The getter returns App.marginDials as it is. The property name differs from the App
        /// member it reads, so a binding must use MarginDialsConverted.
        /// </summary>
        private Thickness _marginDialsConverted;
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

        private float _textSizeSmall;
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

        private float _textSizeMedium;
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

        private float _textSizeLarge;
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

        private float _marginSize;
        /// <summary>
        /// Unlike its neighbours, this getter returns its own field, so the value is whatever was
        /// last assigned here. On a new instance that is 0.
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

        private float _borderWidth;
        /// <summary>
        /// WaterButtonTextColour also reads this as the border width for an active water button.
        /// Like the others, it comes from App.borderWidth.
        /// </summary>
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

        private float _borderRadius;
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

        private float _cornerRadius;
        /// <summary>
        /// WaterButtonTextColour reads this as the corner radius for an active water button.
        /// </summary>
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

        private float _cornerRadiusSmall;
        /// <summary>
        /// The property name starts in lowercase, and both bindings and the event name use that
        /// exact spelling. WaterButtonTextColour reads it as the corner radius for an inactive
        /// water button.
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

        private float _borderRadiusSmall;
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

        private float _borderWidthSmall;
        /// <summary>
        /// WaterButtonTextColour reads this as the border width for an inactive water button.
        /// </summary>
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

        //Operational Variables
        private int _heaterModel;
        /// <summary>
        /// There is no change guard, so every assignment re-evaluates the text and raises the
        /// event, even for the same model. Models 0 to 3 each map to a fixed detection text, and
        /// any other number keeps the previous text. Setting the model does not re-run the gas,
        /// electric or water setters, so icons and labels derived under the old model stay until
        /// those values are assigned again.
        /// </summary>
        public int HeaterModel
        {
            get { return _heaterModel; }
            set
            {
                _heaterModel = value;
                if (HeaterModel == 0)
                {
                    HeaterModelText = "No heater Detected";
                }
                else if (HeaterModel == 1)
                {
                    HeaterModelText = "Alde Detected";
                }
                else if (HeaterModel == 2)
                {
                    HeaterModelText = "Truma Detected";
                }
                else if (HeaterModel == 3)
                {
                    HeaterModelText = "Whale Detected";
                }
                OnPropertyChanged("HeaterModel");
            }
        }

        private int _heaterBoost;
        /// <summary>
        /// There is no change guard, so every report re-applies the layout. Only TriggerMode 1
        /// changes buttons here, and it reads the mode as it stands now. Boost 0 shows the mode-1
        /// button set with the dial buttons disabled. Any non-zero boost shows ON, lights the
        /// water-button text, hides the other buttons and the timer button, and enables the dial
        /// buttons. Outside mode 1, the only effect is the OFF text for boost 0.
        /// </summary>
        public int HeaterBoost
        {
            get { return _heaterBoost; }
            set
            {
                _heaterBoost = value;

                //Override Enabled
                if (TriggerMode == 1)
                {
                    // No override text is set in this branch. The boost-0 block further down sets
                    // OFF for every mode.
                    if (_heaterBoost == 0)
                    {
                        //Resets Override values
                        WaterButtonTextColour = borderColourOff;
                        ButtonsVisability = true;
                        HeatingOverrideAndWaterButtonVisability = true;
                        DialButtonsEnabled = false;
                        TimerButtonVisability = true;
                    }
                    else
                    {
                        // While TriggerMode is 1, assigning OverrideButtontext also copies ON into
                        // OverrideAndWaterButtonText. Assigning WaterButtonTextColour switches the
                        // water button to the larger border.
                        OverrideButtontext = "ON";
                        WaterButtonTextColour = borderColourOn;
                        ButtonsVisability = false;
                        HeatingOverrideAndWaterButtonVisability = true;
                        DialButtonsEnabled = true;
                        TimerButtonVisability = false;
                    }
                }

                //Override Disabled
                if (_heaterBoost == 0)
                {
                    // This runs in every mode. OverrideButtontext forwards the text to the shared
                    // button only in mode 1. A non-zero boost outside mode 1 leaves the override
                    // text as it was.
                    OverrideButtontext = "OFF";
                }


                OnPropertyChanged("HeaterBoost");
            }
        }

        private double _triggerMode;
        /// <summary>
        /// TriggerMode is a double but is compared with the whole numbers 0, 1 and 2. A value such
        /// as 1.5 is stored and raised but changes no page state. Because of the guard, a new
        /// instance, whose field starts at 0, runs none of the branches when first assigned 0. The
        /// mode-0 layout therefore appears only after the mode has held another value.
        /// </summary>
        public double TriggerMode
        {
            get { return _triggerMode; }
            set
            {
                if (_triggerMode != value)
                {
                    _triggerMode = value;

                    //Set UI values on Mode Change
                    //General Settings
                    if (_triggerMode == 0 || _triggerMode == 2)
                    {
                        UnderDialText = "AIR TEMPERATURE";
                        OverrideToWaterText = "WATER";
                        ButtonsVisability = false;
                        HeatingOverrideAndWaterButtonVisability = false;
                        DialButtonsEnabled = true;
                    }

                    //Manual Mode
                    if (_triggerMode == 0)
                    {
                        ButtonsVisabilityWater = true;
                        ButtonsVisability = false;
                        TimerButtonTextColour = borderColourOff;
                        AppButtonTextColour = borderColourOff;
                        ManualButtonTextColour = borderColourOn;
                        TrumaManualLayoutGrid = 2;
                        TimerButtonVisability = false;
                    }

                    //Override Mode
                    if (_triggerMode == 1)
                    {
                        ButtonsVisability = true;
                        ButtonsVisabilityWater = true;
                        UnderDialText = "OVERRIDE\n TEMPERATURE";
                        OverrideToWaterText = "OVERRIDE";
                        HeatingOverrideAndWaterButtonVisability = true;
                        TimerButtonTextColour = borderColourOn;
                        AppButtonTextColour = borderColourOff;
                        ManualButtonTextColour = borderColourOff;
                        TrumaManualLayoutGrid = 3;
                        TimerButtonVisability = true;
                    }

                    //Timer/App Mode
                    if (_triggerMode == 2)
                    {
                        ButtonsVisabilityWater = false;
                        ButtonsVisability = false;
                        TimerButtonTextColour = borderColourOff;
                        AppButtonTextColour = borderColourOn;
                        ManualButtonTextColour = borderColourOff;
                        TrumaManualLayoutGrid = 3;
                        TimerButtonVisability = false;
                    }
                    // This is raised after every derived property has been set. A handler on
                    // TriggerMode therefore sees the page state already updated for the new mode.
                    OnPropertyChanged("TriggerMode");
                }
            }
        }

        /// <summary>
        /// In this class only TriggerMode sets this value: 2 in mode 0, and 3 in modes 1 and 2.
        /// </summary>
        private float _trumaManualLayoutGrid;
        public float TrumaManualLayoutGrid
        {
            get { return _trumaManualLayoutGrid; }
            set
            {
                if (_trumaManualLayoutGrid != value)
                {
                    _trumaManualLayoutGrid = value;
                    OnPropertyChanged("TrumaManualLayoutGrid");
                }
            }
        }

        /// <summary>
        /// TriggerMode and HeaterBoost set this and the visibility flags below. The guards mean
        /// that repeating a flag's current value raises no extra event.
        /// </summary>
        private bool _dialButtonsEnabled;
        public bool DialButtonsEnabled
        {
            get { return _dialButtonsEnabled; }
            set
            {
                if (_dialButtonsEnabled != value)
                {
                    _dialButtonsEnabled = value;
                    OnPropertyChanged("DialButtonsEnabled");
                }
            }
        }

        private bool _buttonsVisability;
        public bool ButtonsVisability
        {
            get { return _buttonsVisability; }
            set
            {
                if (_buttonsVisability != value)
                {
                    _buttonsVisability = value;
                    OnPropertyChanged("ButtonsVisability");
                }
            }
        }

        private bool _timerButtonVisability;
        /// <summary>
        /// Hidden in modes 0 and 2. In mode 1 it follows the boost: shown at boost 0, hidden for
        /// any non-zero boost.
        /// </summary>
        public bool TimerButtonVisability
        {
            get { return _timerButtonVisability; }
            set
            {
                if (_timerButtonVisability != value)
                {
                    _timerButtonVisability = value;
                    OnPropertyChanged("TimerButtonVisability");
                }
            }
        }

        private bool _buttonsVisabilityWater;
        public bool ButtonsVisabilityWater
        {
            get { return _buttonsVisabilityWater; }
            set
            {
                if (_buttonsVisabilityWater != value)
                {
                    _buttonsVisabilityWater = value;
                    OnPropertyChanged("ButtonsVisabilityWater");
                }
            }
        }

        private bool _heatingOverrideAndWaterButtonVisability;
        public bool HeatingOverrideAndWaterButtonVisability
        {
            get { return _heatingOverrideAndWaterButtonVisability; }
            set
            {
                if (_heatingOverrideAndWaterButtonVisability != value)
                {
                    _heatingOverrideAndWaterButtonVisability = value;
                    OnPropertyChanged("HeatingOverrideAndWaterButtonVisability");
                }
            }
        }

        private Color _manualButtontextColour;
        /// <summary>
        /// In this class only TriggerMode sets the manual, timer and app text colours, always all
        /// three together. In modes 0 to 2 exactly one of them is borderColourOn.
        /// </summary>
        public Color ManualButtonTextColour
        {
            get { return _manualButtontextColour; }
            set
            {
                if (_manualButtontextColour != value)
                {
                    _manualButtontextColour = value;
                    OnPropertyChanged("ManualButtonTextColour");
                }
            }
        }

        private Color _timerButtonTextColour;
        public Color TimerButtonTextColour
        {
            get { return _timerButtonTextColour; }
            set
            {
                if (_timerButtonTextColour != value)
                {
                    _timerButtonTextColour = value;
                    OnPropertyChanged("TimerButtonTextColour");
                }
            }
        }

        private Color _appButtonTextColour;
        public Color AppButtonTextColour
        {
            get { return _appButtonTextColour; }
            set
            {
                if (_appButtonTextColour != value)
                {
                    _appButtonTextColour = value;
                    OnPropertyChanged("AppButtonTextColour");
                }
            }
        }

        private Color _electricButtonTextColour;
        /// <summary>
        /// Set by HeaterElectric. It is on for every listed level above the off level, and for
        /// every level of model 2.
        /// </summary>
        public Color ElectricButtonTextColour
        {
            get { return _electricButtonTextColour; }
            set
            {
                if (_electricButtonTextColour != value)
                {
                    _electricButtonTextColour = value;
                    OnPropertyChanged("ElectricButtonTextColour");
                }
            }
        }

        private Color _gasButtonTextColour;
        /// <summary>
        /// Set by HeaterGas for models 1 and 3. Model 2 leaves it unchanged.
        /// </summary>
        public Color GasButtonTextColour
        {
            get { return _gasButtonTextColour; }
            set
            {
                if (_gasButtonTextColour != value)
                {
                    _gasButtonTextColour = value;
                    OnPropertyChanged("GasButtonTextColour");
                }
            }
        }

        private Color _waterButtonTextColour;
        /// <summary>
        /// Besides the colour, this picks the water button's border. A colour equal to
        /// Color.LightSkyBlue gets CornerRadius and BorderWidth, and any other colour gets
        /// cornerRadiusSmall and BorderWidthSmall. The guard sits on the colour, so the border is
        /// recalculated only when the colour actually changes; a later change to App's sizes
        /// reaches DefaultCornerBorder only at the next colour change.
        /// </summary>
        public Color WaterButtonTextColour
        {
            get { return _waterButtonTextColour; }
            set
            {
                if (_waterButtonTextColour != value)
                {
                    _waterButtonTextColour = value;
                    if(WaterButtonTextColour == Color.LightSkyBlue)
                    {
                        DefaultCornerBorder = CornerRadius;
                        DefaultWidthBorder = BorderWidth;
                    }
                    else
                    {
                        DefaultCornerBorder = cornerRadiusSmall;
                        DefaultWidthBorder = BorderWidthSmall;
                    }                    
                    OnPropertyChanged("WaterButtonTextColour");
                }
            }
        }

        private Color _waterButtonTimerPageTextColour;
        public Color WaterButtonTimerPageTextColour
        {
            get { return _waterButtonTimerPageTextColour; }
            set
            {
                if (_waterButtonTimerPageTextColour != value)
                {
                    _waterButtonTimerPageTextColour = value;
                    OnPropertyChanged("WaterButtonTimerPageTextColour");
                }
            }
        }

        private float _defaultCornerBorder;
        /// <summary>
        /// In this class only WaterButtonTextColour writes this. A new instance holds 0 until the
        /// first colour change.
        /// </summary>
        public float DefaultCornerBorder
        {
            get { return _defaultCornerBorder; }
            set
            {
                if (_defaultCornerBorder != value)
                {
                    _defaultCornerBorder = value;
                    OnPropertyChanged("DefaultCornerBorder");
                }
            }
        }

        private float _defaultWidthBorder;
        public float DefaultWidthBorder
        {
            get { return _defaultWidthBorder; }
            set
            {
                if (_defaultWidthBorder != value)
                {
                    _defaultWidthBorder = value;
                    OnPropertyChanged("DefaultWidthBorder");
                }
            }
        }

        private int _heaterElectric;
        /// <summary>
        /// There is no change guard, so every report re-applies the icon and colour. The mapping
        /// depends on HeaterModel read at this moment. Under model 0, or for a level not listed for
        /// the model, the number is stored but the icon, text and colour stay as they were. Each
        /// string cast goes through Xamarin.Forms' implicit string-to-ImageSource conversion, which
        /// treats a plain name as a file.
        /// </summary>
        public int HeaterElectric
        {
            get { return _heaterElectric; }
            set
            {
                _heaterElectric = value;

                //Alde
                if (HeaterModel == 1)
                {
                    // Model 1: level 0 shows the image named black with the OFF text and the off
                    // colour. Levels 1 to 3 pick the matching numbered .png icon, use the on
                    // colour and set the text to null.
                    if (_heaterElectric == 0)
                    {
                        HeaterElectricSource = (ImageSource)"black";
                        ElectricOffText = "OFF";
                        ElectricButtonTextColour = borderColourOff;
                    }
                    else if (_heaterElectric == 1)
                    {
                        HeaterElectricSource = (ImageSource)"power_1_icon.png";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                    else if (_heaterElectric == 2)
                    {
                        HeaterElectricSource = (ImageSource)"power_2_icon.png";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                    else if (_heaterElectric == 3)
                    {
                        HeaterElectricSource = (ImageSource)"power_3_icon.png";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                }

                //Truma
                else if (HeaterModel == 2)
                {
                    // Model 2 has five levels, 0 to 4, all in the on colour. ElectricOffText is
                    // not touched here, so an OFF left by a model 1 or model 3 reading stays in
                    // place.
                    if (_heaterElectric == 0)
                    {
                        HeaterElectricSource = (ImageSource)"power_gas";
                        ElectricButtonTextColour = borderColourOn;
                    }
                    else if (_heaterElectric == 1)
                    {
                        HeaterElectricSource = (ImageSource)"power_mix1";
                        ElectricButtonTextColour = borderColourOn;
                    }
                    else if (_heaterElectric == 2)
                    {
                        HeaterElectricSource = (ImageSource)"power_mix2";
                        ElectricButtonTextColour = borderColourOn;
                    }
                    else if (_heaterElectric == 3)
                    {
                        HeaterElectricSource = (ImageSource)"power_1_icon";
                        ElectricButtonTextColour = borderColourOn;
                    }
                    else if (_heaterElectric == 4)
                    {
                        HeaterElectricSource = (ImageSource)"power_2_icon";
                        ElectricButtonTextColour = borderColourOn;
                    }
                }

                //Whale
                else if (HeaterModel == 3)
                {
                    // Model 3 has six levels. Level 0 is off, as in model 1. Levels 1 to 5 use the
                    // gas, numbered and mix icons and clear the text.
                    if (_heaterElectric == 0)
                    {
                        HeaterElectricSource = (ImageSource)"black";
                        ElectricOffText = "OFF";
                        ElectricButtonTextColour = borderColourOff;
                    }
                    else if (_heaterElectric == 1)
                    {
                        HeaterElectricSource = (ImageSource)"power_gas";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                    else if (_heaterElectric == 2)
                    {
                        HeaterElectricSource = (ImageSource)"power_1_icon";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                    else if (_heaterElectric == 3)
                    {
                        HeaterElectricSource = (ImageSource)"power_2_icon";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                    else if (_heaterElectric == 4)
                    {
                        HeaterElectricSource = (ImageSource)"power_mix1";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                    else if (_heaterElectric == 5)
                    {
                        HeaterElectricSource = (ImageSource)"power_mix2";
                        ElectricButtonTextColour = borderColourOn;
                        ElectricOffText = null;
                    }
                }
                OnPropertyChanged("HeaterElectric");
            }
        }

        private int _heaterGas;
        /// <summary>
        /// Same pattern as HeaterElectric, but for the gas side, with no change guard and using
        /// HeaterModel as it is now. Model 1 treats any non-zero level as on, with a single icon.
        /// Model 2 only stores the value. Model 3 distinguishes levels 0 to 5.
        /// </summary>
        public int HeaterGas
        {
            get { return _heaterGas; }
            set
            {
                _heaterGas = value;

                //Alde
                if (HeaterModel == 1)
                {
                    if (_heaterGas == 0)
                    {
                        GasOffText = "OFF";
                        HeaterGasSource = (ImageSource)"black";
                        GasButtonTextColour = borderColourOff;
                    }
                    else
                    {
                        HeaterGasSource = (ImageSource)"gas_icon_single";
                        GasOffText = null;
                        GasButtonTextColour = borderColourOn;
                    }
                }

                //Truma
                else if (HeaterModel == 2)
                {

                }

                //Whale
                else if (HeaterModel == 3)
                {
                    if (_heaterGas == 0)
                    {
                        GasOffText = "OFF";
                        HeaterGasSource = (ImageSource)"black";
                        GasButtonTextColour = borderColourOff;
                    }
                    else if (_heaterGas == 1)
                    {
                        // Level 1 sets the FAN text and the on colour but leaves HeaterGasSource
                        // unchanged. Whatever icon was last shown stays next to the text, for
                        // example the image named black when the previous level was 0.
                        GasOffText = "FAN";
                        GasButtonTextColour = borderColourOn;
                    }
                    else if (_heaterGas == 2)
                    {
                        HeaterGasSource = (ImageSource)"power_gas";
                        GasOffText = null;
                        GasButtonTextColour = borderColourOn;
                    }
                    else if (_heaterGas == 3)
                    {
                        HeaterGasSource = (ImageSource)"power_1_icon";
                        GasOffText = null;
                        GasButtonTextColour = borderColourOn;
                    }
                    else if (_heaterGas == 4)
                    {
                        HeaterGasSource = (ImageSource)"power_2_icon";
                        GasOffText = null;
                        GasButtonTextColour = borderColourOn;
                    }
                    else if (_heaterGas == 5)
                    {
                        HeaterGasSource = (ImageSource)"power_3_icon";
                        GasOffText = null;
                        GasButtonTextColour = borderColourOn;
                    }
                }
                OnPropertyChanged("HeaterGas");
            }
        }

        private int _boostHeat;
        /// <summary>
        /// The change test runs on the raw value before it is clamped into 4 to 30. For example, 35
        /// is stored as 30 and the dial shows 30, and 2 is stored as 4 and the dial shows OFF.
        /// Because the stored value is the clamped one, assigning 35 again still passes the guard
        /// and repeats the same work.
        /// </summary>
        public int BoostHeat
        {
            get { return _boostHeat; }
            set
            {
                if (_boostHeat != value)
                {
                    _boostHeat = value;
                    if (_boostHeat > 30)
                    {
                        _boostHeat = 30;
                    }
                    else if (_boostHeat < 4)
                    {
                        _boostHeat = 4;
                    }

                    // The clamped number goes through InsideDialTextConverter, which produces the
                    // dial text. The dial therefore never shows a number outside 4 to 30 that came
                    // from here.
                    InsideDialTextConverter = _boostHeat;
                    OnPropertyChanged("BoostHeat");
                }
            }
        }

        private string _electricOffText;
        /// <summary>
        /// HeaterElectric sets this to OFF or null. Null means no text accompanies the icon.
        /// </summary>
        public string ElectricOffText
        {
            get { return _electricOffText; }
            set
            {
                if (_electricOffText != value)
                {
                    _electricOffText = value;
                    OnPropertyChanged("ElectricOffText");
                }
            }
        }

        private string _gasOffText;
        /// <summary>
        /// HeaterGas sets this to OFF, FAN or null.
        /// </summary>
        public string GasOffText
        {
            get { return _gasOffText; }
            set
            {
                if (_gasOffText != value)
                {
                    _gasOffText = value;
                    OnPropertyChanged("GasOffText");
                }
            }
        }

        private string _overrideToWaterText;
        /// <summary>
        /// TriggerMode sets this: WATER in modes 0 and 2, OVERRIDE in mode 1.
        /// </summary>
        public string OverrideToWaterText
        {
            get { return _overrideToWaterText; }
            set
            {
                if (_overrideToWaterText != value)
                {
                    _overrideToWaterText = value;
                    OnPropertyChanged("OverrideToWaterText");
                }
            }
        }


        private string _underDialText;
        /// <summary>
        /// TriggerMode sets this to AIR TEMPERATURE in modes 0 and 2, or to a two-line override
        /// label in mode 1. The embedded newline splits that label.
        /// </summary>
        public string UnderDialText
        {
            get { return _underDialText; }
            set
            {
                if (_underDialText != value)
                {
                    _underDialText = value;
                    OnPropertyChanged("UnderDialText");
                }
            }
        }

        private string _overrideAndWaterButtonText;
        /// <summary>
        /// One button shows either the override or the water state. OverrideButtontext feeds it in
        /// mode 1 and WaterButtonText in mode 0, each judged by TriggerMode at the moment it is
        /// set. In mode 2 neither feeds it, so it keeps the last text it had.
        /// </summary>
        public string OverrideAndWaterButtonText
        {
            get { return _overrideAndWaterButtonText; }
            set
            {
                if (_overrideAndWaterButtonText != value)
                {
                    _overrideAndWaterButtonText = value;
                    OnPropertyChanged("OverrideAndWaterButtonText");
                }
            }
        }

        private string _overrideButtontext;
        /// <summary>
        /// There is no guard, so setting the same text again still copies it across in mode 1. Text
        /// assigned in another mode is kept here, but it is not copied when the mode later becomes
        /// 1.
        /// </summary>
        public string OverrideButtontext
        {
            get { return _overrideButtontext; }
            set
            {
                _overrideButtontext = value;

                //Override Only
                if (TriggerMode == 1)
                {
                    OverrideAndWaterButtonText = OverrideButtontext;
                }
                OnPropertyChanged("OverrideButtontext");
            }
        }

        private string _waterButtonText;
        /// <summary>
        /// Only in manual mode (0) does this copy the text to the shared button and recolour it.
        /// Exactly OFF gives the off colour; any other string, including null, gives the on colour.
        /// In other modes the text is only stored.
        /// </summary>
        public string WaterButtonText
        {
            get { return _waterButtonText; }
            set
            {
                _waterButtonText = value;

                //Manual Only
                if (TriggerMode == 0)
                {
                    OverrideAndWaterButtonText = WaterButtonText;
                    if (WaterButtonText == "OFF")
                    {
                        WaterButtonTextColour = borderColourOff;
                    }
                    else
                    {
                        WaterButtonTextColour = borderColourOn;
                    }
                }
                OnPropertyChanged("WaterButtonText");
            }
        }

        private string _waterTextTimerPage;
        /// <summary>
        /// There is no guard, so every assignment raises the event. Both ActiveTimer and
        /// HotWaterNowStateOverride write here, so the one that ran last decides the text.
        /// </summary>
        public string WaterTextTimerPage
        {
            get { return _waterTextTimerPage; }
            set
            {
                _waterTextTimerPage = value;
                OnPropertyChanged("WaterTextTimerPage");
            }
        }

        private int _insideDialTextConverter;
        /// <summary>
        /// A value of 4 shows as OFF, and every other number as its decimal text; for example, 21
        /// shows 21. The guard skips the update when the number is unchanged, so the text changes
        /// only with a new value.
        /// </summary>
        public int InsideDialTextConverter
        {
            get { return _insideDialTextConverter; }
            set
            {
                if ((_insideDialTextConverter != value) && (!(value.Equals("NaN"))))
                {
                    _insideDialTextConverter = value;
                    if (_insideDialTextConverter == 4)
                    {
                        InsideDialText = "OFF";
                    }
                    else
                    {
                        InsideDialText = _insideDialTextConverter.ToString();
                    }
                    OnPropertyChanged("InsideDialTextConverter");
                }
            }
        }

        private int _fillForMotorhome;
        /// <summary>
        /// The fill, status and error values from here to HotWaterError are stored and raised as
        /// given. None of them drives another property in this class.
        /// </summary>
        public int FillForMotorhome
        {
            get { return _fillForMotorhome; }
            set
            {
                if (_fillForMotorhome != value)
                {
                    _fillForMotorhome = value;
                    OnPropertyChanged("FillForMotorhome");
                }
            }
        }

        private int _heatingStatus;
        public int HeatingStatus
        {
            get { return _heatingStatus; }
            set
            {
                if (_heatingStatus != value)
                {
                    _heatingStatus = value;
                    OnPropertyChanged("HeatingStatus");
                }
            }
        }

        private int _hotWaterStatus;
        public int HotWaterStatus
        {
            get { return _hotWaterStatus; }
            set
            {
                if (_hotWaterStatus != value)
                {
                    _hotWaterStatus = value;
                    OnPropertyChanged("HotWaterStatus");
                }
            }
        }

        private int _heatingError;
        public int HeatingError
        {
            get { return _heatingError; }
            set
            {
                if (_heatingError != value)
                {
                    _heatingError = value;
                    OnPropertyChanged("HeatingError");
                }
            }
        }

        private int _hotWaterError;
        public int HotWaterError
        {
            get { return _hotWaterError; }
            set
            {
                if (_hotWaterError != value)
                {
                    _hotWaterError = value;
                    OnPropertyChanged("HotWaterError");
                }
            }
        }

        private string _insideDialText;
        /// <summary>
        /// Assigning the literal text NaN is refused, and the previous dial text stays.
        /// </summary>
        public string InsideDialText
        {
            get { return _insideDialText; }
            set
            {
                if ((_insideDialText != value) && (!(value.Equals("NaN"))))
                {
                    _insideDialText = value;
                    OnPropertyChanged("InsideDialText");
                }
            }
        }

        private double _overridetextSizeChanged;
        public double OverridetextSizeChanged
        {
            get { return _overridetextSizeChanged; }
            set
            {
                if (_overridetextSizeChanged != value)
                {
                    _overridetextSizeChanged = value;
                    OnPropertyChanged("OverridetextSizeChanged");
                }
            }
        }

        private ImageSource _heaterElectricSource;

        /// <summary>
        /// Each string cast in the gas and electric setters creates a new ImageSource object. The
        /// reference test here therefore passes, and the event fires, even when the same icon name
        /// is applied again.
        /// </summary>
        public ImageSource HeaterElectricSource
        {
            get { return _heaterElectricSource; }
            set
            {
                {
                    if (_heaterElectricSource != value)
                    {
                        _heaterElectricSource = value;
                        OnPropertyChanged("HeaterElectricSource");
                    }
                }
            }
        }

        private ImageSource _heaterGasSource;

        public ImageSource HeaterGasSource
        {
            get { return _heaterGasSource; }
            set
            {
                {
                    if (_heaterGasSource != value)
                    {
                        _heaterGasSource = value;
                        OnPropertyChanged("HeaterGasSource");
                    }
                }
            }
        }

        private bool _overrideSliderInputTransparency;
        /// <summary>
        /// Stored and raised as given. Nothing else in this class reads it.
        /// </summary>
        public bool OverrideSliderInputTransparency
        {
            get { return _overrideSliderInputTransparency; }
            set
            {
                if (_overrideSliderInputTransparency != value)
                {
                    _overrideSliderInputTransparency = value;
                    OnPropertyChanged("OverrideSliderInputTransparency");
                }
            }
        }

        //Whale Timer
        private int _heaterTimer1;
        /// <summary>
        /// There is no guard, so every assignment derives the hour and minute again. The value is
        /// cast to a byte for the conversion, while the int field keeps the value as given. The
        /// hour is set before the minute, so the hour setter's minute comparisons still see the
        /// previous minutes.
        /// </summary>
        public int HeaterTimer1
        {
            get { return _heaterTimer1; }
            set
            {
                _heaterTimer1 = value;
                HeaterTimerHour1 = math.ConvertToHourTime((byte)HeaterTimer1);
                HeaterTimerMinute1 = math.ConvertToMinuteTime((byte)HeaterTimer1);
                OnPropertyChanged("HeaterTimer1");
            }
        }
        /// <summary>
        /// Same as HeaterTimer1, for the second timer. Through its hour setter, a later hour can
        /// push timers 3 and 4 forward.
        /// </summary>
        private int _heaterTimer2;
        public int HeaterTimer2
        {
            get { return _heaterTimer2; }
            set
            {
                _heaterTimer2 = value;
                HeaterTimerHour2 = math.ConvertToHourTime((byte)HeaterTimer2);
                HeaterTimerMinute2 = math.ConvertToMinuteTime((byte)HeaterTimer2);
                OnPropertyChanged("HeaterTimer2");
            }
        }
        private int _heaterTimer3;
        public int HeaterTimer3
        {
            get { return _heaterTimer3; }
            set
            {
                _heaterTimer3 = value;
                HeaterTimerHour3 = math.ConvertToHourTime((byte)HeaterTimer3);
                HeaterTimerMinute3 = math.ConvertToMinuteTime((byte)HeaterTimer3);
                OnPropertyChanged("HeaterTimer3");
            }
        }
        private int _heaterTimer4;
        public int HeaterTimer4
        {
            get { return _heaterTimer4; }
            set
            {
                _heaterTimer4 = value;
                HeaterTimerHour4 = math.ConvertToHourTime((byte)HeaterTimer4);
                HeaterTimerMinute4 = math.ConvertToMinuteTime((byte)HeaterTimer4);
                OnPropertyChanged("HeaterTimer4");
            }
        }

        /// <summary>
        /// This setter keeps timer 1 at or before timer 2 by pushing later values forward, never by
        /// holding timer 1 back. The guard, together with the guards on the setters it calls, ends
        /// the chain of calls once values stop changing.
        /// </summary>
        private int _heaterTimerHour1;
        public int HeaterTimerHour1
        {
            get { return _heaterTimerHour1; }
            set
            {
                if (_heaterTimerHour1 != value)
                {
                    _heaterTimerHour1 = value;
                    // An hour of 24 folds to 0, and the other timers' hours are also reset to 0
                    // unless they sit at 23. For example, hours 23, 10, 23, 12 with Hour1 set to
                    // 24 become 0, 0, 23, 0.
                    if (_heaterTimerHour1 == 24)
                    {
                        _heaterTimerHour1 = 0;
                        if (HeaterTimerHour2 != 23)
                        {
                            HeaterTimerHour2 = _heaterTimerHour1;
                        }
                        if (HeaterTimerHour3 != 23)
                        {
                            HeaterTimerHour3 = _heaterTimerHour1;
                        }
                        if (HeaterTimerHour4 != 23)
                        {
                            HeaterTimerHour4 = _heaterTimerHour1;
                        }
                    }
                    // When timer 1 passes timer 2, timer 2 moves up to match, and Hour2's setter
                    // then pushes timers 3 and 4 the same way. For example, hours 6, 6, 7, 9 with
                    // Hour1 set to 8 become 8, 8, 8, 9.
                    if (_heaterTimerHour1 > HeaterTimerHour2)
                    {
                        HeaterTimerHour2 = _heaterTimerHour1;
                    }
                    // When the two hours are equal, the minutes must not go backwards either, so
                    // timer 2's minute is raised to timer 1's.
                    if ((_heaterTimerHour1 == HeaterTimerHour2) && (HeaterTimerMinute1 > HeaterTimerMinute2))
                    {
                        HeaterTimerMinute2 = HeaterTimerMinute1;
                    }
                    OnPropertyChanged("HeaterTimerHour1");
                }
            }
        }
        private int _heaterTimerMinute1;
        /// <summary>
        /// A minute above 45 wraps. When all four hours are equal, it wraps to 0 and resets every
        /// other minute to 0. For example, hours all 8, minutes all 45, and Minute1 set to 60 give
        /// minutes 0, 0, 0, 0. Otherwise Minute2 is raised to match Minute1 whenever Minute1
        /// reaches or passes it.
        /// </summary>
        public int HeaterTimerMinute1
        {
            get { return _heaterTimerMinute1; }
            set
            {
                if (_heaterTimerMinute1 != value)
                {
                    _heaterTimerMinute1 = value;

                    if ((HeaterTimerHour1 == HeaterTimerHour2) && (HeaterTimerHour1 == HeaterTimerHour3) && (HeaterTimerHour1 == HeaterTimerHour4))
                    {
                        if (_heaterTimerMinute1 > 45)
                        {
                            _heaterTimerMinute1 = 0;
                            HeaterTimerMinute2 = _heaterTimerMinute1;
                            HeaterTimerMinute3 = _heaterTimerMinute1;
                            HeaterTimerMinute4 = _heaterTimerMinute1;
                        }
                        else if (_heaterTimerMinute1 >= HeaterTimerMinute2)
                        {
                            HeaterTimerMinute2 = _heaterTimerMinute1;
                        }
                    }
                    else if (HeaterTimerHour1 == HeaterTimerHour2)
                    {
                        if (_heaterTimerMinute1 > HeaterTimerMinute2)
                        {
                            HeaterTimerMinute2 = _heaterTimerMinute1;
                        }
                        if (_heaterTimerMinute1 > 45)
                        {
                            _heaterTimerMinute1 = 0;
                            HeaterTimerMinute2 = _heaterTimerMinute1;
                        }
                    }
                    else
                    {
                        if (_heaterTimerMinute1 > 45)
                        {
                            _heaterTimerMinute1 = 0;
                        }
                    }
                    OnPropertyChanged("HeaterTimerMinute1");
                }
            }
        }
        /// <summary>
        /// An hour of 24 folds back to timer 1's hour, not to 0. For example, Hour1 6 with Hour2
        /// stepped from 23 to 24 gives 6. After that, timer 3 is pushed forward if timer 2 passed
        /// it.
        /// </summary>
        private int _heaterTimerHour2;
        public int HeaterTimerHour2
        {
            get { return _heaterTimerHour2; }
            set
            {
                if (_heaterTimerHour2 != value)
                {
                    _heaterTimerHour2 = value;
                    if (_heaterTimerHour2 == 24)
                    {
                        _heaterTimerHour2 = HeaterTimerHour1;
                    }
                    if (_heaterTimerHour2 > HeaterTimerHour3)
                    {
                        HeaterTimerHour3 = _heaterTimerHour2;
                    }
                    if ((_heaterTimerHour2 == HeaterTimerHour3) && (HeaterTimerMinute2 > HeaterTimerMinute3))
                    {
                        HeaterTimerMinute3 = HeaterTimerMinute2;
                    }
                    OnPropertyChanged("HeaterTimerHour2");
                }
            }
        }
        private int _heaterTimerMinute2;
        /// <summary>
        /// When all hours are equal, a minute above 45 falls back to Minute1 instead of 0 and is
        /// copied to timers 3 and 4. For example, hours all 8 with minutes 15, 45, 45, 45 and
        /// Minute2 set to 60 give 15, 15, 15, 15. Otherwise, Minute3 is raised when Minute2 reaches
        /// it.
        /// </summary>
        public int HeaterTimerMinute2
        {
            get { return _heaterTimerMinute2; }
            set
            {
                if (_heaterTimerMinute2 != value)
                {
                    _heaterTimerMinute2 = value;
                    if ((HeaterTimerHour2 == HeaterTimerHour1) && (HeaterTimerHour2 == HeaterTimerHour3) && (HeaterTimerHour2 == HeaterTimerHour4))
                    {
                        if (_heaterTimerMinute2 > 45)
                        {
                            _heaterTimerMinute2 = HeaterTimerMinute1;
                            HeaterTimerMinute3 = _heaterTimerMinute2;
                            HeaterTimerMinute4 = _heaterTimerMinute2;
                        }
                        else if (_heaterTimerMinute2 >= HeaterTimerMinute3)
                        {
                            HeaterTimerMinute3 = _heaterTimerMinute2;
                        }

                    }
                    else if (HeaterTimerHour2 == HeaterTimerHour3)
                    {
                        if (_heaterTimerMinute2 > HeaterTimerMinute3)
                        {
                            HeaterTimerMinute3 = _heaterTimerMinute2;
                            if (_heaterTimerMinute2 > 45)
                            {
                                _heaterTimerMinute2 = 0;
                                HeaterTimerMinute3 = _heaterTimerMinute2;
                            }
                        }
                    }
                    else
                    {
                        if (_heaterTimerMinute2 > 45)
                        {
                            _heaterTimerMinute2 = 0;
                        }
                    }
                    OnPropertyChanged("HeaterTimerMinute2");
                }
            }
        }
        /// <summary>
        /// An hour of 24 folds back to timer 2's hour. If timer 3 passes timer 4, timer 4 is pushed
        /// up, and equal hours carry the minute forward.
        /// </summary>
        private int _heaterTimerHour3;
        public int HeaterTimerHour3
        {
            get { return _heaterTimerHour3; }
            set
            {
                if (_heaterTimerHour3 != value)
                {
                    _heaterTimerHour3 = value;
                    if (_heaterTimerHour3 == 24)
                    {
                        _heaterTimerHour3 = HeaterTimerHour2;
                    }
                    if (_heaterTimerHour3 > HeaterTimerHour4)
                    {
                        HeaterTimerHour4 = _heaterTimerHour3;
                    }
                    if ((_heaterTimerHour3 == HeaterTimerHour4) && (HeaterTimerMinute3 > HeaterTimerMinute4))
                    {
                        HeaterTimerMinute4 = HeaterTimerMinute3;
                    }
                    OnPropertyChanged("HeaterTimerHour3");
                }
            }
        }
        private int _heaterTimerMinute3;
        /// <summary>
        /// This mirrors HeaterTimerMinute2 one step later. When all hours are equal, a minute above
        /// 45 falls back to Minute2 and is copied to Minute4. Otherwise, Minute4 is raised to keep
        /// pace.
        /// </summary>
        public int HeaterTimerMinute3
        {
            get { return _heaterTimerMinute3; }
            set
            {
                if (_heaterTimerMinute3 != value)
                {
                    _heaterTimerMinute3 = value;

                    if ((HeaterTimerHour3 == HeaterTimerHour1) && (HeaterTimerHour3 == HeaterTimerHour2) && (HeaterTimerHour3 == HeaterTimerHour4))
                    {
                        if (_heaterTimerMinute3 > 45)
                        {
                            _heaterTimerMinute3 = HeaterTimerMinute2;
                            HeaterTimerMinute4 = _heaterTimerMinute3;
                        }
                        else if (_heaterTimerMinute3 >= HeaterTimerMinute4)
                        {
                            HeaterTimerMinute4 = _heaterTimerMinute3;
                        }

                    }
                    else if (HeaterTimerHour3 == HeaterTimerHour4)
                    {
                        if (_heaterTimerMinute3 > HeaterTimerMinute4)
                        {
                            HeaterTimerMinute4 = _heaterTimerMinute3;
                            if (_heaterTimerMinute3 > 45)
                            {
                                _heaterTimerMinute3 = 0;
                                HeaterTimerMinute4 = _heaterTimerMinute3;
                            }
                        }
                    }
                    else
                    {
                        if (_heaterTimerMinute3 > 45)
                        {
                            _heaterTimerMinute3 = 0;
                        }
                    }
                    OnPropertyChanged("HeaterTimerMinute3");
                }
            }
        }
        private int _heaterTimerHour4;
        /// <summary>
        /// Timer 4 is the end of the chain, so it pushes nothing further. An hour of 24 folds back
        /// to timer 3's hour, and when the hours meet, Minute4 is lifted to at least Minute3.
        /// </summary>
        public int HeaterTimerHour4
        {
            get { return _heaterTimerHour4; }
            set
            {
                if (_heaterTimerHour4 != value)
                {
                    _heaterTimerHour4 = value;
                    if (_heaterTimerHour4 == 24)
                    {
                        _heaterTimerHour4 = HeaterTimerHour3;
                    }
                    if ((_heaterTimerHour4 == HeaterTimerHour3) && (HeaterTimerMinute4 < HeaterTimerMinute3))
                    {
                        HeaterTimerMinute4 = HeaterTimerMinute3;
                    }
                    OnPropertyChanged("HeaterTimerHour4");
                }
            }
        }
        private int _heaterTimerMinute4;
        /// <summary>
        /// A minute above 45 falls back to Minute3 when timers 3 and 4 share an hour, and to 0
        /// otherwise. For example, Minute3 30 with shared hours and Minute4 set to 60 gives 30.
        /// </summary>
        public int HeaterTimerMinute4
        {
            get { return _heaterTimerMinute4; }
            set
            {
                if (_heaterTimerMinute4 != value)
                {
                    _heaterTimerMinute4 = value;
                    if (HeaterTimerHour4 == HeaterTimerHour3)
                    {
                        if (_heaterTimerMinute4 > 45)
                        {
                            _heaterTimerMinute4 = HeaterTimerMinute3;
                        }
                    }
                    else
                    {
                        if (_heaterTimerMinute4 > 45)
                        {
                            _heaterTimerMinute4 = 0;
                        }
                    }
                    OnPropertyChanged("HeaterTimerMinute4");
                }
            }
        }

        private int _heatingDegrees1;
        /// <summary>
        /// A value of 31 folds to 4, and 4 is shown as OFF; any other number shows as its text. For
        /// example, 31 stores 4 and shows OFF, and 22 shows 22. Setting 0 on a new instance fails
        /// the guard, so the text stays null.
        /// </summary>
        public int HeatingDegrees1
        {
            get { return _heatingDegrees1; }
            set
            {
                if (_heatingDegrees1 != value)
                {
                    _heatingDegrees1 = value;
                    if (_heatingDegrees1 == 31)
                    {
                        _heatingDegrees1 = 4;
                    }
                    if (_heatingDegrees1 == 4)
                    {
                        HeatingDegreesTimer1 = "OFF";
                    }
                    else
                    {
                        HeatingDegreesTimer1 = _heatingDegrees1.ToString();
                    }
                    OnPropertyChanged("HeatingDegrees1");
                }
            }
        }
        private int _heatingDegrees2;
        /// <summary>
        /// Timers 2 to 4 follow the same rules as HeatingDegrees1, each writing its own
        /// HeatingDegreesTimer text.
        /// </summary>
        public int HeatingDegrees2
        {
            get { return _heatingDegrees2; }
            set
            {
                if (_heatingDegrees2 != value)
                {
                    _heatingDegrees2 = value;
                    if (_heatingDegrees2 == 31)
                    {
                        _heatingDegrees2 = 4;
                    }
                    if (_heatingDegrees2 == 4)
                    {
                        HeatingDegreesTimer2 = "OFF";
                    }
                    else
                    {
                        HeatingDegreesTimer2 = _heatingDegrees2.ToString();
                    }
                    OnPropertyChanged("HeatingDegrees2");
                }
            }
        }
        private int _heatingDegrees3;
        public int HeatingDegrees3
        {
            get { return _heatingDegrees3; }
            set
            {
                if (_heatingDegrees3 != value)
                {
                    _heatingDegrees3 = value;
                    if (_heatingDegrees3 == 31)
                    {
                        _heatingDegrees3 = 4;
                    }
                    if (_heatingDegrees3 == 4)
                    {
                        HeatingDegreesTimer3 = "OFF";
                    }
                    else
                    {
                        HeatingDegreesTimer3 = _heatingDegrees3.ToString();
                    }
                    OnPropertyChanged("HeatingDegrees3");
                }
            }
        }
        private int _heatingDegrees4;
        public int HeatingDegrees4
        {
            get { return _heatingDegrees4; }
            set
            {
                if (_heatingDegrees4 != value)
                {
                    _heatingDegrees4 = value;
                    if (_heatingDegrees4 == 31)
                    {
                        _heatingDegrees4 = 4;
                    }
                    if (_heatingDegrees4 == 4)
                    {
                        HeatingDegreesTimer4 = "OFF";
                    }
                    else
                    {
                        HeatingDegreesTimer4 = _heatingDegrees4.ToString();
                    }
                    OnPropertyChanged("HeatingDegrees4");
                }
            }
        }

        private string _heatingDegreesTimer1;
        /// <summary>
        /// ActiveTimer reads these texts when a timer is selected. They stay null until the
        /// matching degree value is first set to something other than its current value.
        /// </summary>
        public string HeatingDegreesTimer1
        {
            get { return _heatingDegreesTimer1; }
            set
            {
                if (_heatingDegreesTimer1 != value)
                {
                    _heatingDegreesTimer1 = value;
                    OnPropertyChanged("HeatingDegreesTimer1");
                }
            }
        }

        private string _heatingDegreesTimer2;
        public string HeatingDegreesTimer2
        {
            get { return _heatingDegreesTimer2; }
            set
            {
                if (_heatingDegreesTimer2 != value)
                {
                    _heatingDegreesTimer2 = value;
                    OnPropertyChanged("HeatingDegreesTimer2");
                }
            }
        }

        private string _heatingDegreesTimer3;
        public string HeatingDegreesTimer3
        {
            get { return _heatingDegreesTimer3; }
            set
            {
                if (_heatingDegreesTimer3 != value)
                {
                    _heatingDegreesTimer3 = value;
                    OnPropertyChanged("HeatingDegreesTimer3");
                }
            }
        }

        private string _heatingDegreesTimer4;
        public string HeatingDegreesTimer4
        {
            get { return _heatingDegreesTimer4; }
            set
            {
                if (_heatingDegreesTimer4 != value)
                {
                    _heatingDegreesTimer4 = value;
                    OnPropertyChanged("HeatingDegreesTimer4");
                }
            }
        }


        //Set Current heating range based on selected timer
        private int _activeTimer;
        /// <summary>
        /// There is no change guard. The selection is applied only while HeaterBoost is 0. With a
        /// non-zero boost, the number is stored but nothing is refreshed, not even the ActiveTimer
        /// event. The texts are copied at this moment, so later changes to a degree or water-timer
        /// text reach AIRCurrentValue and WaterTextTimerPage only when ActiveTimer is set again.
        /// Numbers other than 1 to 4 change nothing but still raise the event.
        /// </summary>
        public int ActiveTimer
        {
            get { return _activeTimer; }
            set
            {
                _activeTimer = value;
                if (HeaterBoost == 0)
                {
                    if (ActiveTimer == 1)
                    {
                        ActiveTimerText = "TIMER 1";
                        AIRCurrentValue = HeatingDegreesTimer1;
                        WaterTextTimerPage = WaterTimerText1;
                    }
                    else if (ActiveTimer == 2)
                    {
                        ActiveTimerText = "TIMER 2";
                        AIRCurrentValue = HeatingDegreesTimer2;
                        WaterTextTimerPage = WaterTimerText2;
                    }
                    else if (ActiveTimer == 3)
                    {
                        ActiveTimerText = "TIMER 3";
                        AIRCurrentValue = HeatingDegreesTimer3;
                        WaterTextTimerPage = WaterTimerText3;
                    }
                    else if (ActiveTimer == 4)
                    {
                        ActiveTimerText = "TIMER 4";
                        AIRCurrentValue = HeatingDegreesTimer4;
                        WaterTextTimerPage = WaterTimerText4;
                    }
                    OnPropertyChanged("ActiveTimer");
                }
            }
        }

        private string _activeTimerText;
        public string ActiveTimerText
        {
            get { return _activeTimerText; }
            set
            {
                if (_activeTimerText != value)
                {
                    _activeTimerText = value;
                    OnPropertyChanged("ActiveTimerText");
                }
            }
        }

        private string _aIRCurrentValue;
        /// <summary>
        /// A null value is replaced by HeatingDegrees1 as a raw number. For example, if timer 2's
        /// text was never set and HeatingDegrees1 is 4, this shows 4 rather than OFF. If the stored
        /// text is already null, assigning null fails the guard and nothing changes.
        /// </summary>
        public string AIRCurrentValue
        {
            get { return _aIRCurrentValue; }
            set
            {
                if (_aIRCurrentValue != value)
                {
                    _aIRCurrentValue = value;
                    if (_aIRCurrentValue == null)
                    {
                        _aIRCurrentValue = HeatingDegrees1.ToString();
                    }
                    OnPropertyChanged("AIRCurrentValue");
                }
            }
        }

        private int _waterTimer1;
        /// <summary>
        /// The label depends on HeaterModel at this moment. Model 1 uses OFF, NORMAL and BOOST;
        /// model 2 uses OFF, ECO and HOT; model 3 uses OFF and ON. Model 0 or an unlisted value
        /// leaves the text as it was. Changing the model afterwards does not relabel it, and
        /// setting 0 on a new instance fails the guard and leaves the text null.
        /// </summary>
        public int WaterTimer1
        {
            get { return _waterTimer1; }
            set
            {
                if (_waterTimer1 != value)
                {
                    _waterTimer1 = value;
                    if (HeaterModel == 1)
                    {
                        if (WaterTimer1 == 0)
                        {
                            WaterTimerText1 = "OFF";
                        }
                        else if (WaterTimer1 == 1)
                        {
                            WaterTimerText1 = "NORMAL";
                        }
                        else if (WaterTimer1 == 2)
                        {
                            WaterTimerText1 = "BOOST";
                        }
                    }

                    //Truma
                    else if (HeaterModel == 2)
                    {
                        if (WaterTimer1 == 0)
                        {
                            WaterTimerText1 = "OFF";
                        }
                        else if (WaterTimer1 == 1)
                        {
                            WaterTimerText1 = "ECO";
                        }
                        else if (WaterTimer1 == 2)
                        {
                            WaterTimerText1 = "HOT";
                        }
                    }
                    else if (HeaterModel == 3)
                    {
                        if (WaterTimer1 == 0)
                        {
                            WaterTimerText1 = "OFF";
                        }
                        else if (WaterTimer1 == 1)
                        {
                            WaterTimerText1 = "ON";
                        }
                    }
                    OnPropertyChanged("WaterTimer1");
                }
            }
        }

        private int _waterTimer2;
        /// <summary>
        /// Timers 2 to 4 repeat the same model-dependent labels for their own text.
        /// </summary>
        public int WaterTimer2
        {
            get { return _waterTimer2; }
            set
            {
                if (_waterTimer2 != value)
                {
                    _waterTimer2 = value;
                    if (HeaterModel == 1)
                    {
                        if (WaterTimer2 == 0)
                        {
                            WaterTimerText2 = "OFF";
                        }
                        else if (WaterTimer2 == 1)
                        {
                            WaterTimerText2 = "NORMAL";
                        }
                        else if (WaterTimer2 == 2)
                        {
                            WaterTimerText2 = "BOOST";
                        }
                    }

                    //Truma
                    else if (HeaterModel == 2)
                    {
                        if (WaterTimer2 == 0)
                        {
                            WaterTimerText2 = "OFF";
                        }
                        else if (WaterTimer2 == 1)
                        {
                            WaterTimerText2 = "ECO";
                        }
                        else if (WaterTimer2 == 2)
                        {
                            WaterTimerText2 = "HOT";
                        }
                    }
                    else if (HeaterModel == 3)
                    {
                        if (WaterTimer2 == 0)
                        {
                            WaterTimerText2 = "OFF";
                        }
                        else if (WaterTimer2 == 1)
                        {
                            WaterTimerText2 = "ON";
                        }
                    }
                    OnPropertyChanged("WaterTimer2");
                }
            }
        }

        private int _waterTimer3;
        public int WaterTimer3
        {
            get { return _waterTimer3; }
            set
            {
                if (_waterTimer3 != value)
                {
                    _waterTimer3 = value;
                    if (HeaterModel == 1)
                    {
                        if (WaterTimer3 == 0)
                        {
                            WaterTimerText3 = "OFF";
                        }
                        else if (WaterTimer3 == 1)
                        {
                            WaterTimerText3 = "NORMAL";
                        }
                        else if (WaterTimer3 == 2)
                        {
                            WaterTimerText3 = "BOOST";
                        }
                    }

                    //Truma
                    else if (HeaterModel == 2)
                    {
                        if (WaterTimer3 == 0)
                        {
                            WaterTimerText3 = "OFF";
                        }
                        else if (WaterTimer3 == 1)
                        {
                            WaterTimerText3 = "ECO";
                        }
                        else if (WaterTimer3 == 2)
                        {
                            WaterTimerText3 = "HOT";
                        }
                    }
                    else if (HeaterModel == 3)
                    {
                        if (WaterTimer3 == 0)
                        {
                            WaterTimerText3 = "OFF";
                        }
                        else if (WaterTimer3 == 1)
                        {
                            WaterTimerText3 = "ON";
                        }
                    }
                    OnPropertyChanged("WaterTimer3");
                }
            }
        }

        private int _waterTimer4;
        public int WaterTimer4
        {
            get { return _waterTimer4; }
            set
            {
                if (_waterTimer4 != value)
                {
                    _waterTimer4 = value;
                    if (HeaterModel == 1)
                    {
                        if (WaterTimer4 == 0)
                        {
                            WaterTimerText4 = "OFF";
                        }
                        else if (WaterTimer4 == 1)
                        {
                            WaterTimerText4 = "NORMAL";
                        }
                        else if (WaterTimer4 == 2)
                        {
                            WaterTimerText4 = "BOOST";
                        }
                    }

                    //Truma
                    else if (HeaterModel == 2)
                    {
                        if (WaterTimer4 == 0)
                        {
                            WaterTimerText4 = "OFF";
                        }
                        else if (WaterTimer4 == 1)
                        {
                            WaterTimerText4 = "ECO";
                        }
                        else if (WaterTimer4 == 2)
                        {
                            WaterTimerText4 = "HOT";
                        }
                    }
                    else if (HeaterModel == 3)
                    {
                        if (WaterTimer4 == 0)
                        {
                            WaterTimerText4 = "OFF";
                        }
                        else if (WaterTimer4 == 1)
                        {
                            WaterTimerText4 = "ON";
                        }
                    }
                    OnPropertyChanged("WaterTimer4");
                }
            }
        }

        private string _waterTimerText1;
        /// <summary>
        /// ActiveTimer reads these labels when a timer is selected.
        /// </summary>
        public string WaterTimerText1
        {
            get { return _waterTimerText1; }
            set
            {
                if (_waterTimerText1 != value)
                {
                    _waterTimerText1 = value;
                    OnPropertyChanged("WaterTimerText1");
                }
            }
        }

        private string _waterTimerText2;
        public string WaterTimerText2
        {
            get { return _waterTimerText2; }
            set
            {
                if (_waterTimerText2 != value)
                {
                    _waterTimerText2 = value;
                    OnPropertyChanged("WaterTimerText2");
                }
            }
        }

        private string _waterTimerText3;
        public string WaterTimerText3
        {
            get { return _waterTimerText3; }
            set
            {
                if (_waterTimerText3 != value)
                {
                    _waterTimerText3 = value;
                    OnPropertyChanged("WaterTimerText3");
                }
            }
        }


        private string _waterTimerText4;
        public string WaterTimerText4
        {
            get { return _waterTimerText4; }
            set
            {
                if (_waterTimerText4 != value)
                {
                    _waterTimerText4 = value;
                    OnPropertyChanged("WaterTimerText4");
                }
            }
        }

        private int _heaterTimerDaySetting;
        /// <summary>
        /// The heater and water day settings are stored and raised as given, without a label. Only
        /// HeatingDegreesTimerDaySetting below produces day text.
        /// </summary>
        public int HeaterTimerDaySetting
        {
            get { return _heaterTimerDaySetting; }
            set
            {
                if (_heaterTimerDaySetting != value)
                {
                    _heaterTimerDaySetting = value;
                    OnPropertyChanged("HeaterTimerDaySetting");
                }
            }
        }

        private int _waterTimerDaySetting;
        public int WaterTimerDaySetting
        {
            get { return _waterTimerDaySetting; }
            set
            {
                if (_waterTimerDaySetting != value)
                {
                    _waterTimerDaySetting = value;
                    OnPropertyChanged("WaterTimerDaySetting");
                }
            }
        }

        private int _heatingDegreesTimerDaySetting;
        /// <summary>
        /// There is no guard, so every assignment raises the event. A value of 8 folds to 0, which
        /// gives a cycle of 0 to 7. 0 is labelled All Week, and 1 to 7 are labelled Monday to
        /// Sunday. For example, stepping from 7 to 8 stores 0 and shows All Week. Values outside 0
        /// to 8 are stored as given and keep the previous label.
        /// </summary>
        public int HeatingDegreesTimerDaySetting
        {
            get { return _heatingDegreesTimerDaySetting; }
            set
            {
                _heatingDegreesTimerDaySetting = value;
                if (_heatingDegreesTimerDaySetting == 8)
                {
                    _heatingDegreesTimerDaySetting = 0;
                }
                if (_heatingDegreesTimerDaySetting == 0)
                {
                    HeatingDegreesTimerDaySettingText = "All Week";
                }
                else if (_heatingDegreesTimerDaySetting == 1)
                {
                    HeatingDegreesTimerDaySettingText = "Monday";
                }
                else if (_heatingDegreesTimerDaySetting == 2)
                {
                    HeatingDegreesTimerDaySettingText = "Tuesday";
                }
                else if (_heatingDegreesTimerDaySetting == 3)
                {
                    HeatingDegreesTimerDaySettingText = "Wednesday";
                }
                else if (_heatingDegreesTimerDaySetting == 4)
                {
                    HeatingDegreesTimerDaySettingText = "Thursday";
                }
                else if (_heatingDegreesTimerDaySetting == 5)
                {
                    HeatingDegreesTimerDaySettingText = "Friday";
                }
                else if (_heatingDegreesTimerDaySetting == 6)
                {
                    HeatingDegreesTimerDaySettingText = "Saturday";
                }
                else if (_heatingDegreesTimerDaySetting == 7)
                {
                    HeatingDegreesTimerDaySettingText = "Sunday";
                }
                OnPropertyChanged("HeatingDegreesTimerDaySetting");
            }
        }

        private string _heatingDegreesTimerDaySettingText;
        public string HeatingDegreesTimerDaySettingText
        {
            get { return _heatingDegreesTimerDaySettingText; }
            set
            {
                if (_heatingDegreesTimerDaySettingText != value)
                {
                    _heatingDegreesTimerDaySettingText = value;
                    OnPropertyChanged("HeatingDegreesTimerDaySettingText");
                }
            }
        }

        private int _hotWaterNowState;
        /// <summary>
        /// There is no guard, so every report passes the current hot-water state through
        /// WaterButtonText. In manual mode that setter also updates the shared button and its
        /// colour. Under model 0 every state shows OFF. For an unlisted state, the other models
        /// leave the text as it was.
        /// </summary>
        public int HotWaterNowState
        {
            get { return _hotWaterNowState; }
            set
            {
                _hotWaterNowState = value;

                //No Heater found
                if (HeaterModel == 0)
                {
                    WaterButtonText = "OFF";
                }

                //Alde
                else if (HeaterModel == 1)
                {
                    // For model 1, manual mode also sets the colour here; it matches what
                    // WaterButtonText has just set.
                    if (HotWaterNowState == 0)
                    {
                        WaterButtonText = "OFF";
                        if (TriggerMode == 0)
                        {
                            WaterButtonTextColour = borderColourOff;
                        }
                    }
                    else if (HotWaterNowState == 1)
                    {
                        WaterButtonText = "NORMAL";
                        if (TriggerMode == 0)
                        {
                            WaterButtonTextColour = borderColourOn;
                        }
                    }
                    else if (HotWaterNowState == 2)
                    {
                        WaterButtonText = "BOOST";
                        if (TriggerMode == 0)
                        {
                            WaterButtonTextColour = borderColourOn;
                        }
                    }
                }

                //Truma
                else if (HeaterModel == 2)
                {
                    // Model 2 labels the three states OFF, ECO and HOT and leaves colour handling
                    // to WaterButtonText.
                    if (HotWaterNowState == 0)
                    {
                        WaterButtonText = "OFF";
                    }
                    else if (HotWaterNowState == 1)
                    {
                        WaterButtonText = "ECO";
                    }
                    else if (HotWaterNowState == 2)
                    {
                        WaterButtonText = "HOT";
                    }
                }
                else if (HeaterModel == 3)
                {
                    if (HotWaterNowState == 0)
                    {
                        WaterButtonText = "OFF";
                    }
                    else if (HotWaterNowState == 1)
                    {
                        WaterButtonText = "ON";
                    }
                }

                OnPropertyChanged("HotWaterNowState");
            }
        }

        private int _hotWaterNowStateOverride;
        /// <summary>
        /// This acts only when HeaterBoost is exactly 1, while HeaterBoost itself treats any
        /// non-zero value as on. In all other cases it only stores the value. It writes
        /// WaterTextTimerPage, the same text ActiveTimer writes, so whichever runs last decides
        /// what shows.
        /// </summary>
        public int HotWaterNowStateOverride
        {
            get { return _hotWaterNowStateOverride; }
            set
            {
                _hotWaterNowStateOverride = value;

                if (HeaterBoost == 1)
                {
                    //No Heater found
                    if (HeaterModel == 0)
                    {
                        WaterTextTimerPage = "OFF";
                    }

                    //Alde
                    else if (HeaterModel == 1)
                    {
                        if (HotWaterNowStateOverride == 0)
                        {
                            WaterTextTimerPage = "OFF";
                        }
                        else if (HotWaterNowStateOverride == 1)
                        {
                            WaterTextTimerPage = "NORMAL";
                        }
                        else if (HotWaterNowStateOverride == 2)
                        {
                            WaterTextTimerPage = "BOOST";
                        }
                    }

                    //Truma
                    else if (HeaterModel == 2)
                    {
                        if (HotWaterNowStateOverride == 0)
                        {
                            WaterTextTimerPage = "OFF";
                        }
                        else if (HotWaterNowStateOverride == 1)
                        {
                            WaterTextTimerPage = "ECO";
                        }
                        else if (HotWaterNowStateOverride == 2)
                        {
                            WaterTextTimerPage = "HOT";
                        }
                    }
                    else if (HeaterModel == 3)
                    {
                        // Unlike models 1 and 2, model 3 turns any unlisted state into OFF instead
                        // of leaving the previous text.
                        if (HotWaterNowStateOverride == 0)
                        {
                            WaterTextTimerPage = "OFF";
                        }
                        else if (HotWaterNowStateOverride == 1)
                        {
                            WaterTextTimerPage = "ON";
                        }
                        else
                        {
                            WaterTextTimerPage = "OFF";
                        }
                    }


                }
                OnPropertyChanged("HotWaterNowStateOverride");
            }
        }

        private int _coolerModel;
        /// <summary>
        /// The model, mode and ID values from here to OverrideHeatID141 are stored and raised as
        /// given. Nothing else in this class reacts to them.
        /// </summary>
        public int CoolerModel
        {
            get { return _coolerModel; }
            set
            {
                if (_coolerModel != value)
                {
                    _coolerModel = value;
                    OnPropertyChanged("CoolerModel");
                }
            }
        }

        private int _fridgeModel;
        public int FidgeModel
        {
            get { return _fridgeModel; }
            set
            {
                if (_fridgeModel != value)
                {
                    _fridgeModel = value;
                    OnPropertyChanged("FidgeModel");
                }
            }
        }

        private int _atcModel;
        public int AtcModel
        {
            get { return _atcModel; }
            set
            {
                if (_atcModel != value)
                {
                    _atcModel = value;
                    OnPropertyChanged("AtcModel");
                }
            }
        }

        private int _enroute;
        public int Enroute
        {
            get { return _enroute; }
            set
            {
                if (_enroute != value)
                {
                    _enroute = value;
                    OnPropertyChanged("Enroute");
                }
            }
        }

        private int _mod1;
        public int Mod1
        {
            get { return _mod1; }
            set
            {
                if (_mod1 != value)
                {
                    _mod1 = value;
                    OnPropertyChanged("Mod1");
                }
            }
        }

        private int _lightingMode;
        public int LightingMode
        {
            get { return _lightingMode; }
            set
            {
                if (_lightingMode != value)
                {
                    _lightingMode = value;
                    OnPropertyChanged("LightingMode");
                }
            }
        }

        private int _overrideHeatID141;
        public int OverrideHeatID141
        {
            get { return _overrideHeatID141; }
            set
            {
                if (_overrideHeatID141 != value)
                {
                    _overrideHeatID141 = value;
                    OnPropertyChanged("OverrideHeatID141");
                }
            }
        }

        private string _heaterModelText;
        /// <summary>
        /// HeaterModel writes this text. The guard stops a repeated model number from raising a
        /// second text event.
        /// </summary>
        public string HeaterModelText
        {
            get { return _heaterModelText; }
            set
            {
                if (_heaterModelText != value)
                {
                    _heaterModelText = value;
                    OnPropertyChanged("HeaterModelText");
                }
            }
        }

        //Debug bytes
        private string _bytes133;
        /// <summary>
        /// There is no guard, so every assignment counts. Counter goes up by one per assignment
        /// even when the string repeats; for example, three identical assignments add 3. Counter's
        /// own setter raises its change event.
        /// </summary>
        public string Bytes133
        {
            get { return _bytes133; }
            set
            {
                _bytes133 = value;
                Counter = Counter + 1;
                OnPropertyChanged("Bytes133");
            }
        }

        private int _counter;
        public int Counter
        {
            get { return _counter; }
            set
            {
                if (_counter != value)
                {
                    _counter = value;
                    OnPropertyChanged("Counter");
                }
            }
        }

        private Color _checkIfAllZeros;
        /// <summary>
        /// A colour stored and raised as given. Nothing else in this class reads or sets it.
        /// </summary>
        public Color CheckIfAllZeros
        {
            get { return _checkIfAllZeros; }
            set
            {
                if (_checkIfAllZeros != value)
                {
                    _checkIfAllZeros = value;
                    OnPropertyChanged("CheckIfAllZeros");
                }
            }

        }
    }
}
