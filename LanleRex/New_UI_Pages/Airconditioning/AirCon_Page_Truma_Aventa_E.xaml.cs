/*
 * Draws two ring dials for the air conditioner and sends its settings over Bluetooth. The left
 * dial shows the target temperature and the right dial shows the fan speed, each as a clockwise
 * run of coloured ticks over a full ring of grey ticks. The shared App binding object supplies the
 * values and the page's BindingContext. The plus, minus, mode and lights handlers change values or
 * send Bluetooth commands, then redraw a dial or restart the shared refresh timer. OnAppearing
 * starts that timer only when Bluetooth is connected, and OnDisappearing and the home button stop
 * it.
 */
using LanleRex.BindingEngine;
using LanleRex.Bluetooth;
using LanleRex.Functions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


//Air conditioning Page

//This Page shows the air conditioner temperature and fan speed and allowes for control

namespace LanleRex.New_UI_Pages.Airconditioning
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AirCon_Page_Truma_Aventa_E : ContentPage
    {
        //Set them up here
        float dialsRadius;
        /// <summary>
        /// Sizes are fractions of dialsRadius: the inner circle radius, the ring stroke width, the
        /// tick stroke width and the label font sizes.
        /// </summary>
        float innerScale = 0.6f;
        float strokeScaleCircle = 0.18f;
        float strokeScaleLines = 0.03f;
        float textScale = 0.4f;
        float textScaleTemperature = 0.32f;

        /// <summary>
        /// Never assigned in this class, so both stay 0 and every tick runs from the dial centre
        /// out to dialsRadius; the black inner circle later hides the inner part.
        /// </summary>
        float Xpos;
        float Ypos;

        /// <summary>
        /// Temperature ticks blend from the start colour to the middle colour and then to the end
        /// colour as the angle grows.
        /// </summary>
        Color colourStartDial1 = Color.White;
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.Red;

        /// <summary>
        /// These hold their value between loop iterations, so ticks between the two blend windows
        /// repeat the last colour computed.
        /// </summary>
        double RDial1; //Red from colourstart when at transition point.
        double GDial1; //Green from colourstart when at transition point.
        double BDial1; //Blue from colourstart when at transition point.

        Color colourStartDial2 = Color.White;
        Color colourMiddleDial2 = Color.DodgerBlue;
        Color colourEndDial2 = Color.Red;

        double RDial2; //Red from colourstart when at transition point.
        double GDial2; //Green from colourstart when at transition point.
        double BDial2; //Blue from colourstart when at transition point.

        /// <summary>
        /// Blend fraction from map.MapValue: 0 gives the first colour of a window and 1 gives the
        /// second.
        /// </summary>
        double distanceDial1;
        double distanceDial2;

        float temperatureValue;
        float fanSpeedValue = 16;

        //Class Binding
        MapRange map = new MapRange();

        public AirCon_Page_Truma_Aventa_E()
        {
            InitializeComponent();

            // To hide the apps navigation bar (needed if no shell is used)
            NavigationPage.SetHasNavigationBar(this, false);

            // The page and its dial handlers all read the same App-level object, so values changed
            // by the buttons or the refresh reach the bindings and the drawing.
            Binding_AirConditioning_Aventa_E airCon = (Xamarin.Forms.Application.Current as App).airConAventaE;
            this.BindingContext = (object)airCon;

            //Loading indicator binding
            Binding_Misc loadingIndicatorBind = (Xamarin.Forms.Application.Current as App).miscBind;
            // Only the activity indicator uses the misc binding, for its Loading flag; the rest of
            // the page binds to airCon.
            loadingIndicator.BindingContext = loadingIndicatorBind;

            // Both canvases read dialsRadius, but only a size change of the temperature canvas
            // sets it; until then it is 0 and the dials draw nothing visible.
            Temperature_Dial.SizeChanged += (sender, e) =>
            {
                // Half the height of the Dials grid, not of the canvas: a 300 high grid gives a
                // radius of 150.
                dialsRadius =(float)Dials.Height / 2;

                // Wider screens use smaller text factors; with radius 150 the labels get 45
                // instead of 48.
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {

                    textScale = (float)0.38;
                    textScaleTemperature = (float)0.3;
                }

                TemperatureLabel.FontSize = dialsRadius * textScaleTemperature;
                FanSpeedLabel.FontSize = dialsRadius * textScaleTemperature;

            };

            fanSpeedValue = airCon.AirconTargetTemp;

        }

        bool isPageShown;

        protected override async void OnAppearing()
        {
            isPageShown = true;
            // The refresh timer is shared through App, so this page must stop it when it is left.
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
            BleCommands ble = (Xamarin.Forms.Application.Current as App).BleCommands;

            // With no Bluetooth connection no data is fetched and the timer is not started.
            if ((Xamarin.Forms.Application.Current as App).isConnectedtoBluetooth)
            {
                // Page data is awaited before the timer starts, so the first refresh comes after
                // the first full read.
                await ble.AirconPageData();
                if (isPageShown) timer.InitializeTimer("airconPage", 12000);
            }

        }

        protected override void OnDisappearing()
        {
            isPageShown = false;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
            timer.StopPageTimer();
        }

        //Temperature Dial Drawing Function
        void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            Binding_AirConditioning_Aventa_E airCon = (Xamarin.Forms.Application.Current as App).airConAventaE;

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Clearing first is needed because every redraw paints the whole dial from scratch.
            canvas.Clear();

            var scale = App.dialScale;

            //Scale depending on screen size
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                // Scales about the canvas centre so the dial shrinks or grows in place.
                canvas.Scale(scale, scale, (float)(info.Width / 2), (float)(info.Height / 2));
            }

            using (var paint = new SKPaint())
            {
                //Variables
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;

                // translate the lines
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);

                // 60 ticks of 6 degrees fill the ring and turn the canvas a full 360, so the
                // coloured loop below starts again at the top.
                for (int angle = 0; angle < 360; angle += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }

            //First dial inner circle - Shows where the target temperature is giving a visual aid
            float temperatureSteps = 16;
            // Target temperature 15 gives no ticks and 31 a full ring. Example: 23 gives step 8,
            // 8/16*360 = 180 degrees, ticks at 0 to 174, 30 ticks. Below 15 the sweep is negative
            // and nothing is drawn; above 31 it passes 360 and ticks draw over earlier ones.
            float temperatureStep = airCon.AirconTargetTemp - 15;
            float fullCircle = 360;
            float sweepAngle = (temperatureStep / temperatureSteps) * fullCircle;

            // Angles are multiples of 6, so the window edges 25 and 165 are never hit: angles 0 to
            // 24 are white, 30 to 54 blend toward blue, 60 to 132 keep the colour from 54, 138 to
            // 162 blend toward red, and 168 onward keep the colour from 162.
            for (int angle2 = 0; angle2 < sweepAngle; angle2 += 6)
            {
                int blendStart1 = 25;
                int blendEnd1 = 55;

                if (angle2 < blendStart1)
                {
                    // Xamarin.Forms colour channels are 0 to 1, so they are scaled by 255 before
                    // the byte cast.
                    RDial1 = colourStartDial1.R * 255;
                    GDial1 = colourStartDial1.G * 255;
                    BDial1 = colourStartDial1.B * 255;
                }

                if (angle2 > blendStart1 && angle2 <= blendEnd1)
                {
                    distanceDial1 = map.MapValue(blendStart1, blendEnd1, 0, 1, angle2);

                    RDial1 = colourStartDial1.R * 255 + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1;
                    GDial1 = colourStartDial1.G * 255 + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1;
                    BDial1 = colourStartDial1.B * 255 + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1;
                }
                int blendStart2 = 135;
                int blendEnd2 = 165;
                if (angle2 > blendStart2 && angle2 <= blendEnd2)
                {
                    distanceDial1 = map.MapValue(blendStart2, blendEnd2, 0, 1, angle2);

                    RDial1 = (colourMiddleDial1.R * 255) + (((colourEndDial1.R) * 255) - (colourMiddleDial1.R * 255)) * distanceDial1;
                    GDial1 = (colourMiddleDial1.G * 255) + (((colourEndDial1.G) * 255) - (colourMiddleDial1.G * 255)) * distanceDial1;
                    BDial1 = (colourMiddleDial1.B * 255) + (((colourEndDial1.B) * 255) - (colourMiddleDial1.B * 255)) * distanceDial1;
                }

                SKShader shader = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                SKPaint paint3 = new SKPaint { Shader = shader };
                paint3.StrokeWidth = dialsRadius * strokeScaleLines;
                paint3.IsAntialias = true;

                // Drawn along the current rotation, so each coloured tick covers the grey tick at
                // the same angle.
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint3);
                paint3.Dispose();
                shader.Dispose();

                canvas.RotateDegrees(6);

            }

            using (var paint2 = new SKPaint())
            {

                //Variables
                paint2.Style = SKPaintStyle.Stroke;
                paint2.Color = Color.SlateGray.ToSKColor();
                paint2.StrokeWidth = dialsRadius * strokeScaleCircle;
                paint2.IsAntialias = true;

                using (var paint4 = new SKPaint())
                {

                    //Variables
                    paint4.Style = SKPaintStyle.Fill;
                    paint4.Color = Color.Black.ToSKColor();
                    paint4.IsAntialias = true;

                    // A stroked ring of width 0.18 radius at 0.6 radius, then a black fill of the
                    // same radius over its inner half and the tick bases. Example: with radius 150
                    // the ring shows from 90 to 103.5 and ticks from 103.5 to 150. Reversing the
                    // order would let the ring's stroke cover the fill.
                    canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint2);
                    canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint4);
                }
            }
        }

        //Fan Speed Dial Drawing Function
        void FanSpeed_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            Binding_AirConditioning_Aventa_E airCon = (Xamarin.Forms.Application.Current as App).airConAventaE;

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();

            var scale = App.dialScale;

            //Scale depending on screen size
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                // Same scaling and grey tick ring as the temperature dial; the 360 degree turn
                // again leaves the canvas pointing up for the coloured ticks.
                canvas.Scale(scale, scale, (float)(info.Width / 2), (float)(info.Height / 2));
            }

            using (var paint = new SKPaint())
            {
                //Variables
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;

                // translate the lines
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);

                for (int angle = 0; angle < 360; angle += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }

            float fanSpeedSteps = 2;
            // Fan speed 3 is drawn like 2, so 2 and 3 both fill the ring. Speed 1 gives 180
            // degrees and 30 ticks, and 0 or less gives none.
            float fanSpeedStep = airCon.AirconFanspeed;

            if(fanSpeedStep == 3)
            {

                fanSpeedStep = 2;

            }

            float fullCircle = 360;
            float sweepAngle = (fanSpeedStep / fanSpeedSteps) * fullCircle;

            // At speed 1 every angle is below 230, so all ticks are white. At speed 2, 234 to 258
            // blend toward blue, 264 to 312 stay at the colour from 258, 318 to 342 blend toward
            // red, and 348 and 354 keep the colour from 342.
            for (int angle2 = 0; angle2 < sweepAngle; angle2 += 6)
            {
                int blendStart1 = 230;
                int blendEnd1 = 260;

                if (angle2 < blendStart1)
                {
                    RDial2 = colourStartDial2.R * 255;
                    GDial2 = colourStartDial2.G * 255;
                    BDial2 = colourStartDial2.B * 255;
                }

                if (angle2 > blendStart1 && angle2 <= blendEnd1)
                {
                    distanceDial2 = map.MapValue(blendStart1, blendEnd1, 0, 1, angle2);

                    RDial2 = colourStartDial2.R * 255 + ((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2;
                    GDial2 = colourStartDial2.G * 255 + ((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2;
                    BDial2 = colourStartDial2.B * 255 + ((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2;
                }

                int blendStart2 = 315;
                int blendEnd2 = 345;
                if (angle2 > blendStart2 && angle2 <= blendEnd2)
                {
                    distanceDial2 = map.MapValue(blendStart2, blendEnd2, 0, 1, angle2);

                    RDial2 = (colourMiddleDial2.R * 255) + (((colourEndDial2.R) * 255) - (colourMiddleDial2.R * 255)) * distanceDial2;
                    GDial2 = (colourMiddleDial2.G * 255) + (((colourEndDial2.G) * 255) - (colourMiddleDial2.G * 255)) * distanceDial2;
                    BDial2 = (colourMiddleDial2.B * 255) + (((colourEndDial2.B) * 255) - (colourMiddleDial2.B * 255)) * distanceDial2;
                }

                SKShader shader = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2));
                SKPaint paint3 = new SKPaint { Shader = shader };
                paint3.StrokeWidth = dialsRadius * strokeScaleLines;
                paint3.IsAntialias = true;

                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint3);
                paint3.Dispose();
                shader.Dispose();

                canvas.RotateDegrees(6);

            }

            //Draw large circle for inner ctriclesection
            using (var paint2 = new SKPaint())
            {

                //Variables
                paint2.Style = SKPaintStyle.Stroke;
                paint2.Color = Color.SlateGray.ToSKColor();
                paint2.StrokeWidth = dialsRadius * strokeScaleCircle;
                paint2.IsAntialias = true;

                using (var paint4 = new SKPaint())
                {

                    //Variables
                    paint4.Style = SKPaintStyle.Fill;
                    paint4.Color = Color.Black.ToSKColor();
                    paint4.IsAntialias = true;

                    // Same ring and black fill as the temperature dial, so both dials look alike
                    // apart from their ticks.
                    canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint2);
                    canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint4);
                }
            }
        }

        // Buttons
        async void Home_Button(object sender, EventArgs e)
        {
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
            // The shared timer is stopped before leaving; navigation pushes a new menu page on the
            // stack.
            timer.StopPageTimer();

            await Navigation.PushAsync(new Menu());
        }

        /// <summary>
        /// Runs for any property change on the label, including text updates from the binding and
        /// the font size set on resize, and redraws the fan dial.
        /// </summary>
        void FanSpeedLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Skips the redraw while the field is still null.
            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        //Temperature dial update
        void TemperatureLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same pattern as the fan label: any change on the temperature label triggers a
            // repaint of the temperature dial.
            Binding_AirConditioning_Aventa_E airCon = (Xamarin.Forms.Application.Current as App).airConAventaE;

            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        //Up and Down buttons
        void TemperatureAdd(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Xamarin.Forms.Application.Current as App).runCommand;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
            Binding_AirConditioning_Aventa_E airCon = (Xamarin.Forms.Application.Current as App).airConAventaE;

            // The refresh timer is stopped before the change, and nothing in this handler starts
            // it again.
            timer.timer.Stop();

            // Changes the shared binding value by one with no bound applied here; the plus and
            // minus images are enabled through IsTemperatureDialButtonsEnabled.
            airCon.AirconTargetTemp = airCon.AirconTargetTemp + 1;

            // Sending is handed to the shared runCommand by command name, so the new value must
            // already be in the binding object.
            runCommand.RunCommand("AirconTemperature", "aircon");

            if (Temperature_Dial != null)
            {
                // Redraws at once from the new target temperature.
                Temperature_Dial.InvalidateSurface();
            }
        }

        void TemperatureMinus(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Xamarin.Forms.Application.Current as App).runCommand;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
            Binding_AirConditioning_Aventa_E airCon= (Xamarin.Forms.Application.Current as App).airConAventaE;

            timer.timer.Stop();

            // Mirrors TemperatureAdd with a step of minus one, then sends the same command and
            // redraws.
            airCon.AirconTargetTemp = airCon.AirconTargetTemp - 1;

            runCommand.RunCommand("AirconTemperature", "aircon");

            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        //Up and Down buttons
        void FanSpeedAdd(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Xamarin.Forms.Application.Current as App).runCommand;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
            Binding_AirConditioning_Aventa_E airCon = (Xamarin.Forms.Application.Current as App).airConAventaE;

            timer.timer.Stop();

            // Raising fan speed from 2 to 3 leaves the drawn ring full, because 3 is drawn as 2.
            airCon.AirconFanspeed = airCon.AirconFanspeed + 1;

            runCommand.RunCommand("AirconFanSpeed", "aircon");

            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        void FanSpeedMinus(object sender, EventArgs e)
        {

            RunCommandButtonTimer runCommand = (Xamarin.Forms.Application.Current as App).runCommand;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
            Binding_AirConditioning_Aventa_E airCon= (Xamarin.Forms.Application.Current as App).airConAventaE;

            timer.timer.Stop();

            // Mirrors FanSpeedAdd with a step of minus one; values of 0 or less draw no coloured
            // ticks.
            airCon.AirconFanspeed = airCon.AirconFanspeed - 1;

            runCommand.RunCommand("AirconFanSpeed", "aircon");

            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        async void OFFButton(object sender, EventArgs e)
        {
            BleCommands ble = (Xamarin.Forms.Application.Current as App).BleCommands;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;

           
            // The mode handlers stop the timer around the Bluetooth write and start it again
            // after. If the awaited call throws, Start is not reached and the timer stays stopped.
            timer.timer.Stop();

            // mode == 0
            await ble.AirconMode(0);
            timer.timer.Start();
        }

        async void COOLButton(object sender, EventArgs e)
        {
            BleCommands ble = (Xamarin.Forms.Application.Current as App).BleCommands;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
        
            timer.timer.Stop();

            // mode == 2
            await ble.AirconMode(2);
            timer.timer.Start();
        }

        async void FANButton(object sender, EventArgs e)
        {
            BleCommands ble = (Xamarin.Forms.Application.Current as App).BleCommands;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
        
            timer.timer.Stop();

            // Fan mode sends code 1.
            await ble.AirconMode(1);
            timer.timer.Start();
        }

        async void AUTOButton(object sender, EventArgs e)
        {
            BleCommands ble = (Xamarin.Forms.Application.Current as App).BleCommands;
            TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
           
            timer.timer.Stop();

            // Auto mode sends code 4.
            await ble.AirconMode(4);
            timer.timer.Start();
        }

        async void LightsPressed(object sender, EventArgs e)
            {
                BleCommands ble = (Xamarin.Forms.Application.Current as App).BleCommands;
                TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;

                Binding_AirConditioning_Aventa_E airCon= (Xamarin.Forms.Application.Current as App).airConAventaE;

                timer.timer.Stop();

                //Switches between off, on and auto depending what state it currently is in.
            if (airCon.AirconLighting == 0)
                {
                    await ble.AirconLighting(1);   
                }

                else if (airCon.AirconLighting == 1)
                {
                    await ble.AirconLighting(2);
                }

                else if (airCon.AirconLighting == 2)
                {
                    await ble.AirconLighting(0);                 
                }

                timer.timer.Start();
            }
        }
    }
