/*
 * Display states; the implicit values run 0 to 5, so WATERHEATER equals FRIDGE and ECO equals
 * BLINDS.
 */
namespace LanleRex.Enums
{
    public enum DisplayState 
    {
        CURTAINS,
        BLINDS,
        FRIDGE,
        LEFT,
        RIGHT,
        FREEZER,
        WATERHEATER = 2,
        ECO = 1,
    }
}
