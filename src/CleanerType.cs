/// <summary>
/// The cleaning tools, in the order of the kid's dirt spots and of the game's tool buttons: both
/// cast an array index to this type.
/// </summary>
public enum CleanerType
{
    HAIR,
    HAND_WASH,
    NOSE_WIPE,
    TEETH_WASH
}
