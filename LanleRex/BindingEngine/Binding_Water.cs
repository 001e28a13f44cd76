/*
 * Holds the water page's bindable state and raises PropertyChanged so bound controls refresh. Most
 * sizing, margin, radius and text size properties read shared values from App. Tank levels, dump
 * and fill states, alerts and vehicle settings are stored in this class. Setting a tank level
 * rewrites its dial text with a percent sign, and setting TanksEnabled chooses which dials show
 * and in which grid columns. Setting TankHeatersFitted picks the fill button label and orders the
 * fill and alerts buttons from VehicleType and TanksEnabled, so those two must already be set.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LanleRex.BindingEngine
{
	/// <summary>
	/// Each setter stores the new value and raises PropertyChanged under its own name. Most setters
	/// skip unchanged values, but several notify on every assignment.
	/// </summary>
	public class Binding_Water : INotifyPropertyChanged
	{
		/// <summary>
		/// Raised only through OnPropertyChanged; Xamarin.Forms bindings subscribe to it to pick up
		/// new values.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		//-------------------------------------------------------------------------
		//The variables being binded to the UI
		//
		//colours
		public Color borderColourOn = Color.LightSkyBlue;
		public Color wasteBorderColourOn = Color.Orange;
		/// <summary>
		/// Border colour for every off state, and the colour restored when fresh filling or waste
		/// dumping stops.
		/// </summary>
		public Color borderColourOff = Color.SlateGray;

		//button sizing: e.g. all temperatures proportional
		private float _defaultButtonSizeMaxWidthWater;
		/// <summary>
		/// The getter returns the shared App value, so the private field only decides whether a set
		/// raises a change. The sizing, margin and radius properties below follow the same pattern.
		/// </summary>
		public float DefaultButtonSizeMaxWidthWater
		{
			get => App.DefaultButtonSizeMaxWidthWater ;
			set
			{
				if (_defaultButtonSizeMaxWidthWater != value)
				{
					_defaultButtonSizeMaxWidthWater = value;
					OnPropertyChanged();
				}
			}
		}

		private float _textSizeUnderPowerDials;
		public float TextSizeUnderPowerDials
		{
			get => App.TextSizeUnderPowerDials;
			set
			{
				if (_textSizeUnderPowerDials != value)
				{
					_textSizeUnderPowerDials = value;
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
		//e.g. margin in around dials
		private Thickness _marginDialsWaterPage;
		public Thickness MarginDialsWaterPage
		{
			get => App.marginDialsWaterPage;
			set
			{
				if (_marginDialsWaterPage != value)
				{
					_marginDialsWaterPage = value;
					OnPropertyChanged();
				}
			}
		}
		//in the temperature button, so side menu does not slide over
		private Thickness _marginButtonsBottom;
		public Thickness marginButtonsBottom
		{
			get => App.marginButtonsBottom;
			set
			{
				if (_marginButtonsBottom != value)
				{
					_marginButtonsBottom = value;
					OnPropertyChanged();
				}
			}
		}

		//buttons are forced to be a certain size, and min size otherwise auto thinks they are wider, screwing up all the spacing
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

		private float _defaultButtonSizeMinimumWidthWater;
		public float DefaultButtonSizeMinimumWidthWater
		{
			get => App.DefaultButtonSizeMinimumWidthWater;
			set
			{
				if (_defaultButtonSizeMinimumWidthWater != value)
				{
					_defaultButtonSizeMinimumWidthWater = value;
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
		public float TextSizeUnderDials {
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

		//defines the shape of buttons
		private int _pageHomeButtonsSquareShape;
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
		//and using a smaller size for when there is two states
		private int _pageHomeButtonsSquareShapeSmall;
		public int PageHomeButtonsSquareShapeSmall
		{
			get => App.pageHomeButtonsSquareShapeSmall ;
			set
			{
				if (_pageHomeButtonsSquareShapeSmall != value)
				{
					_pageHomeButtonsSquareShapeSmall = value;
					OnPropertyChanged();
				}
			}
		}
		//in the temperature button, so side menu does not slide over
		private Thickness _marginWaterButtonsBottom;
		public Thickness marginWaterButtonsBottom
		{
			get => App.marginWaterButtonsBottom;
			set
			{
				if (_marginWaterButtonsBottom != value)
				{
					_marginWaterButtonsBottom = value;
					OnPropertyChanged();
				}
			}
		}

		//e.g. margin in around dials
		private Thickness _marginDialsConverted;
		/// <summary>
		/// Reads the general App.marginDials rather than the water page margin used by
		/// MarginDialsWaterPage.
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

		//sizing of the buttons e.g. mode buttons etc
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
		/// Unlike the sizing properties around it, this one reads its own field, so a value set
		/// here is the value bindings read back.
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

		private double _humidityLevel;
		public double HumidityLevel
		{
			get => _humidityLevel;
			set
			{
				if (_humidityLevel != value)
				{
					_humidityLevel = value;
					OnPropertyChanged();
				}
			}
		}

		private ImageSource _waterPagePump;
		public ImageSource WaterPagePump
		{
			get => _waterPagePump;
			set
			{
				if (_waterPagePump != value)
				{
					_waterPagePump = value;
					OnPropertyChanged();
				}
			}
		}
		private double _titleTextSize;
		public double TitleTextSize
		{
			get => _titleTextSize;
			set
			{
				if (_titleTextSize != value)
				{
					_titleTextSize = value;
					OnPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Switched between the on and off colours by FillAndHeatersValue.
		/// </summary>
		private Color _fillButtonBorderColour;
		public Color FillButtonBorderColour
		{
			get => _fillButtonBorderColour;
			set
			{
				if (_fillButtonBorderColour != value)
				{
					_fillButtonBorderColour = value;
					OnPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Set by LevelAlertsValue: the off colour for zero, the on colour for anything else.
		/// </summary>
		private Color _levelAlertsButtonBorderColour;
		public Color LevelAlertsButtonBorderColour
		{
			get => _levelAlertsButtonBorderColour;
			set
			{
				if (_levelAlertsButtonBorderColour != value)
				{
					_levelAlertsButtonBorderColour = value;
					OnPropertyChanged();
				}
			}
		}
		private Color _frostAlertsButtonBorderColour;
		public Color FrostAlertsButtonBorderColour
		{
			get => _frostAlertsButtonBorderColour;
			set
			{
				if (_frostAlertsButtonBorderColour != value)
				{
					_frostAlertsButtonBorderColour = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Reset to the off colour when FillProgress returns to zero on a type 0 vehicle.
		/// </summary>
		private Color _freshDialButtonBorderColour;
		public Color FreshDialButtonBorderColour
		{
			get => _freshDialButtonBorderColour;
			set
			{
				if (_freshDialButtonBorderColour != value)
				{
					_freshDialButtonBorderColour = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Reset to the off colour when WasteDump returns to zero.
		/// </summary>
		private Color _wasteDialButtonBorderColour;
		public Color WasteDialButtonBorderColour
		{
			get => _wasteDialButtonBorderColour;
			set
			{
				if (_wasteDialButtonBorderColour != value)
				{
					_wasteDialButtonBorderColour = value;
					OnPropertyChanged();
				}
			}
		}

		/////// PAGE STUFF /////////
		private int _heatersFillButtonPosition;
		/// <summary>
		/// Slot 0 or 1 for the fill or tank heater button, always the opposite of
		/// LevelAlertsButtonPosition as set by TankHeatersFitted. Notifies on every set, even an
		/// unchanged one.
		/// </summary>
		public int HeatersFillButtonPosition
		{
			get => _heatersFillButtonPosition;
			set
			{
				_heatersFillButtonPosition = value;
				OnPropertyChanged();
			}
		}

		private int _levelAlertsButtonPosition;
		public int LevelAlertsButtonPosition
		{
			get => _levelAlertsButtonPosition;
			set
			{
				_levelAlertsButtonPosition = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Grid column of the fresh dial: 1, the centre, when fresh is the only tank; 0, the left,
		/// when both tanks show. Set by TanksEnabled.
		/// </summary>
		private int _freshDialGrid;
		public int FreshDialGrid
		{
			get { return _freshDialGrid; }
			set
			{
				if (_freshDialGrid != value)
				{
					_freshDialGrid = value;
					OnPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Grid column of the waste dial: 1 when waste is the only tank, 2 when both tanks show.
		/// </summary>
		private int _wasteDialGrid;
		public int WasteDialGrid
		{
			get { return _wasteDialGrid; }
			set
			{
				if (_wasteDialGrid != value)
				{
					_wasteDialGrid = value;
					OnPropertyChanged();
				}
			}
		}

		//messing about
		private bool _whyIsthisNotWorking;
		/// <summary>
		/// True when the fill or heater button takes the first slot, false when the alerts button
		/// does. TankHeatersFitted sets it together with the two positions.
		/// </summary>
		public bool WhyIsthisNotWorking
		{
			get { return _whyIsthisNotWorking; }
			set
			{
				_whyIsthisNotWorking = value;
				OnPropertyChanged();
			}
		}
		private bool _wasteDialIsVisible;
		public bool WasteDialIsVisible
		{
			get { return _wasteDialIsVisible; }
			set
			{
				if (_wasteDialIsVisible!= value)
				{
					_wasteDialIsVisible = value;
					OnPropertyChanged();
				}
			}
		}

		private bool _wasteDialIsVisibleText;
		public bool WasteDialIsVisibleText
		{
			get { return _wasteDialIsVisibleText; }
			set
			{
				if (_wasteDialIsVisibleText != value)
				{
					_wasteDialIsVisibleText = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Shows the centre label, which names the single tank when only one is enabled; it is
		/// hidden when both dials show their own text.
		/// </summary>
		private bool _middleTextIsVisible;
		public bool MiddleTextIsVisible
		{
			get { return _middleTextIsVisible; }
			set
			{
				if (_middleTextIsVisible != value)
				{
					_middleTextIsVisible = value;
					OnPropertyChanged();
				}
			}
		}

		private bool _freshDialIsVisible;
		public bool FreshDialIsVisible
		{
			get { return _freshDialIsVisible; }
			set
			{
				if (_freshDialIsVisible != value)
				{
					_freshDialIsVisible = value;
					OnPropertyChanged();
				}
			}
		}
		private bool _freshDialIsVisibleText;
		public bool FreshDialIsVisibleText
		{
			get { return _freshDialIsVisibleText; }
			set
			{
				if (_freshDialIsVisibleText != value)
				{
					_freshDialIsVisibleText = value;
					OnPropertyChanged();
				}
			}
		}


		private GridLength _dialCenterGridColumDefinition;
		/// <summary>
		/// Setting the centre column also sets the side columns to the opposite kind: an Auto
		/// centre gives Star sides, and a Star centre gives Auto sides. An absolute width leaves
		/// the sides alone. The side change is announced before the centre's own.
		/// </summary>
		public GridLength DialCenterGridColumDefinition
		{
			get { return _dialCenterGridColumDefinition; }
			set
			{
				_dialCenterGridColumDefinition = value;
				//sides proportional to center 
				if (_dialCenterGridColumDefinition.IsAuto)
					DialSidesGridColumDefinition = GridLength.Star;
				else if (_dialCenterGridColumDefinition.IsStar)
					DialSidesGridColumDefinition = GridLength.Auto;
				OnPropertyChanged();
			}
		}

		private GridLength _dialSidesGridColumDefinition;
		public GridLength DialSidesGridColumDefinition
		{
			get { return _dialSidesGridColumDefinition; }
			set
			{
				_dialSidesGridColumDefinition = value;
				OnPropertyChanged();
			}
		}
		//--------------------------------------------------------------------
		//All these strings are bound for various stuff on the water page
		//
		private string _middleDialText;
		public string MiddleDialText
		{
			get { return _middleDialText; }
			set
			{
				if (_middleDialText != value)
				{
					_middleDialText = value;
					OnPropertyChanged();
				}
			}
		}

		private string _freshDialText;
		/// <summary>
		/// Appends a percent sign to whatever is set, so set it with the bare number: "42" is
		/// stored as "42%".
		/// </summary>
		public string FreshDialText
		{
			get { return _freshDialText; }
			set
			{
				if (_freshDialText != value)
				{
					_freshDialText = value;
					_freshDialText = String.Format(_freshDialText + "%");
					OnPropertyChanged();
				}
			}
		}
		private string _wasteDialText;
		/// <summary>
		/// Same percent formatting as FreshDialText, applied to the waste tank.
		/// </summary>
		public string WasteDialText
		{
			get { return _wasteDialText; }
			set
			{
				if (_wasteDialText != value)
				{
					_wasteDialText = value;
					_wasteDialText = String.Format(_wasteDialText + "%");
					OnPropertyChanged();
				}
			}
		}

		private string _fillButtonText;
		/// <summary>
		/// Label chosen by TankHeatersFitted from VehicleType, either "Fill" or "Tank Heaters".
		/// </summary>
		public string FillButtonText
		{
			get { return _fillButtonText; }
			set
			{
				_fillButtonText = value;
				OnPropertyChanged();
			}
		}
		//--------------------------------------------------------------------------------------
		//Defines the variable in this class from a binded variable in the model
		//this hooks everything up from the model to the presentation part (the page)
		//
		private int _freshWaterLevel;
		/// <summary>
		/// Only a changed level rewrites the dial text, and the text is set and announced before
		/// this property's own notification. For example, 42 gives FreshDialText "42%".
		/// </summary>
		public int FreshWaterLevel
		{
			get { return _freshWaterLevel; }
			set
			{
				if (_freshWaterLevel != value)
				{
					_freshWaterLevel = value;
					FreshDialText = _freshWaterLevel.ToString(); ;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Same pattern as FreshWaterLevel: 7 gives WasteDialText "7%".
		/// </summary>
		private int _wasteWaterLevel;
		public int WasteWaterLevel
		{
			get { return _wasteWaterLevel; }
			set
			{
				if (_wasteWaterLevel != value)
				{
					_wasteWaterLevel = value;
					WasteDialText = _wasteWaterLevel.ToString(); ;
					OnPropertyChanged();
				}
			}
		}

		private int _externalTemperatureLow;
		public int ExternalTemperatureLow
		{
			get { return _externalTemperatureLow; }
			set
			{
				if (_externalTemperatureLow != value)
				{
					_externalTemperatureLow = value;
					OnPropertyChanged();
				}
			}
		}

		private int _externalTemperatureHigh;
		public int ExternalTemperatureHigh
		{
			get { return _externalTemperatureHigh; }
			set
			{
				if (_externalTemperatureHigh != value)
				{
					_externalTemperatureHigh = value;
					OnPropertyChanged();
				}
			}
		}

		private int _internalTemperatureLow;
		public int InternalTemperatureLow
		{
			get { return _internalTemperatureLow; }
			set
			{
				if (_internalTemperatureLow != value)
				{
					_internalTemperatureLow = value;
					OnPropertyChanged();
				}
			}
		}

		private int _internalTemperatureHigh;
		public int InternalTemperatureHigh
		{
			get { return _internalTemperatureHigh; }
			set
			{
				if (_internalTemperatureHigh != value)
				{
					_internalTemperatureHigh = value;
					OnPropertyChanged();
				}
			}
		}

		private int _fillAndHeatersValue;
		/// <summary>
		/// A value of 1 gives the fill button the on colour. Any other value gives it the off
		/// colour and clears the fresh timer flag, while FlashingStateFresh and the fresh dial
		/// border keep their values.
		/// </summary>
		public int FillAndHeatersValue
		{
			get { return _fillAndHeatersValue; }
			set
			{
				if (_fillAndHeatersValue != value)
				{
					_fillAndHeatersValue = value;

					if (_fillAndHeatersValue == 1)
						FillButtonBorderColour = borderColourOn;
					else
					{
						FillButtonBorderColour = borderColourOff;
						OneSecondTimerIsRunningFresh = false;		//when tank heaters OFF, don't worry about fresh dial flashing
					}
					OnPropertyChanged();
				}
			}
		}

		private int _fillProgress;
		/// <summary>
		/// Only a type 0 vehicle reacts. Zero clears both fresh flags and resets the dial border;
		/// any other value, such as 35, sets both flags. For other vehicle types the value is
		/// stored without touching the flags and without a notification.
		/// </summary>
		public int FillProgress
		{
			get { return _fillProgress; }
			set
			{
				if (_fillProgress != value)
				{
					_fillProgress = value;

					if( VehicleType == 0)									//vehicle with pump
					{
						if (_fillProgress == 0)
						{
							FlashingStateFresh = false;
							OneSecondTimerIsRunningFresh = false;			//stop/start the flashing
							FreshDialButtonBorderColour = borderColourOff;	//and set back to off colour
						}
						else
						{
							FlashingStateFresh = true;						//turn flash on/off now!
							OneSecondTimerIsRunningFresh = true;			//and start timer to keep flashing!
						}
						OnPropertyChanged();
					}
				}
			}
		}

		private int _tankHeatersFitted;
		/// <summary>
		/// Reads VehicleType and TanksEnabled, so set those first. Changing either of them later
		/// does not redo the label or the button layout until this property is set again. Notifies
		/// on every set.
		/// </summary>
		public int TankHeatersFitted
		{
			get { return _tankHeatersFitted; }
			set
			{
				_tankHeatersFitted = value;
				// Types 0 and 3 get "Fill", and types 1, 2, 4 and 5 get "Tank Heaters". Any other
				// type leaves the previous label in place.
				if (VehicleType == 0 || VehicleType == 3)
					FillButtonText = "Fill";
				else if (VehicleType == 1 || VehicleType == 2 || VehicleType == 4 || VehicleType == 5)
					FillButtonText = "Tank Heaters";

				//VERY important button layout settings!!!!
				//For vehicles with engine water heaters, the layout is:
				// 1  2
				// 3  4
				//1. Fill (or tank heaters for motorhomes)
				//2. Temperature button
				//3. Engine heater boost
				//4. Alerts Button
				//
				//For vehicles WITHOUT engine water heaters, the layout is:
				// 1
				// 2  3
				//1. Fill (or tank heaters for motorhomes)
				//2. Temperature button
				//3. Alerts Button
				if (VehicleType == 0 && TankHeatersFitted > 0 || 
					VehicleType == 3 && TankHeatersFitted > 0       ||
					VehicleType == 0 && TanksEnabled > 0            ||
					VehicleType == 3 && TanksEnabled > 0        

					)
				{
					// && binds tighter than ||, so each line of the condition above is one
					// type-and-count pair. Types 0 and 3 land here with heaters fitted or any tank
					// enabled; for example, type 3 with no heaters and TanksEnabled 2 puts the
					// fill button first.
					HeatersFillButtonPosition = 0;
					LevelAlertsButtonPosition = 1;
					WhyIsthisNotWorking = true;
				}
				else if (
					VehicleType == 1 && TankHeatersFitted > 0	||
					VehicleType == 2 && TankHeatersFitted > 0	||
					VehicleType == 4 && TankHeatersFitted > 0	||
					VehicleType == 5 && TankHeatersFitted > 0 
					)
				{
					// Types 1, 2, 4 and 5 need heaters fitted to land here; TanksEnabled is not
					// consulted for them.
					HeatersFillButtonPosition = 0;
					LevelAlertsButtonPosition = 1;
					WhyIsthisNotWorking = true;
				}
				else
				{
					// Every other case lands here, for example type 1 with no heaters or an
					// unlisted type. The alerts button goes to slot 0 and the fill button to slot
					// 1.
					LevelAlertsButtonPosition = 0;
					HeatersFillButtonPosition = 1;
					WhyIsthisNotWorking = false;
				}



				OnPropertyChanged();
			}
		}

		private int _tanksEnabled;
		/// <summary>
		/// Chooses the dial layout: 1 shows fresh only, 2 waste only, 3 both. Any other value, such
		/// as 0, leaves the dials as they were but still notifies. The button layout from
		/// TankHeatersFitted is not recomputed here.
		/// </summary>
		public int TanksEnabled
		{
			get { return _tanksEnabled; }
			set
			{
				_tanksEnabled = value;
				//if only fresh is enabled
				if (_tanksEnabled == 1)
				{
					// A Star centre column makes the side columns Auto, so the single dial in
					// column 1 takes the spare width.
					DialCenterGridColumDefinition = GridLength.Star;
					FreshDialGrid = 1;
					FreshDialIsVisible = true;
					FreshDialIsVisibleText = false;
					WasteDialIsVisible = false;
					WasteDialIsVisibleText = false;
					MiddleTextIsVisible = true;
					MiddleDialText = "FRESH";
				}
				//if ONLY waste is enabled
				else if (_tanksEnabled == 2)
				{
					DialCenterGridColumDefinition = GridLength.Star;
					WasteDialGrid = 1;
					FreshDialIsVisible = false;
					FreshDialIsVisibleText = false;
					WasteDialIsVisible = true;
					WasteDialIsVisibleText = false;
					MiddleTextIsVisible = true;
					MiddleDialText = "WASTE";
				}
				//if BOTH fresh and waste are enabled
				else if (_tanksEnabled == 3)
				{
					// An Auto centre makes the sides Star, sharing the width between the fresh
					// dial in column 0 and the waste dial in column 2.
					DialCenterGridColumDefinition = GridLength.Auto;
					FreshDialGrid = 0;
					WasteDialGrid = 2;
					FreshDialIsVisible = true;
					FreshDialIsVisibleText = true;
					WasteDialIsVisible = true;
					WasteDialIsVisibleText = true;
					MiddleTextIsVisible = false;
				}
				OnPropertyChanged();
			}
		}

		private int _freshDump;
		/// <summary>
		/// Only stored and announced; unlike WasteDump, it sets no flashing flags.
		/// </summary>
		public int FreshDump
		{
			get { return _freshDump; }
			set
			{
				if (_freshDump != value)
				{
					_freshDump = value;
					OnPropertyChanged();
				}
			}
		}

		private int _wasteDump;
		/// <summary>
		/// Any non-zero value sets both waste flash flags. Zero clears them and resets the waste
		/// border. The notification sits outside the equality check, so every set is announced.
		/// </summary>
		public int WasteDump
		{
			get { return _wasteDump; }
			set
			{
				if (_wasteDump != value)
				{
					_wasteDump = value;

					//flash waste dial
					if (_wasteDump == 0)									//if waste dump has finished
					{
						FlashingStateWaste = false;						//turn flash OFF now!
						OneSecondTimerIsRunningWaste = false;			//and stop timer
						WasteDialButtonBorderColour = borderColourOff;	//and set back to off colour
					}
					else
					{
						FlashingStateWaste = true;						//turn flash on/off now!
						OneSecondTimerIsRunningWaste = true;			//and start timer to keep flashing!
					}
				}
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// Read by FillProgress and TankHeatersFitted when those are set. A later change here does
		/// not re-apply their results. Notifies on every set.
		/// </summary>
		private int _vehicleType;
		public int VehicleType
		{
			get { return _vehicleType; }
			set
			{
				_vehicleType = value;
				OnPropertyChanged();
			}
		}
		private int _heaterBoost;
		public int HeaterBoost
		{
			get { return _heaterBoost; }
			set
			{
				if (_heaterBoost != value)
				{
					_heaterBoost = value;
					OnPropertyChanged();   
				}
			}
		}

		private int _levelAlertsValue;
		/// <summary>
		/// Zero means alerts are off; any other value gives the alerts button the on colour.
		/// </summary>
		public int LevelAlertsValue
		{
			get { return _levelAlertsValue; }
			set
			{
				if (_levelAlertsValue != value)
				{
					_levelAlertsValue = value;

					if (_levelAlertsValue == 0)
						LevelAlertsButtonBorderColour = borderColourOff;
					else
						LevelAlertsButtonBorderColour = borderColourOn;
					OnPropertyChanged();
				}
			}
		}

		private int _frostAlertsValue;
		/// <summary>
		/// Stored and announced without changing FrostAlertsButtonBorderColour.
		/// </summary>
		public int FrostAlertsValue
		{
			get { return _frostAlertsValue; }
			set
			{
				if (_frostAlertsValue != value)
				{
					_frostAlertsValue = value;
		          
					OnPropertyChanged();
				}
			}
		}

		//define the fresh tank dial's flashing (preferred over XF behaviours library or custom renderers etc as this way the colour can be controlled
		//first define two local ones, which we define a public version of!
		private bool _flashingStateFresh = false;
		/// <summary>
		/// Starts false. FillProgress sets it together with the fresh timer flag, while
		/// FillAndHeatersValue clears only the timer flag.
		/// </summary>
		public bool FlashingStateFresh
		{
			get { return _flashingStateFresh; }
			set
			{
				if (_flashingStateFresh != value)
				{
					_flashingStateFresh = value;
					OnPropertyChanged();
				}
			}
		}
		private bool _flashingStateWaste = false;
		public bool FlashingStateWaste
		{
			get { return _flashingStateWaste; }
			set
			{
				if (_flashingStateWaste != value)
				{
					_flashingStateWaste = value;
					OnPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Cleared when a type 0 vehicle's fill progress reaches zero, and also whenever
		/// FillAndHeatersValue changes to anything but 1.
		/// </summary>
		private bool _oneSecondTimerIsRunningFresh = false;
		public bool OneSecondTimerIsRunningFresh
		{
			get { return _oneSecondTimerIsRunningFresh; }
			set
			{
				if (_oneSecondTimerIsRunningFresh != value)
				{
					_oneSecondTimerIsRunningFresh = value;
					OnPropertyChanged();
				}
			}
		}
		private bool _oneSecondTimerIsRunningWaste = false;
		public bool OneSecondTimerIsRunningWaste
		{
			get { return _oneSecondTimerIsRunningWaste; }
			set
			{
				if (_oneSecondTimerIsRunningWaste != value)
				{
					_oneSecondTimerIsRunningWaste = value;
					OnPropertyChanged();
				}
			}
		}


		//-------------------------------------------------------------------------------------------------------------
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// CallerMemberName supplies the calling property's name, and ?. skips the call when
			// nothing is subscribed.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
