/*
 * Each time the confirmation panel is enabled, it shows the offline variant, hides the online one
 * and rewrites the info text.
 */
using UnityEngine;
using System;

public class FBFriendsPurchaseConfirmation : MonoBehaviour 
{
    public GameObject m_FBPurchaseOffline;
	public GameObject m_FBPurchaseOnline;
    public TextMesh m_info;
	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// Resetting here means the panel reopens in the offline state, whatever it showed when it was
    /// last closed.
    /// </summary>
    void OnEnable()
    {
        m_FBPurchaseOnline.SetActive(false);
        m_FBPurchaseOffline.SetActive(true);
        m_info.text = "Get ready to match-up and put your game to test with this nifty new feature that lets you invite\nyour FB friends at the touch of a finger or invite others by directly entering their usernames.\nThe next level of personalized matches await!";
    }
    // Update is called once per frame
    void Update ()
    {
	
	}
}
