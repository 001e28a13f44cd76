/*
 * Holds the bindable state for the account and settings page: layout sizes, the user name, vehicle
 * details, the authentication text, the alerts status and the colours of the stat boxes. Several
 * sizes are read from static values on App, so their setters only raise change notifications.
 * UserName, VehicleSerial and AlertsEnabledText pad their text with three leading spaces before
 * storing it. Setting VehicleSerial turns its stat box blue. AlertsEnabled drives the alerts text
 * and box colour, and it asks the GetWebsiteData instance whether a vehicle is selected when
 * alerts are off.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LanleRex.Functions;
using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    public class Binding_Settings : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        private float _deleteButtonSize;
        /// <summary>
        /// DeleteButtonSize returns its own field, unlike the App-backed sizes that follow it. It
        /// stays 0 until something assigns it.
        /// </summary>
        public float DeleteButtonSize
        {
            get => _deleteButtonSize;
            set
            {
                if (_deleteButtonSize != value)
                {
                    _deleteButtonSize = value;
                    OnPropertyChanged();
                }
            }
        }

        private float _textSizePageTitle;
        /// <summary>
        /// The getter reads App.TextSizePageTitle, and the setter writes a field the getter never
        /// returns. Assigning therefore only makes bound views re-read App. The same holds for
        /// SettingsPaggButtonsHeight, DefaultButtonTextSizes and MarginTopandBottom.
        /// </summary>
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

        private float _settingsPaggButtonsHeight;
        public float SettingsPaggButtonsHeight
        {
            get => App.SettingsPaggButtonsHeight;
            set
            {
                if (_settingsPaggButtonsHeight != value)
                {
                    _settingsPaggButtonsHeight = value;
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

        private Thickness _marginTopandBottom;
        public Thickness MarginTopandBottom
        {
            get => App.marginTopandBottom;
            set
            {
                if (_marginTopandBottom != value)
                {
                    _marginTopandBottom = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _userName;
        /// <summary>
        /// The stored value gets three leading spaces: "Bob" becomes "   Bob", and null becomes "
        /// ". The comparison is made against the padded value, so assigning "Bob" again passes the
        /// guard and notifies again. Braces in the name are stored as plain text.
        /// </summary>
        public string UserName
        {
            get => _userName;
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    string myString = "   " + _userName;
                    _userName = myString;
                    
                    OnPropertyChanged();
                }
            }
        }

        private string _vehicleID;
        public string VehicleID
        {
            get => _vehicleID;
            set
            {
                if (_vehicleID != value)
                {
                    _vehicleID = value;

                    OnPropertyChanged();
                }
            }
        }

        private string _vehicleName;
        public string VehicleName
        {
            get => _vehicleName;
            set
            {
                if (_vehicleName != value)
                {
                    _vehicleName = value;

                    OnPropertyChanged();
                }
            }
        }

        private string _vehicleDetailsAll;
        public string VehicleDetailsAll
        {
            get => _vehicleDetailsAll;
            set
            {
                if (_vehicleDetailsAll != value)
                {
                    _vehicleDetailsAll = value;

                    OnPropertyChanged();
                }
            }
        }

        // The Serial number attached to account
        private string _vehicleSerial;
        /// <summary>
        /// The serial is padded the same way as UserName, and every change turns its stat box to
        /// boxColourBlue. No setter in this class turns it gray again.
        /// </summary>
        public string VehicleSerial
        {
            get => _vehicleSerial;
            set
            {
                if (_vehicleSerial != value)
                {
                    _vehicleSerial = value;
                    string myString = String.Format("   " + _vehicleSerial);
                    _vehicleSerial = myString;
                    HighlightedBoxVehicleSerial = boxColourBlue;

                    OnPropertyChanged();
                }
            }
        }

        private string _isAuthenticated;
        /// <summary>
        /// IsAuthenticated holds text rather than a bool. It is stored and shown exactly as given,
        /// without padding.
        /// </summary>
        public string IsAuthenticated
        {
            get => _isAuthenticated;
            set
            {
                if (_isAuthenticated != value)
                {
                    _isAuthenticated = value;

                    OnPropertyChanged();
                }
            }
        }

        private int _buttonHeightScale;
        public int ButtonHeightScale
        {
            get => _buttonHeightScale;
            set
            {
                if (_buttonHeightScale != value)
                {
                    _buttonHeightScale = value;
                    OnPropertyChanged();
                }
            }
        }

        // This boolean controls the visibility of the XLabelPro label for Bluetooth Setting
        private bool _iosBluetoothIconisVisible;
        public bool IosBluetoothIconisVisible
        {
            get => _iosBluetoothIconisVisible;
            set
            {
                if (_iosBluetoothIconisVisible != value)
                {
                    _iosBluetoothIconisVisible = value;
                    OnPropertyChanged();
                }
            }
        }

        // This boolean controls HW alerts
        private bool _alertsEnabled;
        /// <summary>
        /// This setter has no equality guard, so every assignment reapplies the text and colour and
        /// notifies, even when the value is repeated. True gives "ENABLED" with a blue box; false
        /// gives "DISABLED" with a gray box.
        /// </summary>
        public bool AlertsEnabled
        {
            get => _alertsEnabled;
             
            set
            {         
                _alertsEnabled = value;

                if (_alertsEnabled == true)
                {
                    AlertsEnabledText = "ENABLED";
                    HighlightedBoxAlerts = boxColourBlue;

                }
                else
                {
                    AlertsEnabledText = "DISABLED";
                    HighlightedBoxAlerts = boxColourGray;

                    // CheckIfVehicleSelected is called on every false assignment. Worked example,
                    // with no vehicle selected: the text first becomes "   DISABLED", then null is
                    // assigned, and the padding in AlertsEnabledText turns that into "   ". The
                    // box stays gray.
                    if (websiteData.CheckIfVehicleSelected() == false)
                    {
                        AlertsEnabledText = null;
                    }
                }

                OnPropertyChanged();      
            }
        }

        private string _alertsEnabledText;
        public string AlertsEnabledText
        {
            get => _alertsEnabledText;
            set
            {
                // The padding follows the same rules as UserName, including null becoming three
                // spaces. Braces in the value are read as String.Format items.
                if (_alertsEnabledText != value)
                {
                    _alertsEnabledText = value;

                    string myString = String.Format("   " + _alertsEnabledText);
                    _alertsEnabledText = myString;

                    OnPropertyChanged();
                }
            }
        }

        // STAT BOX COLOURS

        public Color boxColourGray = Color.FromHex("6d7277");
        /// <summary>
        /// The gray and blue pair are the stat box colours. AlertsEnabled switches the alerts box
        /// between them, and VehicleSerial uses only the blue.
        /// </summary>
        public Color boxColourBlue = Color.FromHex("217ce8");

        /// <summary>
        /// Each Binding_Settings creates its own GetWebsiteData instance when it is constructed. In
        /// this class, only AlertsEnabled uses it.
        /// </summary>
        private GetWebsiteData websiteData = new GetWebsiteData();


        private Color _highlightedBoxUserName;
        public Color HighlightedBoxUserName
        {
            get => _highlightedBoxUserName;
            set
            {
                if (_highlightedBoxUserName != value)
                {
                    _highlightedBoxUserName = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _highlightedBoxVehicleSerial;
        public Color HighlightedBoxVehicleSerial
        {
            get => _highlightedBoxVehicleSerial;
            set
            {
                if (_highlightedBoxVehicleSerial != value)
                {
                    _highlightedBoxVehicleSerial = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color _highlightedBoxAlerts;
        public Color HighlightedBoxAlerts
        {
            get => _highlightedBoxAlerts;
            set
            {
                if (_highlightedBoxAlerts != value)
                {
                    _highlightedBoxAlerts = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// The property name is filled in by CallerMemberName. No event is raised while there are
        /// no subscribers.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
