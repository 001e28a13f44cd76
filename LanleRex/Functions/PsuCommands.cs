/*
 * Holds the byte codes the app writes to the power unit. These are the read and write command
 * bytes and the values for power outputs, boost and heater modes, heating overrides, heater
 * settings, tracker, tank and panel settings, and fridge modes. Const members are fixed at compile
 * time, while static byte members can be reassigned at run time. Several names share a value
 * (_lights and _interiorLight are both 5, and _power and _setLimitPower both 4), so a value alone
 * does not show which setting it selects.
 */
namespace LanleRex.Functions
{
	public class PsuCommands
	{
		public const byte WriteCommand = 0x03;//3
		public const byte ReadCommand = 0x02; //2
		public const byte BufferValue = 0;

		//Power control[0x34]
		public static byte _pump = 3;
		/// <summary>
		/// The static group from _pump to Mains and the const group from _batterySelect use
		/// different numbers for similar names, for example AwnLight is 3 and _awningLight is 6.
		/// </summary>
		public static byte BatterySel = 2;
		public static byte AwnLight = 3;
		public static byte FillHeaters = 4;
		public static byte EngineRunning = 5;
		public static byte Mains = 6;

		public const byte _batterySelect = 2;

		public const byte _power = 4;
		public const byte _lights = 5;
		public const byte _awningLight = 6;
		public const byte _tankFill_Heaters = 7;
		public const byte _entryLight = 8;
		public const byte _dimmerLight1Power = 9;
		public const byte _dimmerLight2Power = 0x0A;
		public const byte _interiorLight = 0x05;
		public const byte _setLimitPower = 0x04;

		//0x50 boost control
		public const byte _boostWaterOff = 0x00;
		/// <summary>
		/// Boost and heater water modes use the same 0, 1 and 2 scale.
		/// </summary>
		public const byte _boostWaterHot = 0x02;
		public const byte _boostWaterEco = 0x01;



		//0x04 heating settings/ controls                                                                                       
		public const byte _heaterWaterOff = 0x00;
		public const byte _heaterWaterBoost = 0x02;
		public const byte _heaterWaterNormal = 0x01;

		//heating override controls
		public const byte _heatingOverride1Power = 108;
		/// <summary>
		/// Heating override codes are consecutive, from 108 to 110.
		/// </summary>
		public const byte _heatingOverride2Power = 109;
		public const byte _heatingOverrideValuesUpdate = 110;

		//electric heater settings
		public static byte _heaterelectricSetting1KW = 0x01;
		public static byte _heaterelectricSetting2KW = 0x02;
		public static byte _heaterelectricSetting3KW = 0x03;

		// gas temperature sets 
		public static byte _heatereGasSettingOffAlde = 0x00;
		public static byte _heatereGasSettingOnAlde = 0x01;

		//electric temperature setting off
		public static byte _heaterelectricSettingOff = 0x00;
		/// <summary>
		/// Truma gas-on shares 0 with the electric off setting, and the four Truma mix and electric
		/// settings run from 1 to 4.
		/// </summary>
		public static byte _heaterelectricTrumaGasOn = 0x00;
		public static byte _heaterelectricTrumaMix1 = 0x01;
		public static byte _heaterelectricTrumaMix2 = 0x02;
		public static byte _heaterelectricTrumaEL1 = 0x03;
		public static byte _heaterelectricTrumaEL2 = 0x04;


		public static byte _heaterWaterWhale = 0x00;

		//air temp sets
		public static byte _heaterAirWhale = 0x00;

		public static byte _heaterTankIsFitted = 0x01;

		public static byte _heaterTankIsNotFitted = 0x00;

		//CanID173 bytes
		//[5] trigger device settings       
		public static byte _trackerTriggerModeAlarm = 0;
		/// <summary>
		/// Tank modes 1 and 2 add up to 3 for both, so they can be read as bit values.
		/// </summary>
		public static byte _trackerTriggerModeEngine = 1;
		// heating mode                     
		public static byte _heatingModeManual = 0;
		public static byte _heatingModeTimer = 1;
		public static byte _heatingModeApp = 2;
		// tank mode enabled            
		public static byte _tankModeEnabledNone = 0;
		public static byte _tankModeEnabledFresh = 1;
		public static byte _tankModeEnableWaste = 2;
		public static byte _tankModeEnableBoth = 3;



		//CAN ID 173[6] settings controls
		public static byte _keyBeep = 0x00;
		public static byte _backlightTime = 0x01;

		//CAN ID 173 [7] settings controls
		public static byte _waterLevelsAlarmOff = 0x00;
		public static byte _waterLevelsAlarmOn = 1;
		public static byte _controlPanelLEDTimeOut = 0x03;//3;

		//CANID 173 Fridge buttons;
		public static byte _fridgeDometicOFF = 0x00;
		/// <summary>
		/// Fridge modes run from 0 to 4; the frame heater is a separate on or off value.
		/// </summary>
		public static byte _fridgeDometicAuto = 0x01;
		public static byte _fridgeDometicGas = 0x02;
		public static byte _fridgeDometic12V = 0x03;
		public static byte _fridgeDometic230V = 0x04;


		public static byte _fridgeFrameHeaterOn = 0x01;
		public static byte _fridgeFrameHeaterOff = 0x00;
	}
}
