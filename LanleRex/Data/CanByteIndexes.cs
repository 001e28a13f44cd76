/*
 * A shared static store of values read from or sent to the power unit, used as class members
 * rather than through an instance. It holds bytes for outputs, dimmers, heating, fridge and
 * settings, booleans for page switch states, doubles for voltages and currents, ints for warning
 * levels and the serial, and strings for login and notification details. Every field is public,
 * static and writable. Each starts at zero, false or null, and none is assigned in this file.
 */
using System;

namespace LanleRex.Data
{
    public class CanByteIndexes
    {
        // Output Data
        public static byte _switchIndToggleID;
        public static byte _indCpSerial;
       

        /// <summary>
        /// Output values. Some names match members of PsuCommands, such as _pump, but these are
        /// separate fields that can change at run time.
        /// </summary>
        public static byte _indDimmer1;
        public static byte _indDimmer2;
        public static byte _acLimit;
        public static byte _boostHeat;
        public static byte _boostWater;
        public static byte _boostTime;
        public static byte _pump;
        public static byte _batterySel;
        public static byte _lights;
        public static byte _awnLight;
        public static byte _fillHeaters;
        public static byte _egineRunning;
        public static byte _mains;

        /// <summary>
        /// Named like PsuCommands._power but not linked to it; it starts at 0.
        /// </summary>
        public static byte _power;

        //Byte Class values
        public static byte _dim1Status;
        public static byte _dim2Status;
        public static byte _dim1Level;
        public static byte _dim2Level;
        public static byte _btPair;

        public static byte _fillprogressHeaterBoost;
        public static byte _solState;
        public static byte _solOn;

        public static byte _electric;
        public static byte _gas;
        public static byte _heat;
        public static byte _cool;
        public static byte _fridge;
        public static byte _ATC;
        public static byte _enroute;
        public static byte _mod1;


        //CANID 176, for checking updated settings - 176
        public static byte _keyBeep;
        /// <summary>
        /// Settings checked from CAN ID 176. Several share names with PsuCommands members, such as
        /// _keyBeep, _backlightTime and _controlPanelLEDTimeOut.
        /// </summary>
        public static byte _backlightTime;
        public static byte _waterLevelsAlarm;
        public static byte _controlPanelLEDTimeOut;
       public static byte _heaterTankIsFitted;
       public static byte _trackerTriggerMode;
       public static byte _heatingMode;
       
        public static byte _tankModeEnabled;


        //page 173 readings for the settings
        public static byte _electric173;
        /// <summary>
        /// The 173 suffix keeps these apart from the same-named bytes above, so values from the two
        /// sources are held separately.
        /// </summary>
        public static byte _gas173;
        public static byte _heat173;
        public static byte _cool173;
        public static byte _fridge173;
        public static byte _atc173;
        public static byte _enroute173;
        public static byte _mod1_173;



        /// <summary>
        /// Page switch states. As bools they stay false until some code sets them.
        /// </summary>
        public static bool _powerPagePower;
        public static bool _powerPageLeisure;
        public static bool _powerPageVehicle;
        public static bool _powerPageAcLimit;
        public static bool _powerPageLiveData;
        public static bool _powerPageSolarState;
        public static bool _powerPageSolarIsCharging;
        public static bool _powerPageEngineRunning;
        public static bool _powerPageMains;

        public static bool _lightingPageInteriorBool;
        public static bool _lightingPageAwningBool;
        public static bool _lightingPageEntryBool;
        public static bool _lightingPageDim1Bool;
        public static bool _lightingPageDim2Bool;

        /// <summary>
        /// Vehicle and leisure battery voltages as doubles; they stay 0 until set.
        /// </summary>
        public static double _vBattV;
        public static double _lBattV;
        public static double battAmp;             // Total Current (Leisure) Amperage - A
        public static bool battAState;          // Leisure Current Flow (discharging or charging)
        public static double solAmp;               // Solar
        public static double AcAmp;
        /// <summary>
        /// Held as a double rather than a byte, so code that compares it with the byte selection
        /// codes must convert it.
        /// </summary>
        public static double _battSelected;

        public static bool fillHeaters;


        /// <summary>
        /// Heater timer mode and power source flags; more than one can be true at once because
        /// nothing here links them.
        /// </summary>
        public static bool _heaterTimerManualbool;
        public static bool _heaterTimer1DayBool;
        public static bool _heaterTimer7DayBool;
        public static bool _heaterTimerBoostBool;
        public static bool _heatingPowerGasBool;
        public static bool _heatingPowerElectricBool;

        public static bool _waterPagePump;
        public static bool _waterPageTankFill;
        public static bool _waterPageWarning;


        //heating status
        public static bool _humidityLevel;
        /// <summary>
        /// Level flags as bools; they stay false until set.
        /// </summary>
        public static bool _freshWaterLevel;
        public static bool _wasteWaterLevel;

        //Warning Settings
        public static int _warningFrost;
        /// <summary>
        /// Warning levels as ints, 0 until set.
        /// </summary>
        public static int _warningVehicleBattery;
        public static int _warningLeisureBattery;
        public static int _warningFreshWaterLevel;
        public static int _warningWasteWaterLEvel;
        public static int _warningStepBuzzer;
        public static int _warningMainsBuzzer;
        public static int _warningAcAmpsOverCurrent;

        /// <summary>
        /// The PSU serial as an int, separate from the byte _indCpSerial above.
        /// </summary>
        public static int _psuSerial;
        public static bool _externalTemperature;
        public static bool _internalTemperature;
        /// <summary>
        /// Login and notification strings are held in memory as static fields for the app's
        /// lifetime and start as null.
        /// </summary>
        public static string _emailAddressLogin;
        public static string _passwordLogin;
        public static int _trackinglogin;
        public static string _emailAddressNotifications;

    }

}
