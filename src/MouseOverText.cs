using UnityEngine;
using UnityEngine.EventSystems;

// An extension to the pointer event system to display a custom message when a pointer is on a given area
public class MouseOverText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// InventoryMenu fills this from component descriptions.
    /// </summary>
    public string text;
    private MouseBox mouseBoxObject;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named "MouseManager" carrying MouseBox in the scene.
        mouseBoxObject = GameObject.Find("MouseManager").GetComponent<MouseBox>();
    }

// When a pointer enters the object, set the tooltip text and enable the tooltip
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
        // The text is read on each enter, so updates made while not hovering still show.
        mouseBoxObject.EnableBox();
        mouseBoxObject.UpdateText(text);
    }

// Disables the tooltip when not hovering over a selectable object
    void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
        mouseBoxObject.DisableBox();
    }
}
