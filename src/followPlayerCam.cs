using UnityEngine;

public class followPlayerCam : MonoBehaviour
{
    public GameObject Player;
    private Camera Cam;
    // Start is called before the first frame update
    void Start()
    {
        Cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // z is held at -1 so the camera stays in front of the z = 0 plane while tracking x and y.
        Cam.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, -1);
    }
}
