/// <summary>
/// Names which component a color change targets, from mesh renderer at 0 to canvas group alpha at
/// 5.
/// </summary>
public enum TargetColorType
{
    /// <summary>MeshRender</summary>
    MeshRender = 0
    ,

    /// <summary>SpriteRender</summary>
    SpriteRender = 1
    ,

    /// <summary>Text</summary>
    Text = 2
    ,

    /// <summary>Image</summary>
    Image = 3
    ,

    /// <summary>ShadowAndOutline</summary>
    ShadowAndOutline = 4
    ,

    /// <summary>CanvasGroupAlpha</summary>
    CanvasGroupAlpha = 5
    ,
}
