using UnityEngine;
using TMPro;

/// <summary>
/// Owns the single tooltip panel, which MouseOverText reaches through the object named
/// "MouseManager".
/// </summary>
public class MouseBox : MonoBehaviour
{
// Initialization of the panel objects used to give item descriptions
    private GameObject mouseBox;
    private GameObject textObject;
    private float boxHeight;
    private float boxWidth;
    // Start is called before the first frame update
    void Start()
    {
        // Collects the script containers and stores their components for multiple uses
        mouseBox = transform.Find("MouseBox").gameObject;
        textObject = transform.Find("MouseBox/MouseText").gameObject;
        // The size is read once, so later changes to the panel size do not move the offset.
        boxHeight = mouseBox.GetComponent<RectTransform>().sizeDelta.y;
        boxWidth = mouseBox.GetComponent<RectTransform>().sizeDelta.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Offsets the box by a multiple of its width and height so it sits above and to the right of the mouse pointer
        if (mouseBox.activeSelf) {
            // Example: a 100 by 40 box with the mouse at (500, 300) is placed at (620, 348).
            mouseBox.transform.position = new Vector3(Input.mousePosition.x + 1.2f * boxWidth, Input.mousePosition.y + 1.2f * boxHeight, 0f);
        }
    }

    // Updates the text to find in the tooltip through another function
    public void UpdateText(string text) {
        // Replaces the whole text each time; nothing is appended.
        textObject.GetComponent<TextMeshProUGUI>().text = text;
    }

// Enables tooltip container
    public void EnableBox() {
        mouseBox.SetActive(true);
    }

// Disables tooltip container
    public void DisableBox() {
        mouseBox.SetActive(false);
    }
}
