/*
 * Clears mode flags by reflection. When called with true, it sets to false every public, writable
 * bool instance property of the runtime type whose name contains "MODE" but is not exactly "MODE".
 * When called with false, nothing changes.
 */
using LanleRex.BindingEngine;
using LanleRex.Enums;
using LanleRex.Interface;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace LanleRex.Functions
{
    public class CommonFunctions
    {
        public void ButtonTapCheck(bool displayStateButtonName) 
        {
            if (displayStateButtonName)
            {
                foreach (var property in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (property.CanWrite && property.PropertyType == typeof(bool))
                    {
                        // The match is case-sensitive, so "COOLMODE" is cleared but "CoolMode" is
                        // not.
                        if (property.Name.Contains("MODE") && property.Name != "MODE")
                        {
                            property.SetValue(this, false);
                        }
                    }
                }
            }
        }


    }
}
