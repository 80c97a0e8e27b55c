/*
 * Wraps a button and its graphic group so callers can toggle an active state that is kept in a
 * flag and shown by tinting every graphic in the group white or grey.
 */
using Modules.uGUI;
using UnityEngine;

[RequireComponent(typeof(ButtonEx))]
[RequireComponent(typeof(GraphicGroup))]
public class ThumbnailViewButton : MonoBehaviour
{
    private GraphicGroup graphicGroup;
    public GraphicGroup GraphicGroup { get { return graphicGroup; } }

    private ButtonEx button;
    public ButtonEx Button { get { return button; } }

    private bool isActive = true;
    public bool IsActive { get { return isActive; } }

    private static readonly Color ActiveOnColor = Color.white;
    private static readonly Color ActiveOffColor = new Color( 0.6f, 0.6f, 0.6f, 1.0f );

    /// <summary>
    /// Caches both required components; ChangeActive relies on this having run first.
    /// </summary>
    public void Awake()
    {
        graphicGroup = gameObject.GetComponent<GraphicGroup>();
        button = gameObject.GetComponent<ButtonEx>();
    }

    public void ChangeActive(bool isActive)
    {
        this.isActive = isActive;
        graphicGroup.SetColor(this.isActive ? ActiveOnColor : ActiveOffColor);
    }
}
