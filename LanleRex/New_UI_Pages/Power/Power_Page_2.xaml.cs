/*
 * Code-behind for the mains page. It binds the page to the app-wide Binding_Power and Binding_Misc
 * objects, draws the AC current and AC limit gauges with SkiaSharp, and turns taps into limit
 * changes and Bluetooth commands. Data reaches the dials one way: a Binding_Power value changes,
 * the bound label or button raises PropertyChanged, and the handler invalidates the matching
 * canvas so its PaintSurface handler redraws from the current values. OnAppearing sends the page's
 * Bluetooth request and starts the shared page timer only when connected, and OnDisappearing and
 * the home button stop that timer. A limit of 4 stands for OFF throughout: the text shows OFF and
 * the limit dial is drawn from that value.
 */
using System;
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using LanleRex.Bluetooth;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Power
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Power_Page_2 : ContentPage
    {
        /// <summary>
        /// Half the Dials grid height, set in the SizeChanged handler. A paint before that handler
        /// runs draws every tick, frame and centre at zero size.
        /// </summary>
        private float dialsRadius;
        /// <summary>
        /// Start point of every tick; after the canvas is translated it is the dial centre. At the
        /// default of 0, each tick runs from the centre out to dialsRadius, and the black middle
        /// circle hides its inner part.
        /// </summary>
        private float Xpos;
        private float Ypos;
        /// <summary>
        /// Fractions of dialsRadius for the inner circle radius, frame stroke, tick stroke and font
        /// size. A radius of 100 gives a frame circle of radius 60 drawn 18 wide, ticks 3 wide, and
        /// text size 32 (30 on wide screens).
        /// </summary>
        private float innerScale = 0.6f;
        private float strokeScaleCircle = 0.18f;
        private float strokeScaleLines = 0.03f;
        private float textScale = 0.32F;
        private double ACLimit;
        private double AcAmp;
        /// <summary>
        /// Colour channels on a 0–255 scale for the tick being drawn. They keep their last value
        /// between loop iterations, so ticks past a blend band reuse the colour of the last blended
        /// tick.
        /// </summary>
        private double RDial1, GDial1, BDial1;
        private double RDial2, GDial2, BDial2;

        /// <summary>
        /// Blend fraction from MapRange for a tick inside a blend band.
        /// </summary>
        private double distanceDial1;
        private double distanceDial2;
        private double distanceDial3;

        /// <summary>
        /// Colour stops for the limit dial: the start colour for the first ticks, a blend to the
        /// middle colour, then a blend to the end colour further round.
        /// </summary>
        private Color colourStartDial1 = Color.White;
        private Color colourMiddleDial1 = Color.DodgerBlue;
        private Color colourEndDial1 = Color.Red;

        /// <summary>
        /// The same three colour stops, used for the current dial.
        /// </summary>
        private Color colourStartDial2 = Color.White;
        private Color colourMiddleDial2 = Color.DodgerBlue;
        private Color colourEndDial2 = Color.Red;

        MapRange map = new MapRange();

        public Power_Page_2()
        {
            InitializeComponent();

            // Hide the navigation bar on this page
            NavigationPage.SetHasNavigationBar(this, false);


            // Assign bindinds - update UI with code behind - look folder - bindingEngine
            Binding_Power powerBinds = (Application.Current as App).powerBind;
            // The page binds to the shared instance held by App rather than its own, so any part
            // of the app that updates App.powerBind updates this page too.
            BindingContext = powerBinds;
            Binding_Misc miscBinds = (Application.Current as App).miscBind;
            // Only the loading indicator binds to Binding_Misc, through its Loading property; the
            // rest of the page uses powerBinds.
            loadingIndicator.BindingContext = miscBinds;

            Task.Delay(1000);

            // Font sizes depend on the dial size, which is known only after layout. Example: a
            // Dials height of 200 gives a radius of 100 and font size 32, or 30 when the screen is
            // wider than App.dialScreenSizeCheck.
            AC_Current_Dial.SizeChanged += (sender, e) =>
            {
                dialsRadius = (float)Dials.Height / 2; // Get half the measurement of the canvas a circle must be drawn in.

                if (App.ScreenWidth > App.dialScreenSizeCheck)
                    textScale = 0.30f;

                ACCurentlabel.FontSize = dialsRadius * textScale;
                ACTEXT.FontSize = dialsRadius * textScale;
            };

            // Update the UI - Labels text, size, etc
            powerBinds.TotalLimitValue = powerBinds.AcLimit;

            if ((powerBinds.AcLimit >= 5f))
            {
                powerBinds.AcAmpText = powerBinds.AcLimit.ToString();
            }
            else
            {
                powerBinds.AcAmpText = "OFF";
            }

            // Redraw both dials so they show the limit and current values present when the page is
            // built.
            if (AC_Current_Dial != null)
            {
                AC_Current_Dial.InvalidateSurface();
            }

            if (Set_Limit_Dial != null)
            {
                Set_Limit_Dial.InvalidateSurface();
            }

        }

        bool isPageShown;

        /// <summary>
        /// async void lets the Bluetooth request be awaited from a lifecycle override. The timer
        /// starts only after PowerPage2 completes, and neither runs when not connected.
        /// OnDisappearing and Home_Button stop this timer again.
        /// </summary>
        protected override async void OnAppearing()
        {
            isPageShown = true;
            TimerFunction _timerFunction = (Application.Current as App).timerFunction;
            BleCommands _bleCommands = (Application.Current as App).BleCommands;
            if ((Application.Current as App).isConnectedtoBluetooth) // Ensure the bluetooth commands are only sent when connected to bluetooth
            {
                await _bleCommands.PowerPage2();

                if (isPageShown) _timerFunction.InitializeTimer("PowerPage2", 12000f);
            }
        }

        protected override void OnDisappearing()
        {
            isPageShown = false;
            // Stop updating the inverter - saving bluetooth
            TimerFunction _timerFunction = (Application.Current as App).timerFunction;
            _timerFunction.StopPageTimer();
        }

        /// <summary>
        /// Paints the AC current gauge in three steps: 60 grey ticks round the full circle, then
        /// one coloured tick per 6 degrees of dialConvert over them, then the frame ring and a
        /// black centre.
        /// </summary>
        private void AC_Current_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            float dialsDrawFromPointZero = (Application.Current as App).dialsDrawFromPointZero;

            // Create bindable object instance
            Binding_Power powerBindClass = (Application.Current as App).powerBind;

            // Create SkiaSharp instances
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Clear any previous drawings before drawing new
            canvas.Clear();

            // Scaling
            float dialScale = App.dialScale;
            // On wide screens the canvas is scaled about its centre before Translate, so the whole
            // dial grows or shrinks about its middle.
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }

            // Create instance of Paint for SKiaSharp
            using (var strokePaint = new SKPaint())
            {
                strokePaint.Style = SKPaintStyle.Stroke;
                strokePaint.Color = SKColors.Gray.WithAlpha(100);
                strokePaint.StrokeWidth = dialsRadius * strokeScaleLines;
                strokePaint.IsAntialias = true;

                // The origin moves to the canvas centre, and the -90 degree turn points the x axis
                // at 12 o'clock, so each tick drawn along x starts at the top and the following
                // ones go clockwise.
                canvas.Translate(info.Width / 2.0f, info.Height / 2.0f);

                canvas.RotateDegrees(-90.0f);

                // 60 rotations of 6 degrees total 360 and bring the canvas back to the 12 o'clock
                // start. The coloured ticks below therefore overlay the grey ones from the same
                // origin.
                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokePaint);
                    canvas.RotateDegrees(6.0f); // Rotate by 360 / 60 where 60 is the total number of lines to be drawn when lines per hour is 1 - 60 lines drawn
                }

            }

            float totalChargingMap = 90.0f; // Map range from X Value
            float CurrentChargingMap = (float)powerBindClass.AcCurrent; // Input value to map from the total charge range
            float totalMap = 360.0f; // Range to map too from the total charge range
            // Maps 0–90 onto 0–360 degrees. For example, a current of 45 gives 180, so coloured
            // ticks at 0, 6 … 174 (30 ticks) fill the right half. Values above 90 give more than
            // 360, and the ticks wrap round the circle again.
            float dialConvert = (CurrentChargingMap / totalChargingMap) * totalMap;

            // Charging colour dial
            for (int i = 0; i < dialConvert; i += 6)
            {
                int startColour = 35;
                int midColour = 55;
                // Because i steps by 6 it never equals 35. The bands are therefore: 0–30 start
                // colour, 36–54 blend to the middle colour, 276–288 blend to the end colour. Ticks
                // 60–270 and 294 upward keep the previous colour.
                if (i < startColour)
                {
                    RDial2 = colourStartDial2.R * 255;
                    GDial2 = colourStartDial2.G * 255;
                    BDial2 = colourStartDial2.B * 255;
                }

                if ((i > startColour) && (i <= midColour))
                {
                    // MapRange turns i inside 35–55 into a blend fraction. Xamarin colour channels
                    // run 0–1, so each is scaled by 255 and moved that fraction of the way toward
                    // the middle colour.
                    distanceDial2 = map.MapValue(startColour, midColour, 0, 1.0, i);

                    RDial2 = colourStartDial2.R * 255 + ((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2;
                    GDial2 = colourStartDial2.G * 255 + ((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2;
                    BDial2 = colourStartDial2.B * 255 + ((colourMiddleDial1.B * 255) - (colourStartDial2.B * 255)) * distanceDial2;
                }

                int midColourEnd = 270;
                int endColourEnd = 290;
                if ((i > midColourEnd) && (i <= endColourEnd))
                {
                    distanceDial2 = map.MapValue(midColourEnd, endColourEnd, 0, 1.0, i);

                    RDial2 = colourMiddleDial2.R * 255 + ((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2;
                    GDial2 = colourMiddleDial2.G * 255 + ((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2;
                    BDial2 = colourMiddleDial2.B * 255 + ((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2;
                }

                // The double channels are cast to byte, which drops the fractional part.
                SKShader ShaderDial2 = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2));

                SKPaint strokePaint = new SKPaint
                {
                    Shader = ShaderDial2
                };
                strokePaint.StrokeWidth = dialsRadius * strokeScaleLines;
                strokePaint.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokePaint);
                strokePaint.Dispose();
                ShaderDial2.Dispose();
                canvas.RotateDegrees(6.0f);

            }

            // The frame colour comes from the binding, so the ring can change colour separately
            // from the ticks.
            SKPaint frameDial = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = powerBindClass.AcCurrentFrameDialColour.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle
            };
            frameDial.IsAntialias = true;

            SKPaint middleDial = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor()
            };
            middleDial.IsAntialias = true;

            // The frame is drawn first and the black fill second at the same radius. The fill
            // covers the inner half of the frame stroke and the inner ends of the ticks, leaving
            // the outer ring and the tick ends visible.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, frameDial);      //Frame of the dial
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, middleDial);     // Cover of lines in the middle
            frameDial.Dispose();
            middleDial.Dispose();
        }

        /// <summary>
        /// Paints the limit gauge the same way as the current gauge, but maps AcLimit from
        /// dialsDrawFromPointZero–16 onto 0–360 degrees. A limit equal to dialsDrawFromPointZero
        /// draws no coloured ticks, and a limit of 16 fills the circle.
        /// </summary>
        private void Set_Limit_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            float dialsDrawFromPointZero = (Application.Current as App).dialsDrawFromPointZero;

            // Create bindable object instance
            Binding_Power powerBindClass = (Application.Current as App).powerBind;

            // Create SkiaSharp instances
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Clear any previous drawings before drawing new
            canvas.Clear();

            // Scaling
            float dialScale = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }

            // Create instance of Paint for SKiaSharp
            using (var strokePaint = new SKPaint())
            {
                strokePaint.Style = SKPaintStyle.Stroke;
                strokePaint.Color = SKColors.Gray.WithAlpha(100);
                strokePaint.StrokeWidth = dialsRadius * strokeScaleLines;
                strokePaint.IsAntialias = true;

                canvas.Translate(info.Width / 2.0f, info.Height / 2.0f);

                canvas.RotateDegrees(-90.0f);

                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokePaint);
                    canvas.RotateDegrees(6.0f); // Rotate by 360 / 60 where 60 is the total number of lines to be drawn when lines per hour is 1 - 60 lines drawn
                }

            }

            // The same offset is subtracted from both terms, so the offset becomes the empty-dial
            // point. A limit below it gives a negative angle and no coloured ticks.
            float totalChargingMap = 16f - dialsDrawFromPointZero; // Map range from X Value
            float CurrentChargingMap = (float)powerBindClass.AcLimit - dialsDrawFromPointZero; // Input value to map from the total charge range
            float totalMap = 360.0f; // Range to map too from the total charge range
            float dialConvert = (CurrentChargingMap / totalChargingMap) * totalMap;

            // Charging colour dial
            for (int i = 0; i < dialConvert; i += 6)
            {
                int startColour = 35;
                int midColour = 55;
                if (i < startColour)
                {
                    RDial1 = colourStartDial1.R * 255;
                    GDial1 = colourStartDial1.G * 255;
                    BDial1 = colourStartDial1.B * 255;
                }

                if ((i > startColour) && (i <= midColour))
                {
                    distanceDial1 = map.MapValue(startColour, midColour, 0, 1.0, i);

                    RDial1 = colourStartDial1.R * 255 + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1;
                    GDial1 = colourStartDial1.G * 255 + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1;
                    BDial1 = colourStartDial1.B * 255 + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1;
                }

                int midColourEnd = 270;
                int endColourEnd = 290;
                if ((i > midColourEnd) && (i <= endColourEnd))
                {
                    distanceDial1 = map.MapValue(midColourEnd, endColourEnd, 0, 1.0, i);

                    RDial1 = colourMiddleDial1.R * 255 + ((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1;
                    GDial1 = colourMiddleDial1.G * 255 + ((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1;
                    BDial1 = colourMiddleDial1.B * 255 + ((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1;
                }

                SKShader ShaderDial1 = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));

                SKPaint strokePaint = new SKPaint
                {
                    Shader = ShaderDial1
                };
                strokePaint.StrokeWidth = dialsRadius * strokeScaleLines;
                strokePaint.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokePaint);
                strokePaint.Dispose();
                ShaderDial1.Dispose();
                canvas.RotateDegrees(6.0f);

            }

            SKPaint frameDial = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = powerBindClass.AcLimitFrameDialColour.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle
            };
            frameDial.IsAntialias = true;

            SKPaint middleDial = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor()
            };
            middleDial.IsAntialias = true;

            canvas.DrawCircle(0, 0, dialsRadius * innerScale, frameDial);      //Frame of the dial
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, middleDial);     // Cover of lines in the middle
            frameDial.Dispose();
            middleDial.Dispose();

        }     

        /// <summary>
        /// Stops the shared page timer, then pushes Menu onto the navigation stack; this page stays
        /// on the stack beneath it.
        /// </summary>
        private async void Home_Button(object sender, EventArgs e)
        {

        // Stop updating the inverter - saving bluetooth
        (Application.Current as App).timerFunction.StopPageTimer();


            // Create instance of the menu page
            Menu HomePage = new Menu();

            // Navigate to the menu page
            await Navigation.PushAsync(HomePage);

        }

        /// <summary>
        /// Pushes Power_Page_1 and then removes this page, so moving between power pages does not
        /// grow the navigation stack.
        /// </summary>
        private async void Next_Page(object sender, EventArgs e)
        {
            // Create instance of the first power page
            Power_Page_1 powerpage = new Power_Page_1();

            // Navigate to the first power page
            await Navigation.PushAsync(powerpage);

            Navigation.RemovePage(this);
        }

        /// <summary>
        /// Runs on any property change of the current label, including the bound text and the font
        /// size set after layout, and redraws the current dial from the binding values.
        /// </summary>
        private void ACCurrent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Binding_Power powerBindClass = (Application.Current as App).powerBind;
            AcAmp = powerBindClass.AcCurrent;

            if (AC_Current_Dial != null)
            {
                AC_Current_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Toggles the limit. When marked off and held at 4, it restores AcLimitTemp, shows that
        /// value and sends power-on. When marked on, it sends power-off first, then sets the limit
        /// to 4 and shows OFF. When marked off with any other limit, only the redraw runs.
        /// </summary>
        private async void ACTEXT_Pressed(object sender, EventArgs e)
        {
            // Create instance of binding engine
            Binding_Power powerBind = (Application.Current as App).powerBind;

            // Create instance of the bluetooth commands
            BleCommands _bleCommands = (Application.Current as App).BleCommands;

            // Create instance of the timer being used to created in App
            TimerFunction _timerFunction = (Application.Current as App).timerFunction;

            // Call the write button timer from the app
            Data.ReadWriteArrays _writeToArray = (Application.Current as App).writeToArray;

            if (powerBind.IsACLimitOFF == true && powerBind.AcLimit == 4f) // Turn on = true
            {
                // Do not allow the button to be pressed until the next binding to reset the true/false update of the string after two taps
                // Send bluetooth

                powerBind.AcLimit = powerBind.AcLimitTemp;
                powerBind.AcAmpText = powerBind.AcLimit.ToString();

                await _bleCommands.PowerACLimitPowerOn();
            }
            else if (powerBind.IsACLimitOFF == false) // Turn off = false
            {
                await _bleCommands.PowerACLimitPowerOff();

                powerBind.AcLimit = 4;
                powerBind.AcAmpText = "OFF";
            }
            
            if (Set_Limit_Dial != null)
            {
                Set_Limit_Dial.InvalidateSurface();
            }
        }     

        /// <summary>
        /// Runs on any property change of the limit button, such as a new AcAmpText from the
        /// binding, and redraws the limit dial.
        /// </summary>
        private void ACTEXT_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Create instance of class
            Binding_Power powerBind = (Application.Current as App).powerBind;

            if (Set_Limit_Dial != null)
            {
                Set_Limit_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Lowers the limit by one, stops the shared page timer and hands the PowerACLimit command
        /// to the shared RunCommandButtonTimer. The dial is invalidated before the text changes;
        /// the text change then redraws it again through ACTEXT_PropertyChanged.
        /// </summary>
        private void SetLimitMinusTap(object sender, EventArgs e)
        {
            // Create instance of the button timer being used to created in App
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;

            // Create instance of the bluetooth commands
            BleCommands _bleCommands = (Application.Current as App).BleCommands;

            // Create instance of the timer being used to created in App
            TimerFunction _timerFunction = (Application.Current as App).timerFunction;

            // Create instance of class
            Binding_Power powerBind = (Application.Current as App).powerBind;

            powerBind.AcLimit -= 1;

            _timerFunction.timer.Stop();
            runCommand.RunCommand("PowerACLimit", "power");

            if (Set_Limit_Dial != null)
            {
                Set_Limit_Dial.InvalidateSurface();
            }

            // A limit strictly above 4 shows the number and 4 or less shows OFF: stepping down
            // from 5 gives 4 and shows OFF.
            if (powerBind.AcLimit > 4)
            {
                powerBind.AcAmpText = powerBind.AcLimit.ToString();
            }
            else
            {
                powerBind.AcAmpText = "OFF";
            }

        }

        /// <summary>
        /// Same steps as SetLimitMinusTap but raises the limit by one; stepping up from 4 to 5
        /// replaces OFF with 5.
        /// </summary>
        private void SetLimitAddTap(object sender, EventArgs e)
        {
            // Create instance of the button timer being used to created in App
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;

            // Create instance of the bluetooth commands
            BleCommands _bleCommands = (Application.Current as App).BleCommands;

            // Create instance of the timer being used to created in App
            TimerFunction _timerFunction = (Application.Current as App).timerFunction;

            // Create instance of class
            Binding_Power powerBind = (Application.Current as App).powerBind;

            powerBind.AcLimit += 1;

            _timerFunction.timer.Stop();
            runCommand.RunCommand("PowerACLimit", "power");

            if (Set_Limit_Dial != null)
            {
                Set_Limit_Dial.InvalidateSurface();
            }

            if (powerBind.AcLimit > 4)
            {
                powerBind.AcAmpText = powerBind.AcLimit.ToString();
            }
            else
            {
                powerBind.AcAmpText = "OFF";
            }

        }
    }
}
