/*
 * Implements a yes/no quit prompt. At start it colours the message white. On each left click it
 * raycasts from `m_camera`: a hit named "YES" loads the MainMenu scene, "NO" hides the prompt, and
 * any other hit is ignored.
 */
using UnityEngine;

public class QuitPrompt : MonoBehaviour {

    public Camera m_camera;
    public TextMesh message;
    private Ray ray;
    private RaycastHit hit;

    // Use this for initialization
    void Start()
    {
        message.GetComponent<Renderer>().material.color = Color.white;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = m_camera.ScreenPointToRay(Input.mousePosition);

            // No layer mask is passed, so the nearest collider on any layer takes the hit, and an
            // object in front of the buttons blocks them.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.collider.name == "YES")
                {
                    
                    Application.LoadLevel("MainMenu");
                }
                else if(hit.collider.name == "NO")
                {
                    
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
