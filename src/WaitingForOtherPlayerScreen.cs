/*
 * Hides the global loading screen when enabled, then disables the dashboard buttons again on every
 * frame while this screen stays active. Disabling re-enables those buttons and stops the loop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WaitingForOtherPlayerScreen : MonoBehaviour {
	
    private Ray ray;
    private RaycastHit hit;
    public GameObject m_Overlay;
    public Camera m_camera;

    public LayerMask layer;

    private void OnEnable() {

        if (GameGlobals.Get().LoadingScreenRef != null && GameGlobals.Get().LoadingScreenRef.activeInHierarchy)
            GameGlobals.Get().LoadingScreenRef.SetActive(false);

        // Starting the coroutine by name lets OnDisable stop it by the same string.
        StartCoroutine("CheckForConnectedPlayer");
    }

    IEnumerator CheckForConnectedPlayer() {

        // Repeating each frame keeps the buttons disabled even if the dashboard reference appears
        // later or its buttons get re-enabled elsewhere.
        while (true) {
            if (GameGlobals.Get().DashboardRef != null) {
                GameGlobals.Get().DashboardRef.EnableButtons(false);
            }
            else {
                Debug.Log(":: OtherPlayerDisconnectedScreen :: WaitingToDestroy :: Dashboard ref not found.");
            }
            yield return null;
        }
    }

    private void OnDisable() {

        if (GameGlobals.Get().DashboardRef != null) {
            GameGlobals.Get().DashboardRef.EnableButtons(true);
        }
        else {
            Debug.Log(":: OtherPlayerDisconnectedScreen :: WaitingToDestroy :: Dashboard ref not found.");
        }
        StopCoroutine("CheckForConnectedPlayer");
    }
}
