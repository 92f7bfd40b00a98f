/*
 * Enumerates wardrobe body slots; None is the zero value, so an unset field reads as None.
 */
using UMA;

namespace UMACharacterSystem
{
    public enum WardrobeSlot
    {
        None,
        Face,
        Hair,
        Complexion,
        Eyebrows,
        Beard,
        Ears,
        Helmet,
        Shoulders,
        Chest,
        Arms,
        Hands,
        Waist,
        Legs,
        Feet
    }
}
