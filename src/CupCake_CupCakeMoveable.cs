/*
 * A cupcake-cup brush that follows the pointer every frame. Half a second after it is enabled, it
 * hides all mask brushes and shows only the one at brushInt. On mouse release it hides that brush
 * but stays active and keeps following the pointer.
 */
using UnityEngine;

public class CupCake_CupCakeMoveable : MonoBehaviour
{
    public GameObject[] maskBrush;
    public int brushInt;
    SoundController soundController;

    void OnEnable()
    {
        Invoke("EnableMaskBrush", 0.5f);
          
    }
    // Use this for initialization
    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    void EnableMaskBrush()
    {
        // Turning every brush off first means only one brush is visible, even if an earlier one
        // was left active.
        for (int a = 0; a < maskBrush.Length; a++)
        {
            maskBrush[a].SetActive(false);
        }
        maskBrush[brushInt].SetActive(true);      
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            maskBrush[brushInt].SetActive(false);
        }

        // The local z serves as the distance from the camera, so the pointer is projected onto a
        // plane at that depth.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.localPosition.z));

    }
    
    public void OnMouseDragX()
    {
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.localPosition.z));
        Debug.Log("This method is not calling ");
    }
}
