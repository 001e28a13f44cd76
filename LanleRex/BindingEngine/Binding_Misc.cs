/*
 * Exposes screen layout values, a border colour, loading state and a signal value as bindable
 * properties for pages. Most getters read the matching static value on App each time they are
 * called. Their setters only store the value in a private field of this class and raise a change
 * notification, so a binding that refreshes gets App's current value, not the value just set. Only
 * MarginSize, Loading, AreControlsDisabled and SingalStrength return their own stored field. Every
 * notification goes through OnPropertyChanged, which posts it to the main thread, and setting
 * Loading also sets AreControlsDisabled.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;

namespace LanleRex.BindingEngine
{
    /// <summary>
    /// A page binds to an instance of this class; reads go through to App statics, so every
    /// instance reports the same layout values.
    /// </summary>
    public class Binding_Misc : INotifyPropertyChanged
    {

        /// <summary>
        /// Holds the last value passed to the setter and is used only to decide whether to notify;
        /// the getter never returns it.
        /// </summary>
        private float _defaultButtonSizeMaxWidthWater;
        public float DefaultButtonSizeMaxWidthWater
        {
            get
            {
                // Read fresh from App on every call, so a binding sees whatever App holds at the
                // moment it re-reads.
                return App.DefaultButtonSizeMaxWidthWater;
            }
            set
            {
                // The comparison is against the last value set here, not against App's value.
                // Example: App holds 120 and this field is still 0, so setting 120 raises a
                // notification; setting 120 again raises nothing.
                if (_defaultButtonSizeMaxWidthWater != value)
                {
                    _defaultButtonSizeMaxWidthWater = value;
                    // The name string must match the property name exactly, or bound views will
                    // not re-read this property.
                    OnPropertyChanged("DefaultButtonSizeMaxWidthWater");
                }

            }
        }
        #region 

        /// <summary>
        /// Thickness is compared side by side, so a change to any one of the four sides counts as
        /// different.
        /// </summary>
        private Thickness _LaunchPageTextInsideButtonMargin;
        public Thickness LaunchPageTextInsideButtonMargin
        {
            get
            {
                // A pass-through to App, like the other layout properties; the value given to the
                // setter does not change what this returns.
                return App.LaunchPageTextInsideButtonMargin;
            }
            set
            {
                if (_LaunchPageTextInsideButtonMargin != value)
                {
                    _LaunchPageTextInsideButtonMargin = value;
                    OnPropertyChanged("LaunchPageTextInsideButtonMargin");
                }

            }
        }
        #endregion 

        private float _textSizeUnderPowerDials;
        public float TextSizeUnderPowerDials
        {
            get
            {
                // Text size for the power dial labels comes straight from App.
                return App.TextSizeUnderPowerDials;
            }
            set
            {
                if (_textSizeUnderPowerDials != value)
                {
                    _textSizeUnderPowerDials = value;
                    OnPropertyChanged("TextSizeUnderPowerDials");
                }

            }
        }

        #region

        private float _defaultDialButtonsSize;
        public float DefaultDialButtonsSize
        {
            get
            {
                // Reads App.DefaultDialButtonsSize; the setter only triggers views to read it
                // again.
                return App.DefaultDialButtonsSize;
            }
            set
            {
                if (_defaultDialButtonsSize != value)
                {
                    _defaultDialButtonsSize = value;
                    OnPropertyChanged("DefaultDialButtonsSize");
                }
            }
        }

        #endregion
        #region

        private Thickness _marginLaunchPage;
        public Thickness MarginLaunchPage
        {
            get
            {
                // Reads App's lower-case marginLaunchPage field.
                return App.marginLaunchPage;
            }
            set
            {
                if (_marginLaunchPage != value)
                {
                    _marginLaunchPage = value;
                    OnPropertyChanged("MarginLaunchPage");
                }

            }
        }
        #endregion
        private Thickness _marginLaunchPageSWiftLogo;
        public Thickness MarginLaunchPageSWiftLogo
        {
            get
            {
                // Reads App.MarginLaunchPageSWiftLogo on each call.
                return App.MarginLaunchPageSWiftLogo;
            }
            set
            {
                if (_marginLaunchPageSWiftLogo != value)
                {
                    _marginLaunchPageSWiftLogo = value;
                    OnPropertyChanged("MarginLaunchPageSWiftLogo");
                }

            }
        }

        #region

        private Thickness _marginButtonsBottom;
        /// <summary>
        /// The property name begins with a lower-case letter, and bindings and the notification
        /// string must use that exact spelling.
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
                    OnPropertyChanged("marginButtonsBottom");
                }

            }
        }

        #endregion
        #region

        private float _defaultButtonSizeMinimumHeight;
        public float DefaultButtonSizeMinimumHeight
        {
            get
            {
                return App.DefaultButtonSizeMinimumHeight;
            }
            set
            {
                // Float values are compared exactly, so 40f and 40.0001f count as different and
                // raise a notification.
                if (_defaultButtonSizeMinimumHeight != value)
                {
                    _defaultButtonSizeMinimumHeight = value;
                    OnPropertyChanged("DefaultButtonSizeMinimumHeight");
                }
            }
        }

        #endregion
        #region

        private float _defaultButtonSizeMinimumWidthWater;
        public float DefaultButtonSizeMinimumWidthWater
        {
            get
            {
                return App.DefaultButtonSizeMinimumWidthWater;
            }
            set
            {
                if (_defaultButtonSizeMinimumWidthWater != value)
                {
                    _defaultButtonSizeMinimumWidthWater = value;
                    OnPropertyChanged("DefaultButtonSizeMinimumWidthWater");
                }
            }
        }

        #endregion
        #region


        private float _DefaultButtonTextSizes;
        public float DefaultButtonTextSizes
        {
            get
            {
                // Reads App.DefaultButtonTextSizes; the backing field is used only for change
                // detection.
                return App.DefaultButtonTextSizes;
            }
            set
            {
                if (_DefaultButtonTextSizes != value)
                {
                    _DefaultButtonTextSizes = value;
                    OnPropertyChanged("DefaultButtonTextSizes");
                }
            }
        }

        #endregion


        private float _textSizeUnderDials;

        public float TextSizeUnderDials
        {
            get
            {
                // Reads App.TextSizeUnderDials; the getter does not use the backing field.
                return App.TextSizeUnderDials;
            }
            set
            {
                if (_textSizeUnderDials != value)
                {
                    _textSizeUnderDials = value;
                    OnPropertyChanged("TextSizeUnderDials");
                }

            }
        }
        private float _textSizePageTitle;

        public float TextSizePageTitle
        {
            get
            {
                // Page title text size is read from App on each call.
                return App.TextSizePageTitle;
            }
            set
            {
                if (_textSizePageTitle != value)
                {
                    _textSizePageTitle = value;
                    OnPropertyChanged("TextSizePageTitle");
                }

            }
        }

        #region
        private int _pageHomeButtonsSquareShape;

        /// <summary>
        /// Integer shape value; reads the lower-case App.pageHomeButtonsSquareShape.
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
                    OnPropertyChanged("PageHomeButtonsSquareShape");
                }

            }
        }
        private int _pageHomeButtonsSquareShapeSmall;

        public int PageHomeButtonsSquareShapeSmall
        {
            get
            {
                // The small variant reads its own App field, App.pageHomeButtonsSquareShapeSmall.
                return App.pageHomeButtonsSquareShapeSmall;
            }
            set
            {
                if (_pageHomeButtonsSquareShapeSmall != value)
                {
                    _pageHomeButtonsSquareShapeSmall = value;
                    OnPropertyChanged("PageHomeButtonsSquareShapeSmall");
                }

            }
        }

        #endregion
        #region

        private Thickness _marginWaterButtonsBottom;
        public Thickness marginWaterButtonsBottom
        {
            get
            {
                // Reads App.marginWaterButtonsBottom; the public name keeps the lower-case
                // spelling.
                return App.marginWaterButtonsBottom;
            }
            set
            {
                if (_marginWaterButtonsBottom != value)
                {
                    _marginWaterButtonsBottom = value;
                    OnPropertyChanged("marginWaterButtonsBottom");
                }

            }
        }

        #endregion
        #region


        private Thickness _marginDialsConverted;
        public Thickness MarginDialsConverted
        {
            get
            {
                // Reads App.marginDials, which has a different name from this property.
                return App.marginDials;
            }
            set
            {
                if (_marginDialsConverted != value)
                {
                    _marginDialsConverted = value;
                    OnPropertyChanged("MarginDialsConverted");
                }

            }
        }

        #endregion
        #region

        private float _textSizeSmall;
        public float TextSizeSmall
        {
            get
            {
                // The three text sizes each read their own App value.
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


        private float _textSizeMedium;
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
                    OnPropertyChanged("TextSizeMedium");
                }

            }
        }

        private float _textSizeLarge;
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
        #endregion 
        private float _marginSize;
        public float MarginSize
        {
            get
            {
                // Unlike the properties around it, this returns its own field, which is 0 until
                // something sets it.
                return _marginSize;
            }
            set
            {
                if (_marginSize != value)
                {
                    _marginSize = value;
                    OnPropertyChanged("MarginSize");
                }

            }
        }
        #region

        private float _borderWidth;

        public float BorderWidth
        {
            get
            {
                // Reads App.borderWidth.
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
        #endregion
        #region

        private float _borderRadius;
        public float BorderRadius
        {
            get
            {
                // Reads App.borderRadius; BorderRadiusSmall further down reads a separate App
                // value.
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
        #endregion
        #region 
        private float _cornerRadius;
        public float CornerRadius
        {
            get
            {
                // Reads App.cornerRadiusLaunchPage, not a field named after this property.
                return App.cornerRadiusLaunchPage;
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
        #endregion 

        private float _cornerRadiusSmall;
        /// <summary>
        /// The property name begins with a lower-case letter, and bindings must match it.
        /// </summary>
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

        #region

        private float _borderRadiusSmall;
        public float BorderRadiusSmall
        {
            get
            {
                // Reads App.borderRadiusSmall.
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
        #endregion 

        private float _borderWidthSmall;

        public float BorderWidthSmall
        {
            get
            {
                // Reads App.borderWidthSmall.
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

        #region 
        private float _textInsidebuttonsLaunchPage;
        public float TextInsidebuttonsLaunchPage
        {
            get
            {
                // The four launch page properties below each read their own App value.
                return App.TextInsidebuttonsLaunchPage;
            }
            set
            {
                if (_textInsidebuttonsLaunchPage != value)
                {
                    _textInsidebuttonsLaunchPage = value;
                    OnPropertyChanged("TextInsidebuttonsLaunchPage");
                }

            }
        }


        private float _textBelowButtonsLaunchpage;
        public float TextBelowButtonsLaunchpage
        {
            get
            {
                return App.TextBelowButtonsLaunchpage;
            }
            set
            {
                if (_textBelowButtonsLaunchpage != value)
                {
                    _textBelowButtonsLaunchpage = value;
                    OnPropertyChanged("TextBelowButtonsLaunchpage");
                }

            }
        }

        private float _launchPageButtonSpacing;
        public float LaunchPageButtonSpacing
        {
            get
            {
                // Spacing between launch page buttons, read from App.
                return App.LaunchPageButtonSpacing;
            }
            set
            {
                if (_launchPageButtonSpacing != value)
                {
                    _launchPageButtonSpacing = value;
                    OnPropertyChanged("LaunchPageButtonSpacing");
                }

            }
        }

        private float _launchPageButtonHeights;
        public float LaunchPageButtonHeights
        {
            get
            {
                // Button height for the launch page, read from App.
                return App.LaunchPageButtonHeights;
            }
            set
            {
                if (_launchPageButtonHeights != value)
                {
                    _launchPageButtonHeights = value;
                    OnPropertyChanged("LaunchPageButtonHeights");
                }

            }
        }
        #endregion
        #region
        /// <summary>
        /// Starts false, and AreControlsDisabled also starts false, so the two already hold the
        /// same value before Loading has changed.
        /// </summary>
        private bool _loading;

        public bool Loading
        {
            get
            {
                // Returns this class's own state rather than an App value.
                return _loading;
            }
            set
            {
                if (_loading != value)
                {
                    _loading = value;
                    // AreControlsDisabled is always set to the same value as Loading. Setting
                    // Loading to true sets AreControlsDisabled to true and posts both
                    // notifications. Setting Loading to false sets AreControlsDisabled to false,
                    // which posts nothing if it was already false. AreControlsDisabled's
                    // notification is posted before Loading's.
                    AreControlsDisabled = _loading;
                    OnPropertyChanged("Loading");
                }

            }
        }

        #endregion 
        #region

        /// <summary>
        /// The Xamarin.Forms Preserve attribute applies to the field declared below and asks the
        /// linker to keep it.
        /// </summary>
        [Xamarin.Forms.Internals.Preserve(AllMembers=true)]

        private Thickness _loadingIndicatorScreenPosition;
        public Thickness LoadingIndicatorScreenPosition
        {
            get
            {
                // Reads App.LoadingIndicatorScreenPosition; the stored field is never returned.
                return App.LoadingIndicatorScreenPosition;
            }
            set
            {
                // There is no equality check here, so every assignment, even one with the same
                // value, posts a notification and makes bindings re-read App's position.
                _loadingIndicatorScreenPosition = value;
                OnPropertyChanged("LoadingIndicatorScreenPosition");
            }
        }

        #endregion 


        #region

        private bool _areControlsDisabled;
        /// <summary>
        /// Can also be set directly; the next change to Loading overwrites it with the value of
        /// Loading.
        /// </summary>
        public bool AreControlsDisabled
        {
            get
            {
                return _areControlsDisabled;
            }
            set
            {
                if (_areControlsDisabled != value)
                {
                    _areControlsDisabled = value;
                    OnPropertyChanged("AreControlsDisabled");
                }

            }
        }


        /// <summary>
        /// Subscribers receive this event only on the main thread, through the post in
        /// OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private int _singalStrength;
        /// <summary>
        /// Integer with no range check; any value assigned is stored and reported as it is.
        /// </summary>
        public int SingalStrength
        {
            get
            {
                return _singalStrength;
            }
            set
            {
                if (_singalStrength != value)
                {
                    _singalStrength = value;
                    // Notifies only on a real change, so repeated identical readings post nothing.
                    OnPropertyChanged("SingalStrength");
                }

            }
        }

        #endregion 
        #region


        Color borderColour = Color.SlateGray;
        private Color _launchPageBorderColour;
        public Color LaunchPageBorderColour
        {
            get
            {
                // Every read writes SlateGray into App.LaunchPageBorderColour and returns it, so a
                // reader gets SlateGray whatever was passed to the setter.
                var noPropertyHasbeenChanged = Color.SlateGray;
                App.LaunchPageBorderColour = noPropertyHasbeenChanged;
                return noPropertyHasbeenChanged;
            }
            set
            {
                // Colour comparison uses Color's equality, and a differing value only posts a
                // notification.
                if (_launchPageBorderColour != value)
                {
                    _launchPageBorderColour = value;
                    OnPropertyChanged("LaunchPageBorderColour");
                }


            }
        }

        #endregion 



        /// <summary>
        /// Every setter in the class calls this with an explicit property name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Posting makes a setter return before any handler runs, so a setter may be called
            // from a non-UI thread such as a Bluetooth callback. Each call queues its own post, so
            // several quick changes produce several notifications in the order they were posted.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The event is read when the post runs, so handlers subscribed by then receive it;
                // with no subscribers the null-conditional skips the call.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            });
        }
    }
}
