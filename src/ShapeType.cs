/// <summary>
/// The two kinds of card in the vegetables game: a picture of an item and its name. Only cards of
/// different kinds can make a pair.
/// </summary>
public enum ShapeType
{
    IMAGE,
    NAME
}
