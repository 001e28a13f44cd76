/*
 * Exposes the main menu's layout values, frame colours and button visibility to Xamarin.Forms
 * bindings. Sizes, margins, text sizes and radii are read from shared values on App, and their
 * setters mainly serve to raise change notifications. Readings from the vehicle bus arrive through
 * the *CIBus setters, which turn a zero or non-zero reading into the *Enabled flags that show or
 * hide each appliance button. The water and heater readings also write a 0 or 1 into a two-slot
 * row array that the GridRow1ArrayPropertychanged property exposes. Awning light and pump states
 * pick their frame colours from private on and off pairs. Every change is reported through
 * OnPropertyChanged; many setters skip the event when the value is unchanged, while the bus,
 * version and several colour setters always raise it.
 */
using LanleRex.Functions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    /// <summary>
    /// View model bound by the main menu page; an instance holds no data of its own beyond the
    /// backing fields below, and the layout properties defer to values kept on App.
    /// </summary>
    public class Binding_MainMenu : INotifyPropertyChanged
    {

        // Event handler for property changes
        public event PropertyChangedEventHandler PropertyChanged;



        #region MainMenu

        #region Colours

        /// <summary>
        /// On and off border colours; these four are public fields rather than properties, so
        /// changing them raises no PropertyChanged and no binding refreshes from them.
        /// </summary>
        private Color borderColourOn = Color.LightSkyBlue;
        public Color borderColourOff = Color.SlateGray;
        /// <summary>
        /// The on colours are the base colour pushed to full saturation, and the off colours are
        /// the same hue dimmed to luminosity 0.2, so a lit and an unlit button share a hue and
        /// differ in brightness.
        /// </summary>
        private Color awningLightColourOn = Color.Yellow.WithSaturation(1);
        private Color awningLightColourOff = Color.Yellow.WithLuminosity(0.2);
        private Color pumpLightColourOn = Color.SkyBlue.WithSaturation(1);
        private Color pumpLightColourOff = Color.SkyBlue.WithLuminosity(0.2);
        /// <summary>
        /// Public colour pairs for the Bluetooth and heater status borders; nothing in this class
        /// reads them, so any on or off choice between them happens where they are used.
        /// </summary>
        public Color bleStatusBorderColourOn = Color.DodgerBlue;
        public Color bleStatusBorderColourOff = Color.Red;
        public Color heatertatusBorderColourOn = Color.Red;
        public Color heatertatusBorderColourOff = Color.LightSlateGray;

        #endregion

        #region Height/Width/Spacing/Margins

        /// <summary>
        /// Getter returns the shared App value, not the backing field. The setter compares against
        /// and updates only the local field, then raises PropertyChanged so a binding re-reads the
        /// getter. Assigning the same value twice raises the event once, because the second call
        /// matches the stored field. The layout and text properties that follow use the same
        /// pattern.
        /// </summary>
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
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Holds only the last value assigned through the setter and is used solely for the change
        /// check; the getter never returns it.
        /// </summary>
        private float _defaultButtonSizeMinimumHeight;

        /// <summary>
        /// Thickness is a struct compared by its four sides, so assigning an equal margin built
        /// anew does not raise the event.
        /// </summary>
        public Thickness MainmenuUnderGridTextSpacing
        {
            get
            {
                return App.MainmenuUnderGridTextSpacing;
            }
            set
            {
                if (_MainmenuUnderGridTextSpacing != value)
                {
                    _MainmenuUnderGridTextSpacing = value;
                    OnPropertyChanged();
                }
            }
        }
        private Thickness _MainmenuUnderGridTextSpacing;

        /// <summary>
        /// Size of one main menu grid cell, taken from App.mainmenuGridCellSize.
        /// </summary>
        public float MainmenuGridCellSize
        {
            get
            {
                return App.mainmenuGridCellSize;
            }
            set
            {
                if (_mainmenuGridCellSize != value)
                {
                    _mainmenuGridCellSize = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _mainmenuGridCellSize;

        public float MainmenuGridCellSpacing
        {
            get
            {
                return App.MainmenuGridCellSpacing;
            }
            set
            {
                if (_mainmenuGridCellSpacing != value)
                {
                    _mainmenuGridCellSpacing = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _mainmenuGridCellSpacing;

        /// <summary>
        /// Logo margin from App.mainmenuLogoMargin; the local field only gates the notification.
        /// </summary>
        public Thickness MainmenuLogoMargin
        {
            get
            {
                return App.mainmenuLogoMargin;
            }
            set
            {
                if (_mainmenuLogoMargin != value)
                {
                    _mainmenuLogoMargin = value;
                    OnPropertyChanged();
                }
            }
        }
        private Thickness _mainmenuLogoMargin;

        #endregion

        #region For future Expansion (Heating / Water)

        /// <summary>
        /// Maximum width used for the water button, read from App like the other size properties.
        /// </summary>
        public float DefaultButtonSizeMaxWidthWater
        {
            get
            {
                return App.DefaultButtonSizeMaxWidthWater;
            }
            set
            {
                if (_defaultButtonSizeMaxWidthWater != value)
                {
                    _defaultButtonSizeMaxWidthWater = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _defaultButtonSizeMaxWidthWater;

        #endregion

        #region Text Size

        /// <summary>
        /// Default button text size read from App.DefaultButtonTextSizes.
        /// </summary>
        public float DefaultButtonTextSizes
        {
            get
            {
                return App.DefaultButtonTextSizes;
            }
            set
            {
                if (_DefaultButtonTextSizes != value)
                {
                    _DefaultButtonTextSizes = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _DefaultButtonTextSizes;

        /// <summary>
        /// Text size for the Bluetooth button on the main menu, read from App under the same member
        /// name.
        /// </summary>
        public float TextSizeMainMenuBlueoothButton
        {
            get
            {
                return App.TextSizeMainMenuBlueoothButton;
            }
            set
            {
                if (_textSizeMainMenuBlueoothButton != value)
                {
                    _textSizeMainMenuBlueoothButton = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _textSizeMainMenuBlueoothButton;

        #endregion

        #region Default Buttons - Height and Width are the same for Square buttons

        /// <summary>
        /// Square buttons use this one value for both height and width, so changing it on App
        /// resizes them evenly.
        /// </summary>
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
        private float _defaultButtonSizeMaxWidth;

        /// <summary>
        /// Size used for the dial buttons, read from App.DefaultDialButtonsSize.
        /// </summary>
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
        private float _defaultDialButtonsSize;

        #endregion

        #region Other

        /// <summary>
        /// Text sizes below the dials and below the power dials are kept as two separate App
        /// values, so each can be tuned on its own.
        /// </summary>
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
        private float _textSizeUnderDials;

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
        private float _textSizeUnderPowerDials;

        /// <summary>
        /// Page title text size from App.TextSizePageTitle.
        /// </summary>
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
        private float _textSizePageTitle;

        /// <summary>
        /// Bottom margin for the button area, read from App.marginButtonsBottom.
        /// </summary>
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
        private Thickness _marginButtonsBottom;

        /// <summary>
        /// Integer values from App used by the home page's square buttons; the small variant below
        /// reads a separate App value.
        /// </summary>
        public int PageHomeButtonsSquareShape
        {
            get
            {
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
        private int _pageHomeButtonsSquareShape;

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
        private int _pageHomeButtonsSquareShapeSmall;


        #endregion

        #region Text Size - Specific Control

        /// <summary>
        /// The public name differs from its source: the getter returns App.marginDials.
        /// </summary>
        public Thickness MarginDialsConverted
        {
            get
            {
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
        private Thickness _marginDialsConverted;

        #endregion

        #region Text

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
                    OnPropertyChanged();
                }
            }
        }
        private float _textSizeSmall;

        /// <summary>
        /// Medium and large text sizes follow the same read-from-App pattern and raise the event
        /// under their own property names.
        /// </summary>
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
                    OnPropertyChanged();
                }
            }
        }
        private float _textSizeMedium;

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
                    OnPropertyChanged();
                }
            }
        }
        private float _textSizeLarge;

        #endregion

        #region Pill Border

        /// <summary>
        /// Border width and radius for the pill-shaped frames, each read from App; the Small
        /// variants below read separate App values.
        /// </summary>
        public float BorderWidth
        {
            get
            {
                return App.borderWidth;
            }
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _borderWidth;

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
                    OnPropertyChanged();
                }
            }
        }
        private float _borderRadius;

        /// <summary>
        /// Corner radius read from App.cornerRadius; cornerRadiusSmall below is its separate
        /// smaller counterpart.
        /// </summary>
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
                    OnPropertyChanged();
                }
            }
        }
        private float _cornerRadius;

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
                    OnPropertyChanged();
                }
            }
        }
        private float _cornerRadiusSmall;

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
                    OnPropertyChanged();
                }
            }
        }
        private float _borderRadiusSmall;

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
                    OnPropertyChanged();
                }
            }
        }
        private float _borderWidthSmall;

        #endregion

        #region Binary State

        /// <summary>
        /// Row state for the top grid: slot 0 holds the water state and slot 1 the heater state,
        /// each 0 or 1, written by WaterBinaryState and HeaterBinaryState.
        /// </summary>
        private int[] GridRow1Array = new int[2];
        private int[] GridRow2Array = new int[4];
        public int[] gridRow2Array = new int[4];
        /// <summary>
        /// Collection of row arrays; int[] compares by reference, so the Contains checks below add
        /// the same array instance at most once, whatever its contents.
        /// </summary>
        private ObservableCollection<int[]> collection = new ObservableCollection<int[]>();

        /// <summary>
        /// Getter hands out the live GridRow1Array instance itself, so a caller that edits the
        /// returned array changes the state that the water and heater setters write into.
        /// </summary>
        public int[] GridRow1ArrayPropertychanged {
            get {
                return GridRow1Array;
            }
            set {
                // Resets the top row cell positions and row indexes before anything else in the
                // setter runs, so the result does not depend on earlier positions.
                DefualtGridPositionsTop();
                _gridRow1ArrayPropertychanged = value;

                // check for Hide // Minus
                for (int i = 0; i < GridRow1Array.Length; i++)
                {
                    if (GridRow1Array[0] == 0)
                    {
                        GridCell6 = 5;
                    }
                }
                // Raised on every assignment, with no equality check, so bindings re-read the
                // array even when the same instance is assigned again.
                OnPropertyChanged();
            }
        }
        private int[] _gridRow1ArrayPropertychanged;

        /// <summary>
        /// Puts top row cells 1 to 6 back at columns 1 to 6 and restores the top grid and text row
        /// indexes; each assignment raises its own PropertyChanged only if the value actually
        /// changes.
        /// </summary>
        private void DefualtGridPositionsTop()
        {
            // need as reset left out on
            GridCell1 = 1;
            GridCell2 = 2;
            GridCell3 = 3;
            GridCell4 = 4;
            GridCell5 = 5;
            GridCell6 = 6;

            // The button grid sits in row 0 and its labels in row 1, directly beneath it.
            GridRow1 = 0;  // Grid top row
            GridTextRow1 = 1;  // above Grid to with text
        }
        private void DefualtGridPositionsBottom()
        {
            // need as reset left out on
            GridCell7 = 1;
            GridCell8 = 2;
            GridCell9 = 3;
            GridCell10 = 4;
            GridCell11 = 5;

            // The lower button grid uses row 2 and its labels row 3.
            GridRow2 = 2;  // Where Logo is
            GridTextRow2 = 3;  // below Grid to with text
        }
        private void GridReoRder()
        {
            int number = 10;
            int _count = 0;
            for (int i = 20 - 16; i > number; i++)
            {
                switch (i)
                {
                    case 1:
                        if (!WaterEnabled)
                        {
                            _count++;
                        }
                        break;
                    case 2:
                        if (!HeaterEnabled)
                        {
                            _count++;
                        }
                        break;
                    case 3:
                        if (!RadioEnabled)
                        {
                            _count++;
                        }
                        break;
                    case 4:
                        if (!FridgeEnabled)
                        {
                            _count++;
                        }
                        break;
                    case 5:
                        if (!AirConditioningEnabled)
                        {
                            _count++;
                        }
                        break;
                }
                if (i == number)
                {
                    GridCell6 = GridCell6 - _count;
                    GridCell7 = GridCell7 - _count;
                    GridCell8 = GridCell8 - _count;
                    GridCell9 = GridCell9 - _count;
                    GridCell10 = GridCell10 - _count;
                }
            }
        }

        /// <summary>
        /// Mirrors the water bus reading as 0 or 1 into slot 0 of the top row array; WaterCIBus is
        /// the only caller shown.
        /// </summary>
        public int WaterBinaryState
        {
            get
            {
                return _waterBinaryState;
            }
            set
            {
                // The equality check means the array slot and the collection are touched only on a
                // real change; for example, setting 1 twice writes slot 0 once.
                if (_waterBinaryState != value)
                {
                    _waterBinaryState = value;

                    // Ensures the row array is registered before its slot is written; after the
                    // first water or heater change this check always finds it.
                    if (!collection.Contains(GridRow1Array))
                    {
                        collection.Add(GridRow1Array);
                    }

                    // Written before OnPropertyChanged so a handler reading
                    // GridRow1ArrayPropertychanged already sees the new slot value.
                    GridRow1Array[0] = _waterBinaryState;
                    OnPropertyChanged();
                }
            }
        }
        private int _waterBinaryState;

        /// <summary>
        /// Same as WaterBinaryState but for slot 1 of the top row array, driven by HeatCIBus.
        /// </summary>
        public int HeaterBinaryState
        {
            get
            {
                return _heaterBinaryState;
            }
            set
            {
                if (_heaterBinaryState != value)
                {
                    _heaterBinaryState = value;

                    if (!collection.Contains(GridRow1Array))
                    {
                        collection.Add(GridRow1Array);
                    }

                    GridRow1Array[1] = _heaterBinaryState;
                    OnPropertyChanged();
                }
            }
        }
        private int _heaterBinaryState;

        #endregion

        #region Grid Row and Cell Sizes / Positions

        /// <summary>
        /// Grid row indexes for the top and bottom button rows and their label rows; they are
        /// floats, set by the reset methods and raised individually so each bound element moves on
        /// its own.
        /// </summary>
        public float GridRow1
        {
            get
            {
                return _gridRow1;
            }
            set
            {
                if (_gridRow1 != value)
                {
                    _gridRow1 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridRow1;

        public float GridRow2
        {
            get
            {
                return _gridRow2;
            }
            set
            {
                if (_gridRow2 != value)
                {
                    _gridRow2 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridRow2;

        public float GridTextRow1
        {
            get
            {
                return _gridTextRow1;
            }
            set
            {
                if (_gridTextRow1 != value)
                {
                    _gridTextRow1 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridTextRow1;

        public float GridTextRow2
        {
            get
            {
                return _gridTextRow2;
            }
            set
            {
                if (_gridTextRow2 != value)
                {
                    _gridTextRow2 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridTextRow2;

        /// <summary>
        /// Column position of a top row button; DefualtGridPositionsTop sets cells 1 to 6 to 1 to
        /// 6.
        /// </summary>
        public float GridCell1
        {
            get
            {
                return _gridCell1;
            }
            set
            {
                if (_gridCell1 != value)
                {
                    _gridCell1 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell1;

        public float GridCell2
        {
            get
            {
                return _gridCell2;
            }
            set
            {
                if (_gridCell2 != value)
                {
                    _gridCell2 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell2;

        public float GridCell3
        {
            get
            {
                return _gridCell3;
            }
            set
            {
                if (_gridCell3 != value)
                {
                    _gridCell3 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell3;

        public float GridCell4
        {
            get
            {
                return _gridCell4;
            }
            set
            {
                if (_gridCell4 != value)
                {
                    _gridCell4 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell4;

        public float GridCell5
        {
            get
            {
                return _gridCell5;
            }
            set
            {
                if (_gridCell5 != value)
                {
                    _gridCell5 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell5;

        /// <summary>
        /// Sixth top row cell; DefualtGridPositionsTop resets it to 6.
        /// </summary>
        public float GridCell6
        {
            get
            {
                return _gridCell6;
            }
            set
            {
                if (_gridCell6 != value)
                {
                    _gridCell6 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell6;

        /// <summary>
        /// Cells 7 to 11 are the bottom row positions, which DefualtGridPositionsBottom sets to 1
        /// to 5.
        /// </summary>
        public float GridCell7
        {
            get
            {
                return _gridCell7;
            }
            set
            {
                if (_gridCell7 != value)
                {
                    _gridCell7 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell7;

        public float GridCell8
        {
            get
            {
                return _gridCell8;
            }
            set
            {
                if (_gridCell8 != value)
                {
                    _gridCell8 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell8;

        public float GridCell9
        {
            get
            {
                return _gridCell9;
            }
            set
            {
                if (_gridCell9 != value)
                {
                    _gridCell9 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell9;

        public float GridCell10
        {
            get
            {
                return _gridCell10;
            }
            set
            {
                if (_gridCell10 != value)
                {
                    _gridCell10 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell10;

        public float GridCell11
        {
            get
            {
                return _gridCell11;
            }
            set
            {
                if (_gridCell11 != value)
                {
                    _gridCell11 = value;
                    OnPropertyChanged();
                }
            }
        }
        private float _gridCell11;

        #endregion

        #region Grid Toggle Visible Buttons

        /// <summary>
        /// Visibility flags the view binds to show or hide each appliance button; the *CIBus
        /// setters write them, and the equality check keeps a repeated identical bus reading from
        /// raising a second event.
        /// </summary>
        public bool WaterEnabled
        {
            get
            {
                return _waterEnabled;
            }
            set
            {
                if (_waterEnabled != value)
                {
                    _waterEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool _waterEnabled;

        public bool HeaterEnabled
        {
            get
            {
                return _heaterEnabled;
            }
            set
            {
                if (_heaterEnabled != value)
                {
                    _heaterEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool _heaterEnabled;

        public bool RadioEnabled
        {
            get
            {
                return _radioEnabled;
            }
            set
            {
                if (_radioEnabled != value)
                {
                    _radioEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool _radioEnabled;

        public bool FridgeEnabled
        {
            get
            {
                return _fridgEnabled;
            }
            set
            {
                if (_fridgEnabled != value)
                {
                    _fridgEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool _fridgEnabled;

        public bool AirConditioningEnabled
        {
            get
            {
                return _airConditioningEnabled;
            }
            set
            {
                if (_airConditioningEnabled != value)
                {
                    _airConditioningEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool _airConditioningEnabled;

        /// <summary>
        /// Visibility flag for the climate control button, driven by AtcCIBus.
        /// </summary>
        public bool AtcEnabled
        {
            get
            {
                return _atcEnabled;
            }
            set
            {
                if (_atcEnabled != value)
                {
                    _atcEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool _atcEnabled;

        #endregion

        #region Button Functions

        /// <summary>
        /// State of the awning light button; any non-zero value counts as on. The frame colour
        /// changes only when the state changes, so the off colour is not applied until the state
        /// has first left its initial 0.
        /// </summary>
        public int AwningLightState
        {
            get
            {
                return _awningLightState;
            }
            set
            {
                if (_awningLightState != value)
                {
                    _awningLightState = value;

                    // Compares through the property, which already returns the new value, so the
                    // colour follows the value just stored; for example, setting 2 picks the on
                    // colour and later setting 0 picks the off colour.
                    if (AwningLightState == 0)
                    {
                        AwningLightButtonFrameColour = awningLightColourOff;

                    }
                    else
                    {

                        AwningLightButtonFrameColour = awningLightColourOn;
                    }

                    // Raised after the frame colour is set, so the colour's own event fires first
                    // and this one second.
                    OnPropertyChanged();
                }
            }
        }
        private int _awningLightState;

        /// <summary>
        /// Pump button state, following the same rule as the awning light: 0 picks the dim off
        /// colour and any other value the saturated on colour.
        /// </summary>
        public int PumpState
        {
            get
            {
                return _pumpState;
            }
            set
            {
                if (_pumpState != value)
                {
                    _pumpState = value;

                    if (PumpState == 0)
                    {
                        PumpButtonFrameColour = pumpLightColourOff;

                    }
                    else
                    {

                        PumpButtonFrameColour = pumpLightColourOn;
                    }

                    OnPropertyChanged();
                }
            }
        }
        private int _pumpState;

        #endregion

        #region CIBus Values for Grid Toggle

        /// <summary>
        /// Heater bus reading. Zero hides the heater button and clears slot 1 of the top row array;
        /// any other value, including negatives, shows it and sets the slot to 1.
        /// </summary>
        public int HeatCIBus
        {
            get
            {
                return _heatCIBus;
            }
            set
            {
                // Stored without an equality check, so every incoming reading raises
                // PropertyChanged for HeatCIBus even when it repeats the last one.
                _heatCIBus = value;
                // set value
                if (_heatCIBus == 0)
                {
                    // HeaterEnabled and HeaterBinaryState have their own equality checks, so a
                    // repeated reading of 0 or 1 causes no further events below this setter.
                    HeaterEnabled = false; // remove button
                    HeaterBinaryState = 0; // take away 1
                }
                else
                {
                    HeaterEnabled = true; // show button
                    HeaterBinaryState = 1; // add 1
                }
                OnPropertyChanged();
            }
        }
        private int _heatCIBus;

        /// <summary>
        /// Air-conditioning bus reading: zero hides the air-conditioning button and any other value
        /// shows it; no row array slot is involved.
        /// </summary>
        public int CoolCIBus
        {
            get
            {
                return _coolCIBus;
            }
            set
            {
                _coolCIBus = value;
                // set value
                if (_coolCIBus == 0)
                {
                    AirConditioningEnabled = false;
                }
                else
                {
                    AirConditioningEnabled = true;
                }
                OnPropertyChanged();
            }
        }
        private int _coolCIBus;

        /// <summary>
        /// Fridge bus reading mapped to FridgeEnabled, with 0 meaning hidden and any other value
        /// shown.
        /// </summary>
        public int FridgeCIBus
        {
            get
            {
                return _fridgeCIBus;
            }
            set
            {
                _fridgeCIBus = value;
                if (_fridgeCIBus == 0)
                {
                    FridgeEnabled = false;
                }
                else
                {
                    FridgeEnabled = true;
                }
                OnPropertyChanged();
            }
        }
        private int _fridgeCIBus;

        /// <summary>
        /// Climate control reading, which checks greater than zero rather than non-zero: a value of
        /// -1 leaves AtcEnabled false, while -1 given to the other bus setters shows their button.
        /// </summary>
        public int AtcCIBus
        {
            get
            {
                return _atcCIBus;
            }
            set
            {
                _atcCIBus = value;
                // set values
                if (_atcCIBus > 0)
                {
                    AtcEnabled = true;
                }
                else
                {
                    AtcEnabled = false;
                }
                OnPropertyChanged();
            }
        }
        private int _atcCIBus;

        /// <summary>
        /// Radio bus reading; zero hides the radio button and any other value shows it.
        /// </summary>
        public int Mod1RadioCIBus
        {
            get
            {
                return _mod1RadioCIBus;
            }
            set
            {
                _mod1RadioCIBus = value;

                if (_mod1RadioCIBus == 0)
                {
                    RadioEnabled = false;
                }
                else
                {
                    RadioEnabled = true;
                }
                OnPropertyChanged();
            }
        }
        private int _mod1RadioCIBus;

        /// <summary>
        /// Water bus reading. Zero hides the water button and clears slot 0 of the top row array;
        /// any other value shows it and sets the slot to 1. For example, a reading of 5 gives
        /// WaterEnabled true and GridRow1Array[0] equal to 1.
        /// </summary>
        public int WaterCIBus
        {
            get
            {
                return _waterCIBus;
            }
            set
            {
                _waterCIBus = value;
                // set value
                if (_waterCIBus == 0)
                {
                    WaterEnabled = false; // remove button
                    WaterBinaryState = 0; // take away 1
                }
                else
                {
                    WaterEnabled = true; // show button
                    WaterBinaryState = 1; // add 1
                }
                OnPropertyChanged();
            }
        }
        private int _waterCIBus;

        /// <summary>
        /// Heating status is stored without an equality check and raises PropertyChanged on every
        /// assignment.
        /// </summary>
        public int HeatingStatus
        {
            get
            {
                return _heatingStatus;
            }
            set
            {
                _heatingStatus = value;
                if (_heatingStatus > 0)
                {
                    int x = HotWaterStatus;
                }
                OnPropertyChanged();
            }
        }
        private int _heatingStatus;

        /// <summary>
        /// Hot water status is stored the same way as HeatingStatus, with no equality check and an
        /// event on every assignment.
        /// </summary>
        public int HotWaterStatus
        {
            get
            {
                return _hotWaterStatus;
            }
            set
            {
                _hotWaterStatus = value;
                if (_hotWaterStatus > 0) // on
                {
                    int x = HeatingStatus;
                }
                OnPropertyChanged();
            }
        }
        private int _hotWaterStatus;

        #endregion

        #region Button Colours

        /// <summary>
        /// Version and Build are plain text properties that always notify, even when the same
        /// string is assigned again.
        /// </summary>
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
                OnPropertyChanged();
            }
        }
        private string _version;

        public string Build
        {
            get
            {
                return _build;
            }
            set
            {
                _build = value;
                OnPropertyChanged();
            }
        }
        private string _build;

        /// <summary>
        /// The value assigned is discarded. The setter rebuilds the text from the platform's
        /// version and build and stores that, so assigning anything, even null, refreshes the label
        /// with the current values.
        /// </summary>
        public string VersionBuild
        {
            get
            {
                return _versionBuild;
            }
            set
            {
                _versionBuild = value;
                // DependencyService.Get resolves the IAppVersion implementation registered for the
                // running platform; it is looked up once for the version string and again for the
                // integer build.
                string version = DependencyService.Get<IAppVersion>().GetVersion();
                int build = DependencyService.Get<IAppVersion>().GetBuild();
                // The build is an int interpolated into the string; for example, version 1.2 and
                // build 34 give a text ending in Version: 1.2 Build: 34.
                string versionbuild = $"ZalsaFen App Version: {version} Build: {build}";
                _versionBuild = versionbuild;
                OnPropertyChanged();
            }
        }
        private string _versionBuild;

        /// <summary>
        /// Bluetooth status text; the string comparison is by value, so assigning equal text raises
        /// no event.
        /// </summary>
        public string BleStateText
        {
            get
            {
                return _bleStateText;
            }
            set
            {
                if (_bleStateText != value)
                {
                    _bleStateText = value;
                    OnPropertyChanged();
                }
            }
        }
        private string _bleStateText;

        /// <summary>
        /// Frame colour for the awning light button, normally set only by AwningLightState. Color
        /// compares by value, so reassigning the current colour raises nothing.
        /// </summary>
        public Color AwningLightButtonFrameColour
        {
            get
            {
                return _awningLightButtonFrameColour;
            }
            set
            {
                if (_awningLightButtonFrameColour != value)
                {
                    _awningLightButtonFrameColour = value;
                    OnPropertyChanged();
                }
            }
        }
        private Color _awningLightButtonFrameColour;

        /// <summary>
        /// Frame colour for the pump button, set by PumpState.
        /// </summary>
        public Color PumpButtonFrameColour
        {
            get
            {
                return _pumpButtonFrameColour;
            }
            set
            {
                if (_pumpButtonFrameColour != value)
                {
                    _pumpButtonFrameColour = value;
                    OnPropertyChanged();
                }
            }
        }
        private Color _pumpButtonFrameColour;

        /// <summary>
        /// Getter returns the colour held on App, not the backing field; the setter stores locally
        /// and always notifies, so the event works as a refresh signal for the App value. The
        /// radio, fridge and heater frame colours below follow the same pattern.
        /// </summary>
        public Color AirconButtonFrameColour
        {
            get
            {
                return App.mainmenuAirConBorderColour;
            }
            set
            {
                _airconButtonFrameColour = value;
                OnPropertyChanged();
            }
        }
        private Color _airconButtonFrameColour;
        public Color RadioButtonFrameColour
        {
            get
            {
                return App.mainmenuRadioBorderColour;
            }
            set
            {
                _radioButtonFrameColour = value;
                OnPropertyChanged();
            }
        }
        private Color _radioButtonFrameColour;

        public Color FridgeButtonFrameColour
        {
            get
            {
                return App.mainmenuFridgeBorderColour;
            }
            set
            {
                _fridgeButtonFrameColour = value;
                OnPropertyChanged();
            }
        }
        private Color _fridgeButtonFrameColour;

        public Color HeaterButtonFrameColour
        {
            get
            {
                return App.mainmenuHeatingBorderColour;
            }
            set
            {
                _heaterButtonFrameColour = value;
                OnPropertyChanged();
            }
        }
        private Color _heaterButtonFrameColour;

        /// <summary>
        /// Bluetooth status frame colour stored locally. Unlike the App-backed frame colours, its
        /// getter returns what was last assigned.
        /// </summary>
        public Color BluetoothCurrentStatusFrameColour
        {
            get
            {
                return _bluetoothCurrentStatusFrameColour;
            }
            set
            {
                if (_bluetoothCurrentStatusFrameColour != value)
                {
                    _bluetoothCurrentStatusFrameColour = value;
                    OnPropertyChanged();
                }
            }
        }
        private Color _bluetoothCurrentStatusFrameColour;

        #endregion

        #endregion

        // Notify property change
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call means that raising the event with no subscribers does
            // nothing. CallerMemberName supplies the calling property's name when no name is
            // passed, so the setters above need no string argument.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
