/*
 * Paints two ring dials from the app-wide Binding_Lighting levels and sends dimmer and awning
 * commands through the app's shared BleCommands. The constructor binds the page to the shared
 * lighting and misc view models and sizes the dials from the Dials grid. Each PaintSurface handler
 * redraws its dial from the current level. While the page is shown and Bluetooth is connected,
 * OnAppearing does one read and then starts the shared page timer, which OnDisappearing and the
 * Home button stop. Every button handler pauses that timer before sending, and the label
 * property-change handlers keep level text and dials in step with the view model.
 */
using System;
using System.Timers;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using LanleRex.Bluetooth;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Lighting {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Lighting_Page_1 : ContentPage {

		/// <summary>
		/// dialsRadius is shared by both dials and is set only by the Dimmer_1_Dial SizeChanged
		/// handler. Until then it is 0, and every tick, stroke and circle is drawn at zero size.
		/// Xpos and Ypos stay 0, so each tick runs from the dial centre outwards.
		/// </summary>
		float dialsRadius, Xpos = 0f, Ypos = 0f;
		/// <summary>
		/// Fractions of dialsRadius. The ring sits at 0.6 of the radius with a stroke 0.18 wide,
		/// and ticks are 0.03 wide. Label fonts are 0.4 of the radius, or 0.38 once a wide screen
		/// has been seen.
		/// </summary>
		float innerScale = 0.6f, strokeScaleCircle = 0.18f, strokeScaleLines = 0.03f, textScale = 0.4f;
		/// <summary>
		/// Colour of the current tick, held in fields so that a value carries over into the loop
		/// steps that no branch sets.
		/// </summary>
		double RDial1, GDial1, BDial1, RDial2, GDial2, BDial2;
		double distanceDial1, distanceDial2;
		/// <summary>
		/// Ticks blend from start to middle between 90 and 120 degrees, and from middle to end
		/// between 240 and 270. Color components are doubles from 0 to 1, so the painters multiply
		/// them by 255 to get byte channels.
		/// </summary>
		Color colourStartDial1 = Color.White, colourMiddleDial1 = Color.DodgerBlue, colourEndDial1 = Color.Red;
		Color colourStartDial2 = Color.White, colourMiddleDial2 = Color.DodgerBlue, colourEndDial2 = Color.Red;
		MapRange map = new MapRange();
		public Lighting_Page_1() {
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			Binding_Lighting lightbinding = (Xamarin.Forms.Application.Current as App).lightbind;
			BindingContext = lightbinding;

			Binding_Misc miscbinding = (Xamarin.Forms.Application.Current as App).miscBind;
			loadingIndicator.BindingContext = miscbinding;

			Task.Delay(500);

			// The radius is half the Dials grid height, so a dial fits the row height.
			// IgnorePixelScaling on both canvases keeps canvas units in the same layout units as
			// this height.
			Dimmer_1_Dial.SizeChanged += delegate {
				dialsRadius = (float)Dials.Height / 2f;
				if(App.ScreenWidth > App.dialScreenSizeCheck) {
					textScale = 0.38f;
				}
				Dimmer1Label.FontSize = dialsRadius * textScale;
				Dimmer2Label.FontSize = dialsRadius * textScale;
			};

			// If these paints run before SizeChanged, dialsRadius is still 0 and the dials draw at
			// zero size.
			Dimmer_1_Dial?.InvalidateSurface();
			Dimmer_2_Dial?.InvalidateSurface();
		}
		bool isPageShown;

		/// <summary>
		/// Polling starts only when the app is already connected. The page first awaits
		/// lightingPage1, then starts the shared timer under the LightingPage1 key with 12000.
		/// Without a connection, no timer is started here.
		/// </summary>
		protected override async void OnAppearing() {
			isPageShown = true;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			BleCommands cmd = (Xamarin.Forms.Application.Current as App).BleCommands;
			if((Xamarin.Forms.Application.Current as App).isConnectedtoBluetooth == true) {
				await cmd.lightingPage1();
				if (isPageShown) timer.InitializeTimer("LightingPage1", 12000);
			}
		}
		/// <summary>
		/// Stops the shared page timer so that this page's polling does not continue after the page
		/// leaves the screen.
		/// </summary>
		protected override void OnDisappearing() {
			isPageShown = false;
			(Xamarin.Forms.Application.Current as App).timerFunction.StopPageTimer();
		}

		
		/// <summary>
		/// Paints dimmer 1 from scratch on each repaint: a full grey ring of ticks, then coloured
		/// ticks for the level, then the ring and a black disc in the middle. Rotations accumulate
		/// on the canvas through these steps, so their order matters.
		/// </summary>
		void Dimmer_1_Canvas(object sender, SKPaintSurfaceEventArgs args) {

			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			SKImageInfo info = args.Info;

			SKSurface surface = args.Surface;

			SKCanvas canvas = surface.Canvas;

			canvas.Clear();

			float scale = App.dialScale;
			if(App.ScreenWidth > App.dialScreenSizeCheck) {
				// Scaling about the surface centre before the translate enlarges the whole dial
				// around its middle.
				canvas.Scale(scale, scale, info.Width / 2, info.Height / 2); //Increased size of dial for Tablets
			}

			// The 60 grey ticks each rotate the canvas 6 degrees, 360 in total. After this loop
			// the canvas points at 12 o'clock again, so the coloured ticks start from the same
			// place.
			using(SKPaint wholeCircle = new SKPaint()) {
				wholeCircle.Style = SKPaintStyle.Stroke;
				wholeCircle.Color = SKColors.Gray.WithAlpha(100);
				wholeCircle.StrokeWidth = dialsRadius * strokeScaleLines;
				wholeCircle.IsAntialias = true;
				canvas.Translate(info.Width / 2f, info.Height / 2f); //Translate to middle of screen
				canvas.RotateDegrees(-90); //Starts the dial at 12 o'clock. Where 0,0 would be 3 o'clock

				//Circle background
				for(int i = 0; i < 360; i += 6) {
					canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, wholeCircle);
					canvas.RotateDegrees(6);
				}
			}
			float baseMaxValue = 100;
			float dialValue = (float)viewmodel.Dimmer1Level;
			float dialCircleFull = 360;

			// The level becomes degrees of arc, and the loop draws one tick per 6 degrees up to
			// and including that angle. Level 50 gives 180, so i runs 0 to 180 and draws 31 ticks.
			// Level 0 still draws the tick at 12 o'clock, and level 100 draws 61 ticks, the last
			// over the first. Nothing here bounds the level: -5 gives -18 and no ticks, while 105
			// gives 378 and 64 ticks that overlap the start.
			float colourChangePosition = ((dialValue / baseMaxValue) * dialCircleFull);
			for(int i = 0; i < colourChangePosition + 6; i += 6) {
				// At exactly 90 no branch matches, so the white from 84 carries over. From 126 to
				// 240 the colour stays as last set at 120, and above 270 it stays as last set at
				// 270.
				if(i < 90) {
					RDial1 = 255; GDial1 = 255; BDial1 = 255;
				}
				if(i > 90 && i <= 120) {
					// distanceDial1 serves as the blend weight, so each channel is start + (middle
					// − start) × distance.
					distanceDial1 = map.MapValue(90, 120, 0, 1, i);
					RDial1 = colourStartDial1.R * 255 + (colourMiddleDial1.R * 255 - colourStartDial1.R * 255) * distanceDial1;
					GDial1 = colourStartDial1.G * 255 + (colourMiddleDial1.G * 255 - colourStartDial1.G * 255) * distanceDial1;
					BDial1 = colourStartDial1.B * 255 + (colourMiddleDial1.B * 255 - colourStartDial1.B * 255) * distanceDial1;
				}
				if(i > 240 && i <= 270) {
					distanceDial1 = map.MapValue(240, 270, 0, 1, i);
					RDial1 = colourMiddleDial1.R * 255 + (colourEndDial1.R * 255 - colourMiddleDial1.R * 255) * distanceDial1;
					GDial1 = colourMiddleDial1.G * 255 + (colourEndDial1.G * 255 - colourMiddleDial1.G * 255) * distanceDial1;
					BDial1 = colourMiddleDial1.B * 255 + (colourEndDial1.B * 255 - colourMiddleDial1.B * 255) * distanceDial1;
				}
				// Each tick gets its own solid-colour shader paint. DrawLine strokes with
				// StrokeWidth whatever the paint style, so no Stroke style is needed.
				SKShader sweepGradient = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
				SKPaint wholeCircle = new SKPaint {
					Shader = sweepGradient
				};
				wholeCircle.StrokeWidth = dialsRadius * strokeScaleLines;
				wholeCircle.IsAntialias = true;

				canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, wholeCircle);
				wholeCircle.Dispose();
				sweepGradient.Dispose();
				canvas.RotateDegrees(6);
			}

			//Outline for central text/value circle
			SKPaint outerCircle = new SKPaint {
				Style = SKPaintStyle.Stroke,
				Color = viewmodel.LightDialsColour.ToSKColor(),
				StrokeWidth = dialsRadius * strokeScaleCircle
			};
			outerCircle.IsAntialias = true;
			SKPaint innerCircle = new SKPaint {
				Style = SKPaintStyle.Fill,
				Color = Color.Black.ToSKColor()
			};
			innerCircle.IsAntialias = true;
			// The stroked ring is centred on 0.6 of the radius and is 0.18 wide, so it spans 0.51
			// to 0.69. The black disc drawn next covers everything inside 0.6. That leaves a
			// visible band from 0.6 to 0.69, with ticks showing from 0.69 out to the radius.
			// Swapping these two calls would paint the ring over the disc.
			canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, outerCircle);
			canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, innerCircle);
			outerCircle.Dispose();
			innerCircle.Dispose();

			canvas.Scale(2, 2, info.Width / 2, info.Height / 2);
		}

		/// <summary>
		/// Same drawing as dimmer 1, driven by Dimmer2Level and the dial 2 colour fields.
		/// </summary>
		void Dimmer_2_Canvas(object sender, SKPaintSurfaceEventArgs args) {

			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			SKImageInfo info = args.Info;

			SKSurface surface = args.Surface;

			SKCanvas canvas = surface.Canvas;

			canvas.Clear();

			float scale = App.dialScale;
			if(App.ScreenWidth > App.dialScreenSizeCheck) {
				canvas.Scale(scale, scale, info.Width / 2, info.Height / 2);
			}

			using(SKPaint wholeCircle = new SKPaint()) {
				wholeCircle.Style = SKPaintStyle.Stroke;
				wholeCircle.Color = SKColors.Gray.WithAlpha(100);
				wholeCircle.StrokeWidth = dialsRadius * strokeScaleLines;
				wholeCircle.IsAntialias = true;
				canvas.Translate(info.Width / 2f, info.Height / 2f); //Translate to middle of screen
				canvas.RotateDegrees(-90); //Starts the dial at 12 o'clock. Where 0,0 would be 3 o'clock

				//Circle background
				for(int i = 0; i < 360; i += 6) {
					canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, wholeCircle);
					canvas.RotateDegrees(6);
				}
			}
			float baseMaxValue = 100;
			float dialValue = (float)viewmodel.Dimmer2Level;
			float dialCircleFull = 360;

			float colourChangePosition = ((dialValue / baseMaxValue) * dialCircleFull);
			for(int i = 0; i < colourChangePosition + 6; i += 6) {
				if(i < 90) {
					RDial2 = 255; GDial2 = 255; BDial2 = 255;
				}
				if(i > 90 && i <= 120) {
					distanceDial2 = map.MapValue(90, 120, 0, 1, i);
					RDial2 = colourStartDial2.R * 255 + (colourMiddleDial2.R * 255 - colourStartDial2.R * 255) * distanceDial2;
					GDial2 = colourStartDial2.G * 255 + (colourMiddleDial2.G * 255 - colourStartDial2.G * 255) * distanceDial2;
					BDial2 = colourStartDial2.B * 255 + (colourMiddleDial2.B * 255 - colourStartDial2.B * 255) * distanceDial2;
				}
				if(i > 240 && i <= 270) {
					distanceDial2 = map.MapValue(240, 270, 0, 1, i);
					RDial2 = colourMiddleDial2.R * 255 + (colourEndDial2.R * 255 - colourMiddleDial2.R * 255) * distanceDial2;
					GDial2 = colourMiddleDial2.G * 255 + (colourEndDial2.G * 255 - colourMiddleDial2.G * 255) * distanceDial2;
					BDial2 = colourMiddleDial2.B * 255 + (colourEndDial2.B * 255 - colourMiddleDial2.B * 255) * distanceDial2;
				}
				SKShader sweepGradient = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2));
				SKPaint wholeCircle = new SKPaint {
					Shader = sweepGradient
				};
				wholeCircle.StrokeWidth = dialsRadius * strokeScaleLines;
				wholeCircle.IsAntialias = true;

				canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, wholeCircle);
				wholeCircle.Dispose();
				sweepGradient.Dispose();
				canvas.RotateDegrees(6);
			}
			SKPaint outerCircle = new SKPaint {
				Style = SKPaintStyle.Stroke,
				Color = viewmodel.LightDialsColour.ToSKColor(),
				StrokeWidth = dialsRadius * strokeScaleCircle
			};
			outerCircle.IsAntialias = true;
			SKPaint innerCircle = new SKPaint {
				Style = SKPaintStyle.Fill,
				Color = Color.Black.ToSKColor()
			};
			innerCircle.IsAntialias = true;
			canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, outerCircle);
			canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, innerCircle);
			outerCircle.Dispose();
			innerCircle.Dispose();
		}
		/// <summary>
		/// Pauses the shared page timer while the power command is awaited. It then sets the label
		/// from Dimmer1Power as read afterwards: 0 shows OFF, and any other value shows the level.
		/// If the awaited command throws, the lines after it are skipped and the timer stays
		/// stopped.
		/// </summary>
		private async void Dimmer1PowerButton(object sender, EventArgs e) {

			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			BleCommands cmd = (Xamarin.Forms.Application.Current as App).BleCommands;

			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			timer.timer.Stop();

			await cmd.BleDimmer1LightPower();
			
			if(viewmodel.Dimmer1Power == 0) {
				viewmodel.Dimmer1Text = "OFF";
			}
			else {
				viewmodel.Dimmer1Text = viewmodel.Dimmer1Level.ToString();
			}
			timer.timer.Start();
		}
		/// <summary>
		/// Mirrors Dimmer1PowerButton for dimmer 2.
		/// </summary>
		private async void Dimmer2PowerButton(object sender, EventArgs e) {

			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			BleCommands cmd = (Xamarin.Forms.Application.Current as App).BleCommands;

			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			timer.timer.Stop();

			await cmd.BleDimmer2LightPower();
			
			if(viewmodel.Dimmer2Power == 0) {
				viewmodel.Dimmer2Text = "OFF";
			}
			else {
				viewmodel.Dimmer2Text = viewmodel.Dimmer2Level.ToString();
			}
			timer.timer.Start();
		}
		private async void EntryLight(Object sender, EventArgs e) {

			BleCommands cmd = (Xamarin.Forms.Application.Current as App).BleCommands;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			timer.timer.Stop();
			await cmd.SendFredDebugging();
			timer.timer.Start();
		}
		/// <summary>
		/// Stops the page poll around the awning command and restarts it once the await completes.
		/// </summary>
		private async void AwningLight(Object sender, EventArgs e) {

			BleCommands cmd = (Xamarin.Forms.Application.Current as App).BleCommands;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			timer.timer.Stop();
			await cmd.BleAwning();
			timer.timer.Start();
		}
		private async void Read51(Object sender, EventArgs e) {

			BleCommands cmd = (Xamarin.Forms.Application.Current as App).BleCommands;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			timer.timer.Stop();
			await cmd.ReadId51();

			timer.timer.Start();
		}

		/// <summary>
		/// Steps the shared level by 5 with no bounds check here. It hands the send to RunCommand
		/// with a command name and a group name, then repaints dial 1 at once. The page timer is
		/// stopped here and is not restarted in this method.
		/// </summary>
		void Dimmer1Add(Object sender, EventArgs e) {

			RunCommandButtonTimer command = (Xamarin.Forms.Application.Current as App).runCommand;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			timer.timer.Stop();

			viewmodel.Dimmer1Level += 5;

			command.RunCommand("BleDimmer1Level", "lighting");

			Dimmer_1_Dial?.InvalidateSurface();
		}
		void Dimmer1Minus(Object sender, EventArgs e) {

			RunCommandButtonTimer command = (Xamarin.Forms.Application.Current as App).runCommand;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			timer.timer.Stop();
			viewmodel.Dimmer1Level -= 5;

			command.RunCommand("BleDimmer1Level", "lighting");
			Dimmer_1_Dial?.InvalidateSurface();
		}
		void Dimmer2Add(Object sender, EventArgs e) {

			RunCommandButtonTimer command = (Xamarin.Forms.Application.Current as App).runCommand;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			timer.timer.Stop();

			viewmodel.Dimmer2Level += 5;

			command.RunCommand("BleDimmer2Level", "lighting");
			Dimmer_2_Dial?.InvalidateSurface();
		}
		void Dimmer2Minus(Object sender, EventArgs e) {

			RunCommandButtonTimer command = (Xamarin.Forms.Application.Current as App).runCommand;
			TimerFunction timer = (Xamarin.Forms.Application.Current as App).timerFunction;
			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			timer.timer.Stop();

			viewmodel.Dimmer2Level -= 5;

			command.RunCommand("BleDimmer2Level", "lighting");
			Dimmer_2_Dial?.InvalidateSurface();
		}

		/// <summary>
		/// Runs on every property change of the Dimmer1Label button, including its bound Text, and
		/// always repaints dial 1. A text change from the view model therefore also redraws the
		/// dial. The text is rewritten to the level only when Dimmer1Power is 1; otherwise a text
		/// such as OFF is left as it is.
		/// </summary>
		void Dimmer1Label_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {

			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			if(viewmodel.Dimmer1Power == 1) {
				viewmodel.Dimmer1Text = viewmodel.Dimmer1Level.ToString();
			}
			Dimmer_1_Dial?.InvalidateSurface();
		}

		void Dimmer2Label_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {

			Binding_Lighting viewmodel = (Xamarin.Forms.Application.Current as App).lightbind;

			if(viewmodel.Dimmer2Power == 1) {
				viewmodel.Dimmer2Text = viewmodel.Dimmer2Level.ToString();
			}
			Dimmer_2_Dial?.InvalidateSurface();
		}

		/// <summary>
		/// Stops the page timer before pushing the menu page onto the navigation stack.
		/// </summary>
		async void Home_Button(Object sender, EventArgs e) {
			(Xamarin.Forms.Application.Current as App).timerFunction.StopPageTimer();
			await Navigation.PushAsync(new Menu());
		}
	}
}
