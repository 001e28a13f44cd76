/*
 * Checks value rules held in the bindings and helper classes: heater timer bytes, linear range
 * mapping, the menu grid's sixth cell and the clamp on the mains current limit.
 */
using LanleRex.Functions;
using LanleRex.Start;
using Xunit;

namespace LanleRex.Tests
{
    public class RuleTests
    {
        [Fact]
        public void A_heater_timer_byte_shows_as_hour_and_quarter_and_converts_back()
        {
            var app = Host.Start();
            // The byte counts quarter hours: 30 gives 7 h 30 min, 3 gives 0 h 45 min, and
            // converting 7:30 back gives 30.
            app.heaterBind.HeaterTimer1 = 30;
            Assert.Equal(7, app.heaterBind.HeaterTimerHour1);
            Assert.Equal(30, app.heaterBind.HeaterTimerMinute1);
            app.heaterBind.HeaterTimer1 = 3;
            Assert.Equal(0, app.heaterBind.HeaterTimerHour1);
            Assert.Equal(45, app.heaterBind.HeaterTimerMinute1);
            Assert.Equal(30, new ConvertHeaterTimerBytesToTime().ConvertTimeToBytes(7, 30));
        }

        [Fact]
        public void MapRange_maps_a_value_linearly_between_ranges()
        {
            var map = new MapRange();
            // 105 lies halfway from 90 to 120, so it maps to 0.5; likewise 50 of 100 maps to 180
            // of 360.
            Assert.Equal(0.5, map.MapValue(90, 120, 0, 1, 105));
            Assert.Equal(180, map.MapValue(0, 100, 0, 360, 50));
        }

        [Fact]
        public void Assigning_the_top_row_moves_the_sixth_cell_left_only_while_water_is_off()
        {
            var app = Host.Start();
            app.mainMenuBind.WaterCIBus = 0;
            // Assigning the property to itself runs its setter, which recomputes GridCell6 from
            // the current WaterCIBus.
            app.mainMenuBind.GridRow1ArrayPropertychanged = app.mainMenuBind.GridRow1ArrayPropertychanged;
            Assert.Equal(5, app.mainMenuBind.GridCell6);
            app.mainMenuBind.WaterCIBus = 5;
            app.mainMenuBind.GridRow1ArrayPropertychanged = app.mainMenuBind.GridRow1ArrayPropertychanged;
            Assert.Equal(6, app.mainMenuBind.GridCell6);
        }

        [Fact]
        public void The_mains_current_limit_stays_between_off_at_4_and_16_amps()
        {
            var app = Host.Start();
            // Values below 4 become 4 and show as OFF; values above 16 become 16.
            app.powerBind.AcLimit = 2;
            Assert.Equal(4, app.powerBind.AcLimit);
            Assert.Equal("OFF", app.powerBind.AcAmpText);
            app.powerBind.AcLimit = 20;
            Assert.Equal(16, app.powerBind.AcLimit);
        }
    }
}
