/*
 * Runs the fridge screen from shared App objects: the Binding_Fridge context, the Bluetooth
 * command set, the page timer and the button command runner. If Bluetooth is connected when the
 * page appears, it awaits one fridge data load and then starts the "fridgePage" timer. Leaving the
 * page or pressing Home stops that timer. Two SKCanvasViews draw tick dials from FridgeSetting and
 * FridgeTemp, and they repaint when their bound labels change or when plus or minus alters the
 * setting. Both painters share dialsRadius, which the size handler sets, and colour fields that
 * carry over between ticks and paints.
 */
using LanleRex.Bluetooth;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Fridge
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fridge_Page_Dometic : ContentPage
    {
        /// <summary>
        /// Half the Dials grid height, set in the SizeChanged handler; every stroke, circle and
        /// dial font scales from it, so it is 0 until that handler has run.
        /// </summary>
        private float dialsRadius;
        /// <summary>
        /// Start point of every tick in the translated, rotated canvas; each tick runs from here
        /// out to dialsRadius along the x axis.
        /// </summary>
        private float Xpos;
        private float Ypos;

        /// <summary>
        /// Running 0-255 colour channels for the first dial; they keep their value between loop
        /// steps and between paints, so angles outside the blend bands reuse the last colour set.
        /// </summary>
        private double RDial1;
        private double GDial1;
        private double BDial1;

        private double RDial2;
        private double GDial2;
        private double BDial2;

        /// <summary>
        /// Blend fractions from map.MapValue, used to weight the end colour of the current band.
        /// </summary>
        private double distanceDial1;
        private double distanceDial2;

        /// <summary>
        /// Fractions of dialsRadius: inner disc radius, ring stroke, tick stroke and the two label
        /// font sizes.
        /// </summary>
        float innerScale = 0.6f;
        float strokeScaleCircle = 0.18f;
        float strokeScaleLines = 0.03f;
        float textScale = 0.4f;
        float textScaleTemperature = 0.25f;

        /// <summary>
        /// Gradient stops; both later stops of the first dial are DodgerBlue, so its second blend
        /// band gives no visible change.
        /// </summary>
        Color colourStartDial1 = Color.White;
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.DodgerBlue;

        Color colourStartDial2 = Color.DodgerBlue;
        Color colourMiddleDial2 = Color.LawnGreen;
        Color colourEndDial2 = Color.Red;

        MapRange map = new MapRange();

        private bool isPageShown;

        public Fridge_Page_Dometic()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            // Binds to the App-wide fridge object, so the XAML, the plus and minus handlers and
            // both painters all read and write the same instance.
            Binding_Fridge bindingFridge = (Application.Current as App).fridgeBind;
            BindingContext = bindingFridge;

            Binding_Misc bindingMisc = (Application.Current as App).miscBind;
            // Only the activity indicator uses the misc binding, for its Loading flag.
            loadingIndicator.BindingContext = bindingMisc;

            Task.Delay(500);

            Settings_Dial.SizeChanged += (sender, e) =>
            {
                // The radius comes from the whole Dials grid height, not from the canvas that
                // raised the event.
                dialsRadius = (float)Dials.Height / 2;

                // On wide screens the font fractions shrink slightly, and the fields keep the
                // smaller values for every later resize.
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.38f;
                    textScaleTemperature = 0.23f;
                };

                // E.g. a 200-unit-high grid gives radius 100, a 40-unit settings font and a
                // 25-unit temperature font (38 and 23 on wide screens).
                SettingsLabel.FontSize = dialsRadius * textScale;
                TemperatureLabel.FontSize = dialsRadius * textScaleTemperature;
            };

        }

        //Execute on opening the Fridge page
        protected async override void OnAppearing()
        {
            TimerFunction timer = (Application.Current as App).timerFunction;
            BleCommands bluetooth = (Application.Current as App).BleCommands;


            // Without a connection no data is fetched and no timer starts, so the page shows
            // whatever the shared binding already holds.
            isPageShown = true;

            if ((Application.Current as App).isConnectedtoBluetooth == true)
            {
                // Awaited, so the first fetch completes before the periodic refresh is started
                // with 12000.
                await bluetooth.FridgePageData();
                if (isPageShown)
                {
                    timer.InitializeTimer("fridgePage", 12000);
                }
            }
        }

        protected override void OnDisappearing()
        {
            isPageShown = false;
            TimerFunction timer = (Application.Current as App).timerFunction;
            timer.StopPageTimer();
        }

        /// <summary>
        /// Paints the settings dial in three layers: 60 grey ticks round a full circle, then
        /// coloured ticks covering FridgeSetting out of 4, then a slate ring and black disc. The
        /// ring and disc hide the inner part of every tick.
        /// </summary>
        void Settings_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            Binding_Fridge bindingFridge = (Application.Current as App).fridgeBind;

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();

            float dialScale = App.dialScale;

            // On wide screens the whole drawing is scaled by App.dialScale about the canvas
            // centre.
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }

            using (var paintThin = new SKPaint())
            {
                paintThin.Style = SKPaintStyle.Stroke;
                paintThin.Color = SKColors.Gray.WithAlpha(100);
                paintThin.StrokeWidth = dialsRadius * strokeScaleLines;
                paintThin.IsAntialias = true;


                // The origin moves to the centre and the -90 degree turn points the x axis up, so
                // the first tick sits at twelve o'clock and later ticks step clockwise.
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);

                // Sixty 6-degree turns add up to 360, returning the canvas to the twelve o'clock
                // orientation that the value ticks below rely on.
                for (int i = 0; i < 360; i += 6) //span of degrees for background field
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paintThin);
                    canvas.RotateDegrees(6);
                }
            }

            //////// FIRST DIAL /////////

            float maxValue = 4;
            float currentValue = bindingFridge.FridgeSetting;
            float totalDegrees = 360;
            // Angle covered by the value. E.g. setting 3 gives 270, drawing ticks at 0, 6 ... 264
            // (45 ticks). A setting of 0 or less draws none, and above 4 the ticks run past 360
            // over the start.
            float percentage = ((currentValue / maxValue) * totalDegrees);

            for (int i = 0; i < percentage; i += 6)
            {
                // Ticks 0 to 84 are white; 90 itself matches no branch and keeps the previous
                // colour.
                if (i < 90)
                {
                    RDial1 = 255;
                    GDial1 = 255;
                    BDial1 = 255;
                }

                // Ticks 96 to 120 blend from white toward DodgerBlue by distanceDial1; from 126 to
                // 240 no branch applies, so the colour reached at 120 carries on.
                if (i > 90 && i <= 120)
                {
                    distanceDial1 = map.MapValue(90, 120, 0, 1, i);

                    // Xamarin.Forms colour channels are 0-1 doubles, so they are scaled by 255
                    // before blending; the byte cast below truncates the result.
                    RDial1 = colourStartDial1.R * 255 + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1;
                    GDial1 = colourStartDial1.G * 255 + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1;
                    BDial1 = colourStartDial1.B * 255 + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1;
                }

                if (i > 240 && i <= 270)
                {
                    distanceDial1 = map.MapValue(240, 270, 0, 1, i);

                    RDial1 = colourMiddleDial1.R * 255 + ((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1;
                    GDial1 = colourMiddleDial1.G * 255 + ((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1;
                    BDial1 = colourMiddleDial1.B * 255 + ((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1;
                }

                var colour = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1)); //color of actual dial

                SKPaint paintFat = new SKPaint
                {
                    Shader = colour
                };

                paintFat.StrokeWidth = dialsRadius * strokeScaleLines;
                paintFat.IsAntialias = true;

                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paintFat);
                paintFat.Dispose();
                colour.Dispose();
                // Each tick turns the canvas 6 degrees, so a tick's position follows only the loop
                // count.
                canvas.RotateDegrees(6);

            }

            SKPaint paintWheelBorder = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(), //color around circle field of dial
                StrokeWidth = dialsRadius * strokeScaleCircle
            };

            paintWheelBorder.IsAntialias = true;

            SKPaint paintWheelMiddle = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor() //color underneath the diials text
            };

            paintWheelMiddle.IsAntialias = true;

            // Drawn after the ticks, the slate stroke centred on 0.6 of the radius spans about
            // 0.51 to 0.69 of it. The black fill covers everything inside, so only the band from
            // 0.69 to dialsRadius shows ticks.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintWheelBorder);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintWheelMiddle);
            paintWheelBorder.Dispose();
            paintWheelMiddle.Dispose();

        }

        /// <summary>
        /// Paints the temperature dial like Settings_Canvas, but out of a maximum of 6. Ticks are
        /// drawn only above 70 and below 290 degrees, leaving an empty arc around twelve o'clock.
        /// </summary>
        void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            Binding_Fridge bindingFridge = (Application.Current as App).fridgeBind;
            float RevertDrawStart = (Application.Current as App).dialsDrawFromPointZero;

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();

            float dialScale = App.dialScale;

            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }

            using (var paintThin = new SKPaint())
            {
                paintThin.Style = SKPaintStyle.Stroke;
                paintThin.Color = SKColors.Gray.WithAlpha(100);
                paintThin.StrokeWidth = dialsRadius * strokeScaleLines;
                paintThin.IsAntialias = true;

                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);

                // Only ticks 72 to 288 are drawn, but every step still turns the canvas, so
                // positions and the full 360-degree return match the first dial.
                for (int i = 0; i < 360; i += 6) //span of degrees for background field
                {
                    if (i > 70 && i < 290)
                    {
                     canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paintThin);
                    }

                    canvas.RotateDegrees(6);
                }
            }

            //////// SECOND DIAL /////////

            float maxValue = 6;
            float currentValue = bindingFridge.FridgeTemp;
            float totalDegrees = 360;
            // E.g. temperature 3 gives 180, so ticks 72 to 174 are drawn; a value of 1.2 or less
            // reaches no drawable tick.
            float percentage = ((currentValue / maxValue) * totalDegrees);

            for (int i = 0; i < percentage; i += 6)
            {
                if(i > 70 && i < 290)
                {
                    // Ticks 72 to 84 set DodgerBlue, replacing the colour left from the previous
                    // paint; 90 to 126 keep it.
                    if (i < 90)
                    {
                        RDial2 = colourStartDial2.R * 255;
                        GDial2 = colourStartDial2.G * 255;
                        BDial2 = colourStartDial2.B * 255;
                    }

                    // Ticks 132 to 150 blend DodgerBlue to LawnGreen and 216 to 228 blend
                    // LawnGreen to Red; angles between and after the bands keep the last colour.
                    if (i > 130 && i <= 150)
                    {
                        distanceDial2 = map.MapValue(130, 150, 0, 1, i);

                        RDial2 = colourStartDial2.R * 255 + ((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2;
                        GDial2 = colourStartDial2.G * 255 + ((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2;
                        BDial2 = colourStartDial2.B * 255 + ((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2;
                    }

                    if (i > 210 && i <= 230)
                    {
                        distanceDial2 = map.MapValue(210, 230, 0, 1, i);

                        RDial2 = colourMiddleDial2.R * 255 + ((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2;
                        GDial2 = colourMiddleDial2.G * 255 + ((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2;
                        BDial2 = colourMiddleDial2.B * 255 + ((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2;
                    }

                    var colour = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2)); //color of actual dial
    
                    SKPaint paintFat = new SKPaint
                    {
                        Shader = colour
                    };

                    paintFat.StrokeWidth = dialsRadius * strokeScaleLines;
                    paintFat.IsAntialias = true;

                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paintFat);
                    paintFat.Dispose();
                    colour.Dispose();

                }
                // Kept outside the angle check so skipped angles still turn the canvas.
                canvas.RotateDegrees(6);

            }

            SKPaint paintWheelBorder = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(), //color around circle field of dial
                StrokeWidth = dialsRadius * strokeScaleCircle
            };

            paintWheelBorder.IsAntialias = true;

            SKPaint paintWheelMiddle = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor() //color underneath the diials text
            };

            paintWheelMiddle.IsAntialias = true;

            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintWheelBorder);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintWheelMiddle);
            paintWheelBorder.Dispose();
            paintWheelMiddle.Dispose();

        }

        async void Home_Button(Object sender, EventArgs e)
        {
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Stops the refresh before a new Menu page is pushed onto the navigation stack.
            timer.StopPageTimer();

            await Navigation.PushAsync(new Menu());
        }

        /// <summary>
        /// Repaints the settings dial whenever any property of its bound label changes, such as the
        /// text after a new setting arrives. The null check skips this while the canvas field is
        /// unset.
        /// </summary>
        private void SettingsLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Settings_Dial != null)
            {
                    Settings_Dial.InvalidateSurface();         
            }
        }

        /// <summary>
        /// Same repaint trigger for the temperature dial.
        /// </summary>
        private void TemperatureLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Stops the refresh timer, then raises the shared setting by one with no upper bound
        /// applied here. The new value goes to runCommand under "FridgeSettingsButtonValue" and
        /// "fridge", and the dial repaints at once. Unlike the mode buttons, this handler does not
        /// restart the timer.
        /// </summary>
        private void SettingsAdd(object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Fridge bindingFridge = (Application.Current as App).fridgeBind;

            timer.timer.Stop();

            bindingFridge.FridgeSetting = bindingFridge.FridgeSetting + 1;

            runCommand.RunCommand("FridgeSettingsButtonValue", "fridge");

            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Mirror of SettingsAdd that lowers the setting by one with no lower bound applied here; a
        /// value of 0 or less leaves the dial without coloured ticks.
        /// </summary>
        private void Settings1Minus(object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Fridge bindingFridge = (Application.Current as App).fridgeBind;

            timer.timer.Stop();

            bindingFridge.FridgeSetting = bindingFridge.FridgeSetting - 1;

            runCommand.RunCommand("FridgeSettingsButtonValue", "fridge");

            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Pauses the refresh timer around the awaited off command; if the command throws, Start is
        /// never reached and the timer stays stopped.
        /// </summary>
        private async void OFFButton(object sender, System.EventArgs e)
        {
            BleCommands bluetooth = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await bluetooth.FridgeDometicOffButton();
            timer.timer.Start();

            Binding_Fridge bindingFridge = (Application.Current as App).fridgeBind;
        }

        /// <summary>
        /// Same pause, send and restart sequence for auto mode.
        /// </summary>
        private async void AutoButton(object sender, System.EventArgs e)
        {
            BleCommands bluetooth = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await bluetooth.FridgeDometicAutoButton();
            timer.timer.Start();
        }

        /// <summary>
        /// Same pause, send and restart sequence for gas mode.
        /// </summary>
        private async void GasButton(object sender, System.EventArgs e)
        {
            BleCommands bluetooth = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await bluetooth.FridgeDometicGasutton();
            timer.timer.Start();
        }

        /// <summary>
        /// Same pause, send and restart sequence for 12 V mode.
        /// </summary>
        private async void TwelveVButton(object sender, System.EventArgs e)
        {
            BleCommands bluetooth = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await bluetooth.FridgeDometic12VButton();
            timer.timer.Start();
        }

        /// <summary>
        /// Same pause, send and restart sequence for 230 V mode.
        /// </summary>
        private async void TwoThirtyVButton(object sender, System.EventArgs e)
        {
            BleCommands bluetooth = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await bluetooth.FridgeDometic230VButton();
            timer.timer.Start();
        }
    }
}
