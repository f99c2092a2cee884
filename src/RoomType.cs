/// <summary>
/// The room a sentence is about. No script reads its values: the game takes a sentence's index as
/// the room to click.
/// </summary>
public enum RoomType
{
}
