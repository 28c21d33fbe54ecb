/*
 * Runs the crystal store screen. On start it consumes the "crystalore" Google Play product and
 * makes sure an IAB event listener is attached. Each enable looks up the screen's labels, writes
 * fixed price strings, logs a visit and locks the menu bar's store button until OnDisable unlocks
 * it. Button clicks map to product ids passed to GoogleIAB.purchaseProduct. StartTransition and
 * EndTransition apply opposite 15-unit slides, so they are meant to be called in pairs.
 */
using UnityEngine;

public class CrystalStore : ScreenManager
{
 public TextMesh[] textsToMakeWhite;

    public GUIStyle textBoxStyle;
    public string m_RedeemCode;
    private bool    _isGUIRequired;
    public Rect m_TextBoxPos;

    public TextMesh infoTxt;

    private bool m_EnableHack = false;
    private float m_HackDeActiveTime = 0;
    public TextMesh m_CrystalRocksPrice;
    public TextMesh m_CrystalMonolithPrice;
    public TextMesh m_CrystalAsteroidPrice;


    //networking
    NetworkMain sfs;

    void Start(){

        // Consuming the id that CRYSTAL_ROCKS buys lets Google Play sell that product again; the
        // other two product ids are not consumed here.
        GoogleIAB.consumeProduct("crystalore");
		// The listener is added only when missing, so this code never stacks a second one on the
		// object.
		if(gameObject.GetComponent<GoogleIABEventListener>()==null)
			gameObject.AddComponent<GoogleIABEventListener>();
		



        // Passing true includes inactive children, so the transition methods can also move buttons
        // that are hidden at this point.
        ChildUIElements = GetComponentsInChildren<Transform>(true);
		foreach (TextMesh item in textsToMakeWhite)
		{
			item.GetComponent<Renderer>().material.color = Color.white;
		}
        m_EnableHack = false;
    }


    public TextMesh krystalText;

    void OnEnable()
    {
        //krystal update
        krystalText = GameObject.Find("UI/GUI/Screens/MenuBar/Buttons/STORE/Name").GetComponent<TextMesh>();
        m_CrystalRocksPrice = GameObject.Find("UI/GUI/Screens/CrystalStoreScreen/Buttons/CRYSTAL_ROCKS/rs/Title").GetComponent<TextMesh>();
        m_CrystalMonolithPrice = GameObject.Find("UI/GUI/Screens/CrystalStoreScreen/Buttons/CRYSTAL_MONOLITH/rs/Title").GetComponent<TextMesh>();
        m_CrystalAsteroidPrice = GameObject.Find("UI/GUI/Screens/CrystalStoreScreen/Buttons/CRYSTAL_ASTEROID/rs/Title").GetComponent<TextMesh>();
        SetPriceTags();
		FlurryAndroid.logEvent("Player visits Store");

        GameGlobals.Get().MenuBarRef.m_Store.IsActive = false;

        GameGlobals.Get().AdmanagerRef.ShowInGameInterstitial();
    }

    /// <summary>
    /// The labels are hard-coded and must be edited here if product prices change.
    /// </summary>
    private void SetPriceTags()
    {
            m_CrystalRocksPrice.text = "Rs.10";
            m_CrystalMonolithPrice.text = "Rs.40";
            m_CrystalAsteroidPrice.text = "Rs.70";
    }

    void OnDisable()
    {
        
        GameGlobals.Get().MenuBarRef.m_Store.IsActive = true;
    }

    public void OnClick(Transform button)
    {
        // A button named TALVILIA_SUBMIT, or any unlisted name, buys nothing but still reaches the
        // label refresh below.
        switch (button.name)
        {
            case "CRYSTAL_ROCKS":
                Debug.Log("First crystal button was pressed.");
			GoogleIAB.purchaseProduct("crystalore");
                break;

            case "CRYSTAL_MONOLITH":
			GoogleIAB.purchaseProduct("crystalmonolith");
            break;

            case "CRYSTAL_ASTEROID":
			GoogleIAB.purchaseProduct("crystalasteroid");
            break;
            case "TALVILIA_SUBMIT":
                    break;
        }

        // Runs right after the purchase call returns, so it shows the balance as it was before the
        // purchase completes; ePS_KrystalsRemaining_Total is the crystal balance.
        krystalText.text = "" + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total];
    }
	
    void OnGUI()
    {
        if (_isGUIRequired)
        {
            Matrix4x4 _saveMatrix = GUI.matrix;

            float _scale = -(Screen.height / (Screen.height * 1.25f ));
            Vector3 _scalar = UIHelper.Instance.m_InitialCamPosition;
            GUI.matrix = _saveMatrix;
        }
    }

    public void StartTransition()
    {
        ScreenManager.Instance.Title.text = "CRYSTALS";
        _isGUIRequired = true;
        
        // Tweens the camera's look-at target to height 5 over one second, and skips the tween when
        // it already sits there.
        if (RotateAroundObj.Instance.lookAtTarget.position.y != 5)
            iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0, 5, 0), 1);

        // Offsets are relative to the current positions: monolith moves down, asteroid left, and
        // rocks and BACK right, each by 15 units in 0.3 s.
        foreach (Transform element in ChildUIElements)
        {
            switch (element.name)
            {
                case "CRYSTAL_MONOLITH":
                    iTween.MoveTo(element.gameObject, element.position - new Vector3(0, 15, 0), 0.3f);
                    break;
                case "CRYSTAL_ASTEROID":
                    iTween.MoveTo(element.gameObject, element.position - new Vector3(15, 0, 0), 0.3f);
                    break;
                case "CRYSTAL_ROCKS":
                case "BACK":
                    iTween.MoveTo(element.gameObject, element.position + new Vector3(15, 0, 0), 0.3f);
                    break;
            }
        }
    }

    public void EndTransition()
    {
        _isGUIRequired = false;
        // Applies the exact opposite offsets of StartTransition, so CRYSTAL_ASTEROID at x goes to
        // x-15 and then back to x.
        foreach (Transform element in ChildUIElements)
        {
            switch (element.name)
            {
                case "CRYSTAL_MONOLITH":
                    iTween.MoveTo(element.gameObject, element.position + new Vector3(0, 15, 0), 0.3f);
                    break;
                case "CRYSTAL_ASTEROID":
                    iTween.MoveTo(element.gameObject, element.position + new Vector3(15, 0, 0), 0.3f);
                    break;
                case "CRYSTAL_ROCKS":
                case "BACK":
                    iTween.MoveTo(element.gameObject, element.position - new Vector3(15, 0, 0), 0.3f);
                    break;
            }
        }
    }
}
