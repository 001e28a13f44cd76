/*
 * Holds the lighting screen's state for data binding. On/off codes for the awning and entry lights
 * drive their button frame colours, and each of two dimmers pairs a power code with a level that
 * becomes display text. The layout and text-size properties read shared values from App, and their
 * setters only raise change notices so that bindings re-read App. Notices are raised synchronously
 * on the caller's thread, unlike the fridge binding, which posts them to the UI thread. For each
 * dimmer the power code must be set before the level, because the level setter reads power to
 * choose between a clamped number and OFF.
 */
using Xamarin.Forms;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanleRex.BindingEngine
{
    public class Binding_Lighting : INotifyPropertyChanged
    {
        #region Property Changed Event.
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event inline, so handlers run before the setter returns and on whatever
        /// thread called the setter. CallerMemberName supplies the property name when none is
        /// passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion
        #region Private declarations
        
        /// <summary>
        /// Backing fields for the layout properties. Their getters read App instead, so these
        /// fields serve only the setters' change test.
        /// </summary>
        private Thickness _marginFridgeButtonsBottom;
        private Thickness _buttonsPaddingUnderDialSpacing;
        private float _defaultButtonSizeMaxWidth;
        private float _defaultDialButtonsSize;
        private Thickness _marginButtonsBottom;
        private float _defaultButtonSizeMinimumHeight;
        private float _defaultButtonSizeMinimumWidth;
        private float _DefaultButtonTextSizes;
        private float _textSizeUnderDials;
        
        private float _textSizePageTitle;

        private int _pageHomeButtonsSquareShape;
        private int _pageHomeButtonsSquareShapeSmall;
        private Thickness _marginDialsConverted;

        /// <summary>
        /// Backs MarginDialsButtons, a margin the fridge binding does not expose.
        /// </summary>
        private Thickness _marginDialsButtons;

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
        /// Light state codes: the setters treat 0 as off and any other value as on.
        /// </summary>
        private int _awningLightState;
        private int _entryLightState;
        /// <summary>
        /// Power codes and levels per dimmer. A level is stored only while its power is exactly 1,
        /// and it is then kept within 5 to 100.
        /// </summary>
        private double _dimmer1Power;
        private double _dimmer1Level;
        private double _dimmer2Power;
        private double _dimmer2Level;

        /// <summary>
        /// Dimmer display text: either the level's ToString text or OFF. Any text reading NaN is
        /// refused.
        /// </summary>
        private string _dimmer1Text;
        private string _dimmer2Text;

        /// <summary>
        /// The two light frame colours are driven by the state setters. _LightDialsColour changes
        /// only through its own setter.
        /// </summary>
        private Color _awningLightButtonFrameColour;
        private Color _entryLightButtonFrameColour;
        private Color _LightDialsColour;

        /// <summary>
        /// These colours are private here, unlike in the fridge binding, so the on/off pair cannot
        /// be changed from outside.
        /// </summary>
        private Color borderColourOn = Color.LightSkyBlue;
        private Color borderColourOff = Color.SlateGray;




        #endregion


        #region Public getter setters
        /// <summary>
        /// The getter reads App's shared value. The setter stores into the private field and raises
        /// a notice only when the value differs from that field, so bound views re-read App. The
        /// layout properties below follow this pattern, except MarginSize.
        /// </summary>
        public Thickness MarginFridgeButtonsBottom
        {
            get { return App.marginFridgeButtonsBottom; }
            set { if (_marginFridgeButtonsBottom != value) { _marginFridgeButtonsBottom = value; OnPropertyChanged(); } }
        }
        public Thickness ButtonsPaddingUnderDialSpacing
        {
            get { return App.buttonsPaddingUnderDialSpacing; }
            set { if (_buttonsPaddingUnderDialSpacing != value) { _buttonsPaddingUnderDialSpacing = value; OnPropertyChanged(); } }
        }
        public float DefaultButtonSizeMaxWidth
        {
            get { return App.DefaultButtonSizeMaxWidth; }
            set { if (_defaultButtonSizeMaxWidth != value) { _defaultButtonSizeMaxWidth = value; OnPropertyChanged(); } }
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

        public Thickness MarginDialsConverted
        {
            get { return App.marginDials; }
            set { if (_marginDialsConverted != value) { _marginDialsConverted = value; OnPropertyChanged(); } }
        }
        /// <summary>
        /// Reads App.marginDialsButtons. Like the other layout setters, its setter only triggers a
        /// re-read.
        /// </summary>
        public Thickness MarginDialsButtons
        {
            get { return App.marginDialsButtons; }
            set { if (_marginDialsButtons != value) { _marginDialsButtons = value; OnPropertyChanged(); } }
        }

        /// <summary>
        /// From here the setters pass the name as a string, which must match the property name
        /// exactly for bindings to refresh.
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
        /// Reads and writes its own field rather than App, so it reads 0 until it is first set.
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


        public int AwningLightState
        {
            get { return _awningLightState; }
            set
            {
                if (_awningLightState != value)
                {
                    _awningLightState = value;
                    // Any non-zero state lights the frame: 0 gives borderColourOff, and both 1 and
                    // 2 give borderColourOn. The check reads the property after the field was
                    // written, so it sees the new value.
                    if (AwningLightState == 0) { AwningLightButtonFrameColour = borderColourOff; } else { AwningLightButtonFrameColour = borderColourOn; }
                    OnPropertyChanged("AwningLightState");
                }
            }
        }
        public int EntryLightState
        {
            get { return _entryLightState; }
            set
            {
                if (_entryLightState != value)
                {
                    _entryLightState = value;
                    // Same rule as the awning light, applied to EntryLightButtonFrameColour.
                    if (EntryLightState == 0) { EntryLightButtonFrameColour = borderColourOff; } else { EntryLightButtonFrameColour = borderColourOn; }
                    OnPropertyChanged("EntryLightState");
                }
            }
        }
        /// <summary>
        /// There is no change test, so each assignment raises a notice. Changing power alone does
        /// not update Dimmer1Level or Dimmer1Text; they follow only on the next level assignment.
        /// </summary>
        public double Dimmer1Power { get { return _dimmer1Power; } set { _dimmer1Power = value; OnPropertyChanged("Dimmer1Power"); } }

        public double Dimmer1Level { get { return _dimmer1Level; }
            set { if (_dimmer1Level != value || (Dimmer1Power == 1) == (Dimmer1Text == "OFF")) {
                    // Only a power code of exactly 1 accepts the level, clamped to 5 to 100: 2
                    // becomes 5, 130 becomes 100, and 42.5 stays 42.5 and shows its ToString text
                    // in the current culture. NaN fails both comparisons, is stored as it is, and
                    // its text is refused by Dimmer1Text when that text reads NaN.
                    if (Dimmer1Power == 1) { _dimmer1Level = value; if (_dimmer1Level < 5) { _dimmer1Level = 5; }
                        if (_dimmer1Level > 100) { _dimmer1Level = 100; }
                                             Dimmer1Text = _dimmer1Level.ToString(); }
                    else
                    {
                        // With power not 1, the stored level is left untouched but the level
                        // notice is still raised. Because nothing was stored, the same value
                        // passes the change test again on the next assignment.
                        Dimmer1Text = "OFF";
                    }
                    OnPropertyChanged("Dimmer1Level");
                } } }
        /// <summary>
        /// Same behaviour as Dimmer1Power, paired with Dimmer2Level.
        /// </summary>
        public double Dimmer2Power { get { return _dimmer2Power; } set { _dimmer2Power = value; OnPropertyChanged("Dimmer2Power"); } }

        public double Dimmer2Level
        {
            get { return _dimmer2Level; }
            set
            {
                if (_dimmer2Level != value || (Dimmer2Power == 1) == (Dimmer2Text == "OFF"))
                {
                    // Same rules as Dimmer1Level: with Dimmer2Power exactly 1 the level is clamped
                    // to 5 to 100 and shown as text. Otherwise the level is left untouched, the
                    // text shows OFF, and the level notice is still raised.
                    if (Dimmer2Power == 1) { _dimmer2Level = value; if (_dimmer2Level < 5) { _dimmer2Level = 5; }
                        if (_dimmer2Level > 100) { _dimmer2Level = 100; }
                                             Dimmer2Text = _dimmer2Level.ToString(); }
                    else
                    {
                        Dimmer2Text = "OFF";
                    }
                    OnPropertyChanged("Dimmer2Level");
                }
            }
        }

        public string Dimmer1Text
        {
            get { return _dimmer1Text; }
            // Refuses the exact string NaN and keeps the previous text. The value must not be
            // null, because Equals is called on it; the level setters pass only number text or
            // OFF.
            set { if (_dimmer1Text != value && !value.Equals("NaN")) { _dimmer1Text = value; OnPropertyChanged("Dimmer1Text"); } }
        }
        public string Dimmer2Text
        {
            get { return _dimmer2Text; }
            // Same rules as Dimmer1Text, fed by the Dimmer2Level setter.
            set { if (_dimmer2Text != value && !value.Equals("NaN")) { _dimmer2Text = value; OnPropertyChanged("Dimmer2Text"); } }
        }

        /// <summary>
        /// Written by the AwningLightState setter. The notice is raised only when the colour
        /// actually changes.
        /// </summary>
        public Color AwningLightButtonFrameColour
        {
            get { return _awningLightButtonFrameColour; }
            set
            {
                if (_awningLightButtonFrameColour != value)
                {
                    _awningLightButtonFrameColour = value;
                    OnPropertyChanged("AwningLightButtonFrameColour");
                }
            }
        }
        /// <summary>
        /// Written by the EntryLightState setter. The notice is raised only when the colour
        /// actually changes.
        /// </summary>
        public Color EntryLightButtonFrameColour
        {
            get { return _entryLightButtonFrameColour; }
            set
            {
                if (_entryLightButtonFrameColour != value)
                {
                    _entryLightButtonFrameColour = value;
                    OnPropertyChanged("EntryLightButtonFrameColour");
                }
            }
        }
        /// <summary>
        /// This colour is not derived from any state in this class and changes only when it is
        /// assigned directly.
        /// </summary>
        public Color LightDialsColour
        {
            get { return _LightDialsColour; }
            set
            {
                if (_LightDialsColour != value)
                {
                    _LightDialsColour = value;
                    OnPropertyChanged("LightDialsColour");
                }
            }
        }

        #endregion
    }
}
