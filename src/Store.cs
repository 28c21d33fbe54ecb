/*
 * Store hub screen: clicks on GADGETS or CRYSTALS_BUTTON open the matching store through UIHelper.
 * StartTransition sets the title.
 */
using UnityEngine;

public class Store : ScreenManager{

	void Start () {
	}
	
	void Update () {
	}
	
	public void OnClick (Transform button)
	{
		switch (button.name)
		{
            case "GADGETS":
                UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetStore);
                break;

		case "CRYSTALS_BUTTON":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.CrystalStore);
			break;
		}
	}

    public void StartTransition()
    {
        ScreenManager.Instance.Title.text = "STORE";
        // The camera look-at target moves to height 5 over one second only when it is not already
        // exactly there.
        if (RotateAroundObj.Instance.lookAtTarget.position.y != 5.0f)
        {
            iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0.0f, 5.0f, 0.0f), 1.0f);
        }
    }

    public void EndTransition()
    {

    }
}
