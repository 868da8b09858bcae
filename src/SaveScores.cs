using UnityEngine;

// Kept for future expansion. Scores are now stored in the Scores script as a static class that saves and loads from binary files
public class SaveScores : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
