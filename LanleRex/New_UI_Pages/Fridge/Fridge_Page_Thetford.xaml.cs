/*
 * Drives a fridge page with two SkiaSharp dials and the buttons under them. One dial shows the
 * cooling setting as a full ring on a 0–4 scale, and the other shows the temperature on a 0–6
 * scale inside an arc left open at the top. The constructor binds the page to the app's shared
 * fridge binding. OnAppearing asks for fridge data over Bluetooth and then starts a page timer,
 * and OnDisappearing and the home button stop it. When a centre label's bound text changes, its
 * PropertyChanged handler invalidates the matching canvas, and the paint handler reads the current
 * value from the shared binding. The setting and mode handlers stop the shared timer before they
 * send a command.
 */
using System;
using LanleRex.Bluetooth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Timers;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Plugin.BLE.Abstractions.Contracts;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Plugin.BLE.Abstractions.Exceptions;
using Plugin.BLE.Abstractions.EventArgs;
using Newtonsoft.Json;
using LanleRex.Functions;

namespace LanleRex.New_UI_Pages.Fridge
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fridge_Page_Thetford : ContentPage
    {
        /// <summary>
        /// Each of these is a fraction of dialsRadius: innerScale sizes the black centre disc, the
        /// stroke scales set the ring and tick widths, and the text scales set the centre label
        /// font sizes.
        /// </summary>
        float innerScale = 0.6f;
        float strokeScaleCircle = 0.18f;
        float strokeScaleLines = 0.03f;
        float textScale = 0.4f;
        float textScaleTemperature = 0.25f;

        /// <summary>
        /// dialsRadius is set only in the Settings_Dial SizeChanged handler, so it stays 0 until
        /// the first resize and both dials draw at zero size. Xpos and Ypos give the inner end of
        /// every tick, and each tick runs out along the rotated x axis to dialsRadius.
        /// </summary>
        float dialsRadius;
        float Xpos;
        float Ypos;

        /// <summary>
        /// Colour stops for the settings dial ticks. Xamarin.Forms Color channels run from 0 to 1,
        /// which is why the paint code multiplies each one by 255.
        /// </summary>
        Color colourStartDial1 = Color.White;
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.DodgerBlue;

        Color colourStartDial2 = Color.White;
        Color colourMiddleDial2 = Color.DodgerBlue;
        Color colourEndDial2 = Color.DodgerBlue;
        MapRange map = new MapRange();

        /// <summary>
        /// These hold the current tick colour and are fields, so a tick whose angle lies outside
        /// every colour band keeps the colour of the tick before it.
        /// </summary>
        double RDial1 = new double();
        double GDial1 = new double();
        double BDial1 = new double();

        double RDial2 = new double();
        double GDial2 = new double();
        double BDial2 = new double();

        /// <summary>
        /// Blend factor from map.MapValue, used to weight the step from one colour stop to the
        /// next.
        /// </summary>
        double distanceDial1 = new double();
        double distanceDial2 = new double();

        public Fridge_Page_Thetford()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            BindingEngine.Binding_Fridge bindingFridge = ((App)App.Current).fridgeBind;
            // Both dials and every {Binding} in the XAML read from this one shared fridge binding
            // object.
            BindingContext = bindingFridge;
            BindingEngine.Binding_Misc bindingMisc = ((App)App.Current).miscBind;
            // The activity indicator binds its Loading flag to the misc binding instead of the
            // fridge binding.
            loadingIndicator.BindingContext = bindingMisc;
            Task.Delay(500);

            Settings_Dial.SizeChanged += (sender, e) =>
            {
                // Uses the height of the Dials grid, which holds both canvases, so both dials
                // share one radius. For example, a height of 200 gives a radius of 100.
                dialsRadius = (float)Dials.Height / 2;

                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.38f;
                    textScaleTemperature = 0.23f;
                }

                // With a radius of 100, the labels get font sizes 40 and 25, or 38 and 23 on
                // screens wider than App.dialScreenSizeCheck.
                SettingsLabel.FontSize = dialsRadius * textScale;
                TemperatureLabel.FontSize = dialsRadius * textScaleTemperature;
            };
        }

        bool isPageShown;

        protected async override void OnAppearing()
        {
            isPageShown = true;
            TimerFunction timerfunction = ((App)App.Current).timerFunction;


            BleCommands BleCommands = ((App)App.Current).BleCommands;


            if (((App)App.Current).isConnectedtoBluetooth)
            {

                // The initial data read finishes before the timer starts, so the first timed
                // refresh comes after it. When Bluetooth is not connected, no read is made and no
                // timer is started.
                await BleCommands.FridgePageData();
                if (isPageShown) timerfunction.InitializeTimer("fridgePage", 12000);
            }

        }

        protected override void OnDisappearing()
        {
            isPageShown = false;
            TimerFunction timerfunction = ((App)App.Current).timerFunction;



            timerfunction.StopPageTimer();
        }

        /// <summary>
        /// 
        ///      Fridge settings dial
        /// 
        /// </summary>

        void Settings_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            BindingEngine.Binding_Fridge bindingFridge = ((App)App.Current).fridgeBind;
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();
            float ScaleValue;
            ScaleValue = App.dialScale;

            // On wide screens the whole drawing is scaled by App.dialScale about the canvas
            // centre. This must happen before Translate so the scale pivots on the centre.
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(ScaleValue, ScaleValue, info.Width / 2, info.Height / 2);
            }



            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;

                paint.IsAntialias = true;
                // After Translate and a -90° rotation, a tick at angle 0 points straight up and
                // each positive step turns it clockwise. These transforms persist past the using
                // block. Sixty 6° steps add up to 360°, so the value ticks below start from the
                // top again and land on the gray ticks.
                canvas.Translate(info.Width / 2, info.Height / 2);
                canvas.RotateDegrees(-90f);

                for (int dial = 0; dial < 360; dial += 6)
                {

                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }



            float maxValues = 4;
            float value = bindingFridge.FridgeSetting;
            float max = 360;
            // A setting of 2 gives 2/4 × 360 = 180°, so the loop draws ticks at 0, 6 … 174, which
            // is 30 ticks. A setting of 4 fills the whole ring.
            float angle = (value / maxValues) * max;


            for (int dial = 0; dial < angle; dial += 6)
            {

                // The bands leave gaps at exactly 90° and from 126° to 240°. Ticks there keep the
                // previous colour, which is white at 90° and the middle colour from 126° onward.
                if (dial < 90)
                {
                    RDial1 = 255;
                    GDial1 = 255;
                    BDial1 = 255;
                }

                if (dial > 90 && dial <= 120)
                {
                    distanceDial1 = map.MapValue(90, 120, 0, 1, dial);

                    // Blends from start to middle. With DodgerBlue's red of 30 and a factor of
                    // 0.5, R = 255 + (30 − 255) × 0.5 = 142.5.
                    RDial1 = colourStartDial1.R * 255 + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1;
                    GDial1 = colourStartDial1.G * 255 + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1;
                    BDial1 = colourStartDial1.B * 255 + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1;

                }

                // The middle and end stops are both DodgerBlue, so this band makes no visible
                // change unless those fields change.
                if (dial > 240 && dial <= 270)
                {
                    distanceDial1 = map.MapValue(240, 270, 0, 1, dial);

                    RDial1 = colourMiddleDial1.R * 255 + ((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1;
                    GDial1 = colourMiddleDial1.G * 255 + ((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1;
                    BDial1 = colourMiddleDial1.B * 255 + ((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1;

                }

                // The Byte cast drops the fraction, so 142.5 becomes 142.
                SKColor start = new SKColor((Byte)RDial1, (Byte)GDial1, (Byte)BDial1);

                SKShader skshader;
                skshader = SKShader.CreateColor(
                    start);
                var paint = new SKPaint
                {
                    Shader = skshader,
                };
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;

                // Each value tick is drawn over the gray tick at the same angle, and then the
                // canvas turns 6° for the next one.
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                paint.Dispose();
                skshader.Dispose();

                canvas.RotateDegrees(6);
            }




            var paint3 = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SkiaSharp.Views.Forms.Extensions.ToSKColor(Color.SlateGray),
                StrokeWidth = dialsRadius * strokeScaleCircle,

            };
            paint3.IsAntialias = true;

            var paint4 = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SkiaSharp.Views.Forms.Extensions.ToSKColor(Color.Black),
            };
            paint4.IsAntialias = true;

            // The stroke is centred on the 0.6·R circle and is 0.18·R wide, so it spans 0.51·R to
            // 0.69·R. The black fill drawn after it hides the inner half and the inner part of
            // every tick, leaving a gray ring and a dark centre behind the label.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint3);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint4);
            paint3.Dispose();
            paint4.Dispose();
        }

        /// <summary>
        /// 
        ///      Fridge temperature dial
        /// 
        /// </summary>


        void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            BindingEngine.Binding_Fridge bindingFridge = ((App)App.Current).fridgeBind;
            // Only the dial's gray background ticks and value ticks come from this handler.
            float drawFromPointZero = ((App)App.Current).dialsDrawFromPointZero;
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();
            float ScaleValue;
            ScaleValue = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(ScaleValue, ScaleValue, info.Width / 2, info.Height / 2);
            }



            using (var paint = new SKPaint())
            {

                paint.Style = SKPaintStyle.Stroke;
                paint.Color = SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;
                canvas.Translate(info.Width / 2, info.Height / 2);
                canvas.RotateDegrees(-90f);

                for (int dial = 0; dial < 360; dial += 6)
                {

                    // Only angles from 72° to 288° get a tick, which gives 37 ticks around the
                    // right, bottom and left, with the gap centred on the top.
                    if (dial > 70 && dial < 290)
                    {
                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    }

                    canvas.RotateDegrees(6);
                }
            }


            float maxValues = 6;
            float value = bindingFridge.FridgeTemp;
            float max = 360;
            // A temperature of 3 gives 180°. Steps 0 to 174 run, but only those from 72° up draw,
            // which gives 18 ticks. A value of 1.2 or less gives an angle of 72° or less, so no
            // tick is drawn.
            float angle = (value / maxValues) * max;


            // The canvas rotates on every step, including skipped ones, so the drawn ticks line up
            // with the gray arc.
            for (int dial = 0; dial < angle; dial += 6)
            {
                if (dial > 70 && dial < 290)
                {

                    // In this band only steps 72, 78 and 84 match, which resets the colour to the
                    // start stop. This is why the first drawn tick is white no matter what the
                    // last paint left.
                    if (dial < 90)
                    {
                        RDial2 = colourStartDial2.R * 255;
                        GDial2 = colourStartDial2.G * 255;
                        BDial2 = colourStartDial2.B * 255;
                    }

                    // Steps from 90 to 126 keep the start colour. Steps 132 to 150 blend towards
                    // the middle stop, and 156 to 210 hold what they reached.
                    if (dial > 130 && dial <= 150)
                    {
                        distanceDial2 = map.MapValue(130, 150, 0, 1, dial);

                        RDial2 = colourStartDial2.R * 255 + ((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2;
                        GDial2 = colourStartDial2.G * 255 + ((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2;
                        BDial2 = colourStartDial2.B * 255 + ((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2;

                    }

                    // Steps 216, 222 and 228 blend from the middle stop to the end stop, and later
                    // ticks keep the end colour.
                    if (dial > 210 && dial <= 230)
                    {
                        distanceDial2 = map.MapValue(210, 230, 0, 1, dial);

                        RDial2 = colourMiddleDial2.R * 255 + ((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2;
                        GDial2 = colourMiddleDial2.G * 255 + ((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2;
                        BDial2 = colourMiddleDial2.B * 255 + ((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2;

                    }





                    SKColor start = new SKColor((Byte)RDial2, (Byte)GDial2, (Byte)BDial2);

                    SKShader skshader;
                    skshader = SKShader.CreateColor(
                        start);
                    var paint = new SKPaint
                    {
                        Shader = skshader,
                    };
                    paint.StrokeWidth = dialsRadius * strokeScaleLines;
                    paint.IsAntialias = true;
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    paint.Dispose();
                    skshader.Dispose();
                }
                canvas.RotateDegrees(6);
            }





            var paint3 = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SkiaSharp.Views.Forms.Extensions.ToSKColor(Color.SlateGray),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            paint3.IsAntialias = true;

            var paint4 = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SkiaSharp.Views.Forms.Extensions.ToSKColor(Color.Black),
            };
            paint4.IsAntialias = true;

            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint3);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint4);
            paint3.Dispose();
            paint4.Dispose();
        }

        private async void Home_Button(object sender, EventArgs e)
        {
            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            // Stops the page timer before pushing the menu page onto the navigation stack.
            timerFunction.StopPageTimer();

            await Navigation.PushAsync(new Menu());
        }

        /// <summary>
        /// Fires for any property change on the label, including when its bound text updates, so
        /// every new value repaints the settings dial.
        /// </summary>
        void SettingsLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            BindingEngine.Binding_Lighting dialThemeBind = ((App)App.Current).lightbind;
            BindingEngine.Binding_Lighting lightbind = ((App)App.Current).lightbind;


            // The null check skips the repaint while the canvas field is not yet assigned.
            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }

        void TemperatureLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            BindingEngine.Binding_Lighting dialThemeBind = ((App)App.Current).lightbind;
            BindingEngine.Binding_Lighting lightbind = ((App)App.Current).lightbind;


            // Same guard as the settings label, here for the temperature canvas.
            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        void SettingsAdd(System.Object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = ((App)App.Current).runCommand;

            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            BindingEngine.Binding_Fridge bindingFridge = ((App)App.Current).fridgeBind;


            // The timer is stopped first, and this handler does not start it again.
            timerFunction.timer.Stop();
            // The step is applied to the shared binding before the command is queued. For example,
            // going from 2 to 3 takes the ring from 180° to 270°.
            bindingFridge.FridgeSetting = bindingFridge.FridgeSetting + 1;
            runCommand.RunCommand("FridgeSettingsButtonValue", "fridge");



            // Repaints straight away instead of waiting for the label's text to change.
            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }

        void Settings1Minus(System.Object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = ((App)App.Current).runCommand;

            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            BindingEngine.Binding_Fridge bindingFridge = ((App)App.Current).fridgeBind;

            timerFunction.timer.Stop();
            bindingFridge.FridgeSetting = bindingFridge.FridgeSetting - 1;
            runCommand.RunCommand("FridgeSettingsButtonValue", "fridge");



            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }



        private async void OFFButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = ((App)App.Current).BleCommands;
            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            // The refresh timer stays stopped while the Bluetooth mode command is awaited and
            // starts again only after it completes. If the command throws, Start is not reached.
            timerFunction.timer.Stop();
            await BleCommands.FridgeDometicOffButton();
            timerFunction.timer.Start();
        }

        private async void AutoButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = ((App)App.Current).BleCommands;
            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            timerFunction.timer.Stop();
            await BleCommands.FridgeDometicAutoButton();
            timerFunction.timer.Start();
        }

        private async void GasButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = ((App)App.Current).BleCommands;
            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            timerFunction.timer.Stop();
            await BleCommands.FridgeDometicGasutton();
            timerFunction.timer.Start();
        }

        private async void TwelveVButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = ((App)App.Current).BleCommands;
            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            timerFunction.timer.Stop();
            await BleCommands.FridgeDometic12VButton();
            timerFunction.timer.Start();
        }

        private async void TwoThirtyVButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = ((App)App.Current).BleCommands;
            TimerFunction timerFunction = ((App)App.Current).timerFunction;
            timerFunction.timer.Stop();
            await BleCommands.FridgeDometic230VButton();
            timerFunction.timer.Start();
        }
    }

}
