/*
 * Holds the bindable state for the radio page and hands it to Xamarin.Forms through
 * INotifyPropertyChanged. Most layout sizes, margins and border metrics are read from static
 * values on App. The setters for these only raise a change notification, so bound views re-read
 * the App value. RadioMode and RadioPreset are the two properties that drive other state: setting
 * either recolours a group of button borders through their own setters, and RadioMode also toggles
 * the station and ensemble rows, rewrites the button labels and updates
 * App.mainmenuRadioBorderColour. Volume pulls a one-step overshoot back into range before it
 * notifies.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LanleRex.Functions;
using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    /// <summary>
    /// Every setter first compares the new value with its private field and returns quietly when
    /// they are equal, so assigning an unchanged value raises no PropertyChanged. AlertsEnabled in
    /// the settings binding is the one setter without this guard.
    /// </summary>
    public class Binding_Radio : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        private Thickness _marginLaunchPage;
        /// <summary>
        /// The getter returns App.marginLaunchPage, and the setter writes _marginLaunchPage, which
        /// the getter never reads. Assigning therefore only raises PropertyChanged, and the bound
        /// view re-reads whatever App holds at that moment. The same split holds for every layout
        /// property down to BorderWidthSmall except MarginSize.
        /// </summary>
        public Thickness MarginLaunchPage
        {
            get => App.marginLaunchPage;
            set
            {
                // The comparison uses the private field, not the App value. The field starts at a
                // zero Thickness, so the first non-zero assignment notifies even when App already
                // holds that same margin.
                if (_marginLaunchPage != value)
                {
                    _marginLaunchPage = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _UnderDialTextSize;
        /// <summary>
        /// UderDialTextSize reads App.HeatingUnderDialTextSize, while TextSizeUnderDials below
        /// reads App.TextSizeUnderDials. The two properties can report different sizes.
        /// </summary>
        public float UderDialTextSize
        {
            get => App.HeatingUnderDialTextSize;
            set
            {
                if (_UnderDialTextSize != value)
                {
                    _UnderDialTextSize = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _defaultDialButtonsSize;
        public float DefaultDialButtonsSize
        {
            get => App.DefaultDialButtonsSize;
            set
            {
                if (_defaultDialButtonsSize != value)
                {
                    _defaultDialButtonsSize = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _defaultButtonSizeMaxWidth;
        public float DefaultButtonSizeMaxWidth
        {
            get => App.DefaultButtonSizeMaxWidth;
            set
            {
                if (_defaultButtonSizeMaxWidth != value)
                {
                    _defaultButtonSizeMaxWidth = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _defaultButtonSizeMinimumHeight;
        public float DefaultButtonSizeMinimumHeight
        {
            get => App.DefaultButtonSizeMinimumHeight;
            set
            {
                if (_defaultButtonSizeMinimumHeight != value)
                {
                    _defaultButtonSizeMinimumHeight = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _defaultButtonSizeMinimumWidth;
        public float DefaultButtonSizeMinimumWidth
        {
            get => App.DefaultButtonSizeMinimumWidth;
            set
            {
                if (_defaultButtonSizeMinimumWidth != value)
                {
                    _defaultButtonSizeMinimumWidth = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _DefaultButtonTextSizes;
        public float DefaultButtonTextSizes
        {
            get => App.DefaultButtonTextSizes;
            set
            {
                if (_DefaultButtonTextSizes != value)
                {
                    _DefaultButtonTextSizes = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _textSizeUnderDials;
        public float TextSizeUnderDials
        {
            get => App.TextSizeUnderDials;
            set
            {
                if (_textSizeUnderDials != value)
                {
                    _textSizeUnderDials = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _textSizePageTitle;
        public float TextSizePageTitle
        {
            get => App.TextSizePageTitle;
            set
            {
                if (_textSizePageTitle != value)
                {
                    _textSizePageTitle = value;
                    OnPropertyChanged();
                }

            }
        }

        private int _pageHomeButtonsSquareShape;
        /// <summary>
        /// Unlike the float sizes around it, this is an int, read from
        /// App.pageHomeButtonsSquareShape. PageHomeButtonsSquareShapeSmall below follows the same
        /// pattern from its own App value.
        /// </summary>
        public int PageHomeButtonsSquareShape
        {
            get => App.pageHomeButtonsSquareShape;
            set
            {
                if (_pageHomeButtonsSquareShape != value)
                {
                    _pageHomeButtonsSquareShape = value;
                    OnPropertyChanged();
                }

            }
        }

        private int _pageHomeButtonsSquareShapeSmall;
        public int PageHomeButtonsSquareShapeSmall
        {
            get => App.pageHomeButtonsSquareShapeSmall;
            set
            {
                if (_pageHomeButtonsSquareShapeSmall != value)
                {
                    _pageHomeButtonsSquareShapeSmall = value;
                    OnPropertyChanged();
                }

            }
        }

        private Thickness _insideDialTextButtonMargin;
        public Thickness InsideDialTextButtonMargin
        {
            get => App.InsideDialTextButtonMargin;
            set
            {
                if (_insideDialTextButtonMargin != value)
                {
                    _insideDialTextButtonMargin = value;
                    OnPropertyChanged();
                }
            }
        }

        private Thickness _radioBottomButtonsRightMargin;
        public Thickness RadioBottomButtonsRightMargin
        {
            get => App.radioBottomButtonsRightMargin;
            set
            {
                if (_radioBottomButtonsRightMargin != value)
                {
                    _radioBottomButtonsRightMargin = value;
                    OnPropertyChanged();
                }
            }
        }

        private Thickness _marginFridgeButtonsBottom;
        public Thickness MarginFridgeButtonsBottom
        {
            get => App.marginFridgeButtonsBottom;
            set
            {
                if (_marginFridgeButtonsBottom != value)
                {
                    _marginFridgeButtonsBottom = value;
                    OnPropertyChanged();
                }
            }
        }

        private Thickness _marginDialsConverted;
        /// <summary>
        /// The getter reads App.marginDials. The property name and the App member name differ, so
        /// search for marginDials when tracing where the value is set.
        /// </summary>
        public Thickness MarginDialsConverted
        {
            get => App.marginDials;
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _textSizeSmall;
        public float TextSizeSmall
        {
            get => App.TextSizeSmall;
            set
            {
                if (_textSizeSmall != value)
                {
                    _textSizeSmall = value;
                    OnPropertyChanged();
                }

            }
        }

        private float _textSizeMedium;
        public float TextSizeMedium
        {
            get => App.TextSizeMedium;
            set
            {
                if (_textSizeMedium != value)
                {
                    _textSizeMedium = value;
                    OnPropertyChanged();
                }

            }
        }

        private float _textSizeLarge;
        public float TextSizeLarge
        {
            get => App.TextSizeLarge;
            set
            {
                if (_textSizeLarge != value)
                {
                    _textSizeLarge = value;
                    OnPropertyChanged();
                }

            }
        }

        private float _marginSize;
        /// <summary>
        /// MarginSize is the only layout property here that returns its own field. A value assigned
        /// here is exactly what bindings read back, and it stays 0 until something sets it.
        /// </summary>
        public float MarginSize
        {
            get => _marginSize;
            set
            {
                if (_marginSize != value)
                {
                    _marginSize = value;
                    OnPropertyChanged();
                }

            }
        }

        private float _borderWidth;
        public float BorderWidth
        {
            get => App.borderWidth;
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    OnPropertyChanged();
                }

            }
        }

        private float _borderRadius;
        public float BorderRadius
        {
            get => App.borderRadius;
            set
            {
                if (_borderRadius != value)
                {
                    _borderRadius = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _cornerRadius;
        public float CornerRadius
        {
            get => App.cornerRadius;
            set
            {
                if (_cornerRadius != value)
                {
                    _cornerRadius = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _cornerRadiusSmall;
        /// <summary>
        /// The property is declared in lower camel case, so XAML bindings must use the name
        /// cornerRadiusSmall exactly as written. Its getter still reads App.cornerRadiusSmall.
        /// </summary>
        public float cornerRadiusSmall
        {
            get => App.cornerRadiusSmall;
            set
            {
                if (_cornerRadiusSmall != value)
                {
                    _cornerRadiusSmall = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _borderRadiusSmall;
        public float BorderRadiusSmall
        {
            get => App.borderRadiusSmall;
            set
            {
                if (_borderRadiusSmall != value)
                {
                    _borderRadiusSmall = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _borderWidthSmall;
        public float BorderWidthSmall
        {
            get => App.borderWidthSmall;
            set
            {
                if (_borderWidthSmall != value)
                {
                    _borderWidthSmall = value;
                    OnPropertyChanged();
                }
            }
        }


        private Color _offButtonBorderColour;
        /// <summary>
        /// The mode border colours keep their own state rather than reading App. They hold their
        /// default Color until RadioMode's setter first assigns them, and within this class that
        /// setter is their only writer.
        /// </summary>
        public Color OffButtonBorderColour
        {
            get => _offButtonBorderColour;
            set
            {
                if (_offButtonBorderColour != value)
                {
                    _offButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _fmButtonBorderColour;
        public Color FMButtonBorderColour
        {
            get => _fmButtonBorderColour;
            set
            {
                if (_fmButtonBorderColour != value)
                {
                    _fmButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _dabButtonBorderColour;
        public Color DABButtonBorderColour
        {
            get => _dabButtonBorderColour;
            set
            {
                if (_dabButtonBorderColour != value)
                {
                    _dabButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _auxButtonBorderColour;
        public Color AUXButtonBorderColour
        {
            get => _auxButtonBorderColour;
            set
            {
                if (_auxButtonBorderColour != value)
                {
                    _auxButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// The five preset border colours are written only by RadioPreset's setter within this
        /// class. Setting one of them directly can leave two presets highlighted until RadioPreset
        /// next changes.
        /// </summary>
        private Color _preset1ButtonBorderColour;
        public Color Preset1ButtonBorderColour
        {
            get => _preset1ButtonBorderColour;
            set
            {
                if (_preset1ButtonBorderColour != value)
                {
                    _preset1ButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _preset2ButtonBorderColour;
        public Color Preset2ButtonBorderColour
        {
            get => _preset2ButtonBorderColour;
            set
            {
                if (_preset2ButtonBorderColour != value)
                {
                    _preset2ButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _preset3ButtonBorderColour;
        public Color Preset3ButtonBorderColour
        {
            get => _preset3ButtonBorderColour;
            set
            {
                if (_preset3ButtonBorderColour != value)
                {
                    _preset3ButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _preset4ButtonBorderColour;
        public Color Preset4ButtonBorderColour
        {
            get => _preset4ButtonBorderColour;
            set
            {
                if (_preset4ButtonBorderColour != value)
                {
                    _preset4ButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _preset5ButtonBorderColour;
        public Color Preset5ButtonBorderColour
        {
            get => _preset5ButtonBorderColour;
            set
            {
                if (_preset5ButtonBorderColour != value)
                {
                    _preset5ButtonBorderColour = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// These public fields are read only at the moment RadioMode or RadioPreset runs. Changing
        /// them later does not recolour borders that are already set; the new colour appears only
        /// after the mode or preset value next changes.
        /// </summary>
        public Color borderColourOn = Color.LightSkyBlue;
        public Color wasteBorderColourOn = Color.Orange;

        public Color borderColourOff = Color.SlateGray;

        // Radio
        private int _radioMode;
        /// <summary>
        /// The mode is an int code: 0 is off, 1 is FM, 2 is DAB, 3 is AUX. Any other value is
        /// handled like 0, but the property still reports the value that was given.
        /// </summary>
        public int RadioMode
        {
            get => _radioMode;
            set
            {
                if (_radioMode != value)
                {
                    _radioMode = value;

                    // Each branch lights exactly one mode border and dims the other three, and
                    // hides both the ensemble and station rows. Every assignment goes through its
                    // property setter, so each one raises its own notification before RadioMode's
                    // own notification at the end.
                    if (_radioMode == 0)
                    {
                        OffButtonBorderColour = borderColourOn;
                        FMButtonBorderColour = borderColourOff;
                        DABButtonBorderColour = borderColourOff;
                        AUXButtonBorderColour = borderColourOff;

                        EnsembleButtonsVisible = false;
                        StationButtonsVisible = false;

                        // App.mainmenuRadioBorderColour is shared static state. It is set to the
                        // on colour for modes 1 to 3 and the off colour otherwise, so a screen
                        // reading it sees whether a source is selected.
                        App.mainmenuRadioBorderColour = borderColourOff;
                    }
                    else if (_radioMode == 1)// fm
                    {
                        FMButtonBorderColour = borderColourOn;
                        OffButtonBorderColour = borderColourOff;

                        DABButtonBorderColour = borderColourOff;
                        AUXButtonBorderColour = borderColourOff;

                        EnsembleButtonsVisible = false;
                        StationButtonsVisible = false;

                        // FM sets only the left label. RightButtonsText keeps whatever an earlier
                        // mode left there: "ENSEMBLE" after DAB, or null if DAB was never
                        // selected.
                        LeftButtonsText = "STATION";

                        App.mainmenuRadioBorderColour = borderColourOn;

                    }
                    else if (_radioMode == 2) // dab
                    {
                        DABButtonBorderColour = borderColourOn;
                        OffButtonBorderColour = borderColourOff;

                        FMButtonBorderColour = borderColourOff;
                        AUXButtonBorderColour = borderColourOff;

                        EnsembleButtonsVisible = false;
                        StationButtonsVisible = false;

                        // Worked example, switching from 1 to 2: DAB turns on and FM turns off.
                        // LeftButtonsText is already "STATION", so its setter raises nothing.
                        // RightButtonsText becomes "ENSEMBLE" and notifies.
                        LeftButtonsText = "STATION";
                        RightButtonsText = "ENSEMBLE";

                        App.mainmenuRadioBorderColour = borderColourOn;
                    }
                    else if (_radioMode == 3) // aux
                    {
                        // AUX leaves both button labels as the previous mode set them.
                        AUXButtonBorderColour = borderColourOn;
                        OffButtonBorderColour = borderColourOff;

                        FMButtonBorderColour = borderColourOff;
                        DABButtonBorderColour = borderColourOff;

                        EnsembleButtonsVisible = false;
                        StationButtonsVisible = false;

                        App.mainmenuRadioBorderColour = borderColourOn;

                    }
                    else // off
                    {
                        // This branch catches negative values and anything above 3. For example,
                        // RadioMode = 7 lights the Off border and dims the main menu colour, yet
                        // the getter returns 7.
                        OffButtonBorderColour = borderColourOn;
                        FMButtonBorderColour = borderColourOff;
                        DABButtonBorderColour = borderColourOff;
                        AUXButtonBorderColour = borderColourOff;

                        EnsembleButtonsVisible = false;
                        StationButtonsVisible = false;

                        App.mainmenuRadioBorderColour = borderColourOff; 
                    }

                    // RadioMode's own notification is raised only after all dependent colours, row
                    // visibility flags and labels are updated. A handler reacting to it therefore
                    // sees the finished state.
                    OnPropertyChanged();

                }
            }
        }

        private int _volume;
        public int Volume
        {
            get => _volume;
            set
            {
                if (_volume != value)
                {
                    // Only the exact values -1 and 31 are adjusted, which covers a single step
                    // past either end of 0 to 30. Worked example: the volume is 30 and 31 is
                    // assigned; the guard passes because 30 and 31 differ, the field is set back
                    // to 30, and PropertyChanged still fires, so the bound control re-reads 30. A
                    // value such as 35 or -5 is stored unchanged.
                    _volume = value;

                    // Need this to stay within range
                    if (_volume == -1)
                    {
                        _volume = 0;
                    }
                    else if (_volume == 31)
                    {
                        _volume = 30;
                    }

                    OnPropertyChanged();

                }
            }
        }

        private int _radioPreset;
        public int RadioPreset
        {
            get => _radioPreset;
            set
            {
                if (_radioPreset != value)
                {
                    _radioPreset = value;

                    // Presets 1 to 5 each light their own border and dim the other four. For
                    // example, RadioPreset = 3 turns Preset3 on and Preset1, 2, 4 and 5 off.
                    if (_radioPreset == 1)
                    {
                        Preset1ButtonBorderColour = borderColourOn;
                        Preset2ButtonBorderColour = borderColourOff;
                        Preset3ButtonBorderColour = borderColourOff;
                        Preset4ButtonBorderColour = borderColourOff;
                        Preset5ButtonBorderColour = borderColourOff;
                    }
                    else if (_radioPreset == 2)
                    {
                        Preset2ButtonBorderColour = borderColourOn;
                        Preset1ButtonBorderColour = borderColourOff;
                        Preset3ButtonBorderColour = borderColourOff;
                        Preset4ButtonBorderColour = borderColourOff;
                        Preset5ButtonBorderColour = borderColourOff;
                    }
                    else if (_radioPreset == 3)
                    {
                        Preset3ButtonBorderColour = borderColourOn;
                        Preset2ButtonBorderColour = borderColourOff;
                        Preset1ButtonBorderColour = borderColourOff;
                        Preset4ButtonBorderColour = borderColourOff;
                        Preset5ButtonBorderColour = borderColourOff;
                    }
                    else if (_radioPreset == 4)
                    {
                        Preset4ButtonBorderColour = borderColourOn;
                        Preset2ButtonBorderColour = borderColourOff;
                        Preset1ButtonBorderColour = borderColourOff;
                        Preset3ButtonBorderColour = borderColourOff;
                        Preset5ButtonBorderColour = borderColourOff;
                    }
                    else if (_radioPreset == 5)
                    {
                        Preset5ButtonBorderColour = borderColourOn;
                        Preset2ButtonBorderColour = borderColourOff;
                        Preset1ButtonBorderColour = borderColourOff;
                        Preset4ButtonBorderColour = borderColourOff;
                        Preset3ButtonBorderColour = borderColourOff;
                    }
                    else
                    {
                        // Any other value, including 0, dims all five preset borders, so no preset
                        // appears selected. The property still reports the value given.
                        Preset1ButtonBorderColour = borderColourOff;
                        Preset2ButtonBorderColour = borderColourOff;
                        Preset3ButtonBorderColour = borderColourOff;
                        Preset4ButtonBorderColour = borderColourOff;
                        Preset5ButtonBorderColour = borderColourOff;
                    }

                    OnPropertyChanged();
                }
            }
        }

        private int _lastCommand;
        /// <summary>
        /// LastCommand is a plain stored int. It notifies on change and has no side effects in this
        /// class.
        /// </summary>
        public int LastCommand
        {
            get => _lastCommand;
            set
            {
                if (_lastCommand != value)
                {
                    _lastCommand = value;

                    OnPropertyChanged();
                }
            }
        }

        private int _verMajor;
        /// <summary>
        /// VerMajor, VerMinor and VerBuild are three independent ints that each notify separately.
        /// Nothing in this class combines them into one version value.
        /// </summary>
        public int VerMajor
        {
            get => _verMajor;
            set
            {
                if (_verMajor != value)
                {
                    _verMajor = value;

                    OnPropertyChanged();
                }
            }
        }

        private int _verMinor;
        public int VerMinor
        {
            get => _verMinor;
            set
            {
                if (_verMinor != value)
                {
                    _verMinor = value;

                    OnPropertyChanged();
                }
            }
        }

        private int _verBuild;
        public int VerBuild
        {
            get => _verBuild;
            set
            {
                if (_verBuild != value)
                {
                    _verBuild = value;

                    OnPropertyChanged();
                }
            }
        }

        private bool _ensembleButtonsVisible;
        /// <summary>
        /// Every RadioMode branch sets this to false, and nothing in this class sets it to true.
        /// StationButtonsVisible below follows the same rule.
        /// </summary>
        public bool EnsembleButtonsVisible
        {
            get => _ensembleButtonsVisible;
            set
            {
                if (_ensembleButtonsVisible != value)
                {
                    _ensembleButtonsVisible = value;

                    OnPropertyChanged();
                }
            }
        }


        private bool _stationButtonsVisible;
        public bool StationButtonsVisible
        {
            get => _stationButtonsVisible;
            set
            {
                if (_stationButtonsVisible != value)
                {
                    _stationButtonsVisible = value;

                    OnPropertyChanged();
                }
            }
        }

        private string _leftButtonsText;
        /// <summary>
        /// LeftButtonsText stays null until FM or DAB is first selected. After that it keeps
        /// "STATION", because no branch clears it.
        /// </summary>
        public string LeftButtonsText
        {
            get => _leftButtonsText;
            set
            {
                if (_leftButtonsText != value)
                {
                    _leftButtonsText = value;

                    OnPropertyChanged();
                }
            }
        }

        private string _rightButtonsText;
        public string RightButtonsText
        {
            get => _rightButtonsText;
            set
            {
                if (_rightButtonsText != value)
                {
                    _rightButtonsText = value;

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no argument is passed. The
        /// null-conditional Invoke makes this a no-op while nothing is subscribed, and handlers run
        /// synchronously on the thread that performed the set.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
