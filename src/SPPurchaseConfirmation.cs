/*
 * Whenever enabled, shows the offline purchase panel, hides the online one and sets the fixed
 * description text. Its other methods do nothing.
 */
using UnityEngine;


public class SPPurchaseConfirmation : MonoBehaviour {
	public GameObject m_SPPurchaseOffline;
	public GameObject m_SPPurchaseOnline;
	public TextMesh m_info;
    public SPPurchaseConfirmation ()
	{
	}

	// Use this for initialization
	void Start () {

	}
	
	void OnEnable()
	{
			m_SPPurchaseOnline.SetActive(false);
			m_SPPurchaseOffline.SetActive(true);
			m_info.text = "PURCHASE THE ALL-NEW SINGLE PLAYER MODE TO EXPERIENCE A WHOLE NEW TAKE ON IXVORIA, SET IN AN\n ALTERNATE UNIVERSE STARRING THE KEY CHARACTERS FROM THE MOVIE.";
	}

	// Update is called once per frame
	void Update () {
	}
}
