/*
 * Top bar shown above the menus. Each frame it writes the player's total krystals into the
 * TextMesh under the "STORE" object. Its buttons open the store or the manage-account screen.
 * Start records this object in the static instance.
 */
using UnityEngine;

public class TopMenuBar : ScreenManager {

	NetworkMain sfs;

	public Texture2D onlineIcon;
	public Texture2D offlineIcon;

	[SerializeField] private GameObject icon;

	public TextMesh text_username;
	private TextMesh text_FB_username;
	public GameObject FB_username;

	TextMesh krystalsRemaining;

	public Button m_Username;
	public Button m_Store;

	[SerializeField] private GameObject userNameObj;

	public static TopMenuBar instance = null;
	void Start () {
		instance = this;
		m_Store.IsActive = true;
		UpdateKrystals();
	}

	public void UpdateKrystals() {
		if(krystalsRemaining == null)
		{
			// The TextMesh is found once and cached. Update reads it every frame, so this must run
			// first, as Start does.
			krystalsRemaining = GameObject.Find("STORE").GetComponentInChildren<TextMesh>();
		}
	}

	void OnEnable()
	{
		// The FB_username and userNameObj objects are hidden each time the bar is enabled.
		FB_username.SetActive(false);

		if(userNameObj != null) {
			userNameObj.SetActive(false);
		}
	}

	void Update ()
    {
		krystalsRemaining.text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total];

		// While FB_username is inactive, its TextMesh is looked up again every frame.
		if(FB_username != null && !FB_username.activeSelf) {
			text_FB_username = FB_username.GetComponentInChildren<TextMesh>();
		}
	}
	
	public void OnClick (Transform button)
	{
		switch (button.name)
		{
		case "STORE":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.Store);
			break;
		
		case "USERNAME_Button":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.ManageAccount);
			break;
		}
	}
}
