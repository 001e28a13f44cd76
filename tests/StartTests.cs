/*
 * Checks that a new App's MainPage is a NavigationPage with the launch page on top; the assembly
 * attribute runs every test one at a time.
 */
using LanleRex.New_UI_Pages;
using LanleRex.Start;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanleRex.Tests
{
    public class StartTests
    {
        [Fact]
        public void App_shows_the_launch_page_inside_a_navigation_page()
        {
            var app = Host.Start();
            var navigation = Assert.IsType<NavigationPage>(app.MainPage);
            Assert.IsType<LaunchPage>(navigation.CurrentPage);
        }
    }
}
