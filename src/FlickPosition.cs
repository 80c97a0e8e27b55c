/// <summary>
/// Names the flick sides: Left is 1 and Right is 2, so 0 matches neither.
/// </summary>
public enum FlickPosition
{
    Left = 1
    ,

    Right = 2
    ,
}
