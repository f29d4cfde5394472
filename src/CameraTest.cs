using UnityEngine;

public class CameraTest : MonoBehaviour {

    public WebCamTexture mCamera;
    WebCamDevice[] devices;
    public GameObject plane;
    // Use this for initialization
    void Start () {
        // With no device name set, the default camera is used until one is chosen below.
        mCamera = new WebCamTexture();

        devices = WebCamTexture.devices;
        // With two or more devices, the second is chosen; with none, the default camera stays.
        if (devices.Length > 1)
        {
            mCamera.deviceName = devices[1].name;
        }
        else if (devices.Length > 0)
        {
            mCamera.deviceName = devices[0].name;
        }
		

        Debug.Log(devices.Length);
        plane.GetComponent<Renderer>().material.mainTexture = mCamera;
        
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Camera();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            Capture();
        }
    }

    public void Camera()
    {
        mCamera.Play();
    }
    /// <summary>
    /// Despite its name, this only stops the feed.
    /// </summary>
    public void Capture()
    {
       
               mCamera.Stop();

    }
   
}
