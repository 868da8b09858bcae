using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;


// When a level is finished, the top 5 scores are loaded instead from a file that is updated at the end of the run
public class DisplayScores : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Read once when the scene starts, so scores saved later only show after a reload.
        GetComponent<TextMeshProUGUI>().text = Scores.LoadTopFive();
    }
}
