/*
 * A brush holder that follows the pointer every frame. Half a second after it is enabled, it shows
 * the mask brush at index brushInt. On mouse release it hides that brush and disables itself, so
 * each time it is enabled a new stroke begins with whatever brushInt holds then.
 */
using UnityEngine;

public class Cake_UpperTextureTopping : MonoBehaviour
{
    public GameObject[] maskBrush;
    public int brushInt;
    SoundController soundController;

    void OnEnable()
    {
        Invoke("EnableMaskBrush", 0.5f);

    }
    // Use this for initialization
    void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    void EnableMaskBrush()
    {
        maskBrush[brushInt].SetActive(true);
    }

    // Update is called once per frame
    void Update ()
    {
        if (Input.GetMouseButtonUp(0))
        {
            maskBrush[brushInt].SetActive(false);
            gameObject.SetActive(false);
        }

        // The object's local z is passed as the depth in front of the camera, so the pointer is
        // projected onto a plane at that distance.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.localPosition.z));

    }

    public void OnMouseDragX()
    {
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.localPosition.z));
        Debug.Log("This method is not calling ");
    }
}
