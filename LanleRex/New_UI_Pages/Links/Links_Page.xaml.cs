/*
 * Code-behind for the information page. The constructor hides the navigation bar and sets the
 * app-wide main menu binding object as the BindingContext, so the XAML's bound grid positions,
 * sizes and version text resolve. Each handler, wired in the XAML to a tile image tap or to the
 * home button, pushes a newly created page onto the navigation stack.
 */
using LanleRex.New_UI_Pages.Links.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LanleRex.New_UI_Pages.Links
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Links_Page : ContentPage
	{
		public Links_Page()
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);

			// set up the Page Bind Menu anew with every page.
			BindingEngine.Binding_MainMenu pageBind = (Application.Current as App).mainMenuBind;
			// The bound object comes from the App instance, so every page that does this reads the
			// same layout values.
			BindingContext = pageBind;
		}

		/// <summary>
		/// Attached to the button's Pressed event rather than Clicked, so navigation starts as soon
		/// as the button goes down.
		/// </summary>
		async void Home_Button(System.Object sender, System.EventArgs e)
		{
			// Sample of how to move between pages
			// Always create a new object and push it onto the navigation stack.
			// Generally you do not create a circular reference by allowing
			// the new page instance to return to the previous page
			// by calling an event.
			await Navigation.PushAsync(new LaunchPage());
		}

		/// <summary>
		/// This and the handlers below are attached to the tile images' tap recognizers and create
		/// a new page instance on every tap.
		/// </summary>
		async void SwiftButton(System.Object sender, System.EventArgs e)
		{
			await Navigation.PushAsync(new Swift_Website());
		}
		async void SwiftTalk(System.Object sender, System.EventArgs e)
		{
			await Navigation.PushAsync(new Swift_Talk());
		}
		async void SwiftConnectDirect(System.Object sender, System.EventArgs e)
		{
			await Navigation.PushAsync(new Swift_Connect());
		}
		async void SwiftTV(System.Object sender, System.EventArgs e)
		{
			await Navigation.PushAsync(new Swift_TV());
		}
		async void SwiftOwnersHandBook(System.Object sender, System.EventArgs e)
		{
			await Navigation.PushAsync(new Swift_HandBook());
		}
		async void SwiftUserGuide(System.Object sender, System.EventArgs e)
		{
			await Navigation.PushAsync(new Swift_User_Guide());
		}
	}
}
