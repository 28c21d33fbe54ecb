/*
 * On each enable, shows the offline purchase confirmation and hides the online one, so the screen
 * always opens in its offline state.
 */
using UnityEngine;

public class KaalPurchaseConfirmation : MonoBehaviour
{
    // Reference
    public GameObject m_KallPurchaseOffline;
    public GameObject m_KaalPurchaseOnline;

    void Start()
    {
      
    }

    void OnEnable()
    {
        m_KaalPurchaseOnline.SetActive(false);
        m_KallPurchaseOffline.SetActive(true);
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
