/*
 * Drives the radio control screen. The constructor binds the page to the app-wide radio binding
 * object, and a resize handler sizes the volume text from the dial grid. OnAppearing loads radio
 * data over BLE and starts a 12-second page timer, which OnDisappearing and the home button stop.
 * Volume_Canvas draws sixty tick marks around the dial and colours the first of them in proportion
 * to the bound Volume, blending white to blue to red. The tap and press handlers write a volume,
 * command code, mode or preset into the shared radio binding; most stop the refresh timer first,
 * and those that await a BLE call restart it afterwards.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms.PlatformConfiguration;
using LanleRex.Functions;
using LanleRex.BindingEngine;
using LanleRex.Bluetooth;

using Style = SkiaSharp.SKPaintStyle;
using TextAlign = SkiaSharp.SKTextAlign;
using Path = SkiaSharp.SKPath;
using Point = Xamarin.Forms.Point;

namespace LanleRex.New_UI_Pages.Radio {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Radio_Page_1 : ContentPage
    {
        /// <summary>
        /// Half the height of the Dials grid, set in the SizeChanged handler. It stays 0 until the
        /// first layout, and every tick length and stroke width is a fraction of it.
        /// </summary>
        float dialsRadius;
        Color borderColourOn = Color.LightSkyBlue;
        Color borderColourOff = Color.SlateGray;
        /// <summary>
        /// Fractions of dialsRadius for the inner disc radius, the ring stroke width and the tick
        /// stroke width; a radius of 150 gives a 90 disc, a 27 ring stroke and a 4.5 tick stroke.
        /// </summary>
        float innerScale = 0.6f;
        float strokeScaleCircle = 0.18f;
        float strokeScaleLines = 0.03f;


        MapRange map = new MapRange();
        float dialValue;
        /// <summary>
        /// Font size of the volume text as a fraction of dialsRadius, lowered to 0.38 on wide
        /// screens.
        /// </summary>
        float textScale = 0.4f;

        /// <summary>
        /// Gradient stops for the coloured ticks: the start colour is used below 90 degrees, the
        /// middle colour is reached at 120 degrees and the end colour at 270 degrees.
        /// </summary>
        Color colourStartDial1 = Color.White;
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.Red;
        float Xpos;
        float Ypos;
        /// <summary>
        /// Current tick colour as 0-255 channel values; because they persist between loop
        /// iterations, angles that no branch handles reuse the last colour.
        /// </summary>
        double RDial1;
        double GDial1;
        double BDial1;
        double distanceDial1;

        public Radio_Page_1()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            //Allows the page to access global variables
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            // XAML bindings such as Volume and the button border colours resolve against this
            // shared object, so values written there elsewhere show on the page.
            this.BindingContext = radioBind;

            Binding_Misc miscBind = (Application.Current as App).miscBind;
            // The activity indicator binds Loading on a separate shared object, replacing the
            // page's context for that one element.
            loadingIndicator.BindingContext = miscBind;

            Task.Delay(1000);
            // Radius and font depend on the laid-out size, so they are computed on resize; the
            // radius comes from the Dials grid height, so a 300-unit grid gives radius 150 and a
            // font size of 60, or 57 on wide screens.
            Volume_Dial.SizeChanged += (sender, e) => {
                dialsRadius = (float)Dials.Height / 2f;
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.38f;
                }
                OverrideLabel.FontSize = dialsRadius * textScale;
            };
        }

        bool isPageShown;

        protected override async void OnAppearing()
        {
            isPageShown = true;
            // The await below returns control to Xamarin.Forms, so the page appears while
            // RadioPageData is still running.
            TimerFunction timer = (Application.Current as App).timerFunction;
            BleCommands Ble = (Application.Current as App).BleCommands;

            // Without a BLE connection the page neither fetches data nor starts its timer.
            if ((Application.Current as App).isConnectedtoBluetooth)
            {
                // The initial data read is awaited before the timer is started, so periodic
                // refreshes begin only after it finishes.
                await Ble.RadioPageData();
                if (isPageShown) timer.InitializeTimer("radioPage", 12000f);
            }
        }

        protected override void OnDisappearing()
        {
            isPageShown = false;
            (Application.Current as App).timerFunction.StopPageTimer();
        }



        //Volume Dial

        void Volume_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Clear to transparent
            canvas.Clear();

            // On screens wider than the check value the whole drawing is scaled about the canvas
            // centre; this comes before the translate so it applies to everything drawn after it.
            float scale = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(scale, scale, info.Width / 2, info.Height / 2);
            }

            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;
                // Moves the origin to the centre and turns the axes so positive x points up; each
                // tick is drawn along that axis, and the canvas turns 6 degrees between ticks.
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);
                // Sixty 6-degree turns add up to exactly 360 degrees, leaving the canvas back at
                // the upward orientation, so the coloured ticks below start from the same place.
                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }

            float inputA = 30;
            float inputB = radioBind.Volume; //actual
            float OutputB = 360;
            // Maps volume onto degrees with 30 as a full turn: volume 15 gives 180, so the ticks
            // at 0, 6, ..., 174 degrees (30 ticks) are redrawn in colour over the grey ones.
            float currentDialPos = (inputB / inputA) * OutputB;

            for (int i = 0; i < currentDialPos; i += 6)
            {
                //dials have a different colour depending on the angle
                if (i < 90)
                {
                    RDial1 = 255;
                    GDial1 = 255;
                    BDial1 = 255;
                }
                if (i > 90 && i <= 120)
                {
                    // distanceDial1 is the blend fraction: the formulas give the start colour at 0
                    // and the middle colour at 1. Xamarin.Forms colour channels run from 0 to 1,
                    // hence the multiplication by 255.
                    distanceDial1 = map.MapValue(90, 120, 0, 1, i);
                    RDial1 = colourStartDial1.R * 255 + (colourMiddleDial1.R * 255 - colourStartDial1.R * 255) * (distanceDial1);
                    GDial1 = colourStartDial1.G * 255 + (colourMiddleDial1.G * 255 - colourStartDial1.G * 255) * (distanceDial1);
                    BDial1 = colourStartDial1.B * 255 + (colourMiddleDial1.B * 255 - colourStartDial1.B * 255) * (distanceDial1);
                }


                // Ticks from 126 to 240 degrees keep the middle colour set at 120; from here to
                // 270 they blend toward the end colour, and past 270 they stay at it.
                if (i > 240 && i <= 270)
                {
                    distanceDial1 = map.MapValue(240, 270, 0, 1, i);

                    RDial1 = colourMiddleDial1.R * 255 + (colourEndDial1.R * 255 - colourMiddleDial1.R * 255) * (distanceDial1);
                    GDial1 = colourMiddleDial1.G * 255 + (colourEndDial1.G * 255 - colourMiddleDial1.G * 255) * (distanceDial1);
                    BDial1 = colourMiddleDial1.B * 255 + (colourEndDial1.B * 255 - colourMiddleDial1.B * 255) * (distanceDial1);
                }

                SKShader gradient = SKShader.CreateColor(new SKColor(
                    (byte)RDial1,
                    (byte)GDial1,
                    (byte)BDial1));

                var paintR = new SKPaint { Shader = gradient };
                paintR.StrokeWidth = dialsRadius * strokeScaleLines;
                paintR.IsAntialias = true;
                // Each coloured tick is followed by a 6-degree turn, so it lands exactly over the
                // grey tick at the same angle.
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paintR);
                paintR.Dispose();
                gradient.Dispose();
                canvas.RotateDegrees(6);
            }
            var paintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle
            };
            paintCircle.IsAntialias = true;
            var paint2 = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor()
            };
            paint2.IsAntialias = true;
            // Ring and disc share a radius. The stroke straddles the circle, so the black fill
            // drawn second covers the ring's inner half and the inner parts of the ticks, leaving
            // a ring just outside 0.6 of the radius.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintCircle);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint2);
            paintCircle.Dispose();
            paint2.Dispose();
        }
        private async void Home_Button(object sender, EventArgs e)
        {
            (Application.Current as App).timerFunction.StopPageTimer();
            // The page timer is stopped before navigating, so the radio refresh does not carry on
            // under the menu page.
            await Navigation.PushAsync(new Menu());
        }
        /// <summary>
        /// Runs on any property change of the volume button, including its bound Volume text, so
        /// the dial is redrawn whenever the displayed volume changes.
        /// </summary>
        void InsideDialText_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Binding_Heating heaterBind = (Application.Current as App).heaterBind;
            if (heaterBind.BoostHeat >= 5)
            {
                dialValue = heaterBind.BoostHeat;
            }
            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }
        }

        #region ButtonPresses
        void VolumeMinusTap(object sender, EventArgs e)
        {
           
            RunCommandButtonTimer timer_RunCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            // The periodic refresh is paused before the change; nothing in this method starts it
            // again.
            timer.timer.Stop();
            // Steps by one with no range check here; on the dial, a volume of 30 fills the whole
            // circle.
            radioBind.Volume = radioBind.Volume - 1;
            timer_RunCommand.RunCommand("RadioVolume", "radio");

            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }
        }
        void VolumeAddTap(object sender, EventArgs e)
        {
            RunCommandButtonTimer timer_RunCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            timer.timer.Stop();
            radioBind.Volume = radioBind.Volume + 1;
            timer_RunCommand.RunCommand("RadioVolume", "radio");

            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }
        }
        void StationLeftTap(object sender, EventArgs e)
        {
            RunCommandButtonTimer timer_RunCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            timer.timer.Stop();
            // In FM mode (RadioMode 1) seeking down sends code 3, otherwise code 1;
            // StationRightTap uses 4 and 2 the same way.
            if (radioBind.RadioMode == 1)
            {
                radioBind.LastCommand = 3;
            }
            else
            {
                radioBind.LastCommand = 1;
            }
            timer_RunCommand.RunCommand("RadioSeek", "radio");
            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }
        }
        void StationRightTap(object sender, EventArgs e)
        {
            RunCommandButtonTimer timer_RunCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            timer.timer.Stop();
            if (radioBind.RadioMode == 1)
            {
                radioBind.LastCommand = 4;
            }
            else
            {
                radioBind.LastCommand = 2;
            }
            timer_RunCommand.RunCommand("RadioSeek", "radio");

            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }
        }
        void EnsembleLeftTap(object sender, EventArgs e)
        {
            RunCommandButtonTimer timer_RunCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            timer.timer.Stop();
            // DAB ensemble seek codes: 6 for this left tap, 7 for EnsembleRightTap.
            radioBind.LastCommand = 6;
            timer_RunCommand.RunCommand("RadioDABEnsembleSeek", "radio");

            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }
        }
        void EnsembleRightTap(object sender, EventArgs e)
        {
            RunCommandButtonTimer timer_RunCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            timer.timer.Stop();
            radioBind.LastCommand = 7;
            timer_RunCommand.RunCommand("RadioDABEnsembleSeek", "radio");

            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }

        }
        async void MuteButton(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Mute is command code 5; the timer is stopped only while the BLE mute call is
            // awaited, then started again.
            radioBind.LastCommand = 5;
            timer.timer.Stop();
            await Ble.RadioMute();
            timer.timer.Start();
            if (Volume_Dial != null)
            {
                Volume_Dial.InvalidateSurface();
            }
        }

        async void OFFButton(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Mode codes written to the shared binding are 0 for off, 1 for FM, 2 for DAB and 3
            // for AUX. The value is set before the awaited BLE call, and an exception from that
            // call skips the timer restart.
            radioBind.RadioMode = 0;
            timer.timer.Stop();
            await Ble.RadioMode();
            timer.timer.Start();
        }
        async void FMButton(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            radioBind.RadioMode = 1;
            timer.timer.Stop();
            await Ble.RadioMode();
            timer.timer.Start();
        }
        async void DABButton(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            radioBind.RadioMode = 2;
            timer.timer.Stop();
            await Ble.RadioMode();
            timer.timer.Start();
        }
        async void AUXButton(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            radioBind.RadioMode = 3;
            timer.timer.Stop();
            await Ble.RadioMode();
            timer.timer.Start();
        }
        async void Preset1(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Presets 1 to 5 share one sequence: store the number in the binding, pause the timer,
            // await the BLE send, then restart the timer.
            radioBind.RadioPreset = 1;
            timer.timer.Stop();
            await Ble.RadioPreset();
            timer.timer.Start();
        }

        async void Preset2(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Same sequence as Preset1, with preset number 2.
            radioBind.RadioPreset = 2;
            timer.timer.Stop();
            await Ble.RadioPreset();
            timer.timer.Start();
        }

        async void Preset3(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Same sequence as Preset1, with preset number 3.
            radioBind.RadioPreset = 3;
            timer.timer.Stop();
            await Ble.RadioPreset();
            timer.timer.Start();
        }

        async void Preset4(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Same sequence as Preset1, with preset number 4.
            radioBind.RadioPreset = 4;
            timer.timer.Stop();
            await Ble.RadioPreset();
            timer.timer.Start();
        }

        async void Preset5(object sender, EventArgs e)
        {
            Binding_Radio radioBind = (Application.Current as App).radioBind;
            BleCommands Ble = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Same sequence as Preset1, with preset number 5; the button's border colour binding
            // lets the page show which preset is active.
            radioBind.RadioPreset = 5;
            timer.timer.Stop();
            await Ble.RadioPreset();
            timer.timer.Start();
        }
        #endregion ButtonPresses
    }
}
