/*
 * Tutorial screen: a page-through viewer that shows one texture from m_TutImages on a plane. LEFT
 * and RIGHT step through the images, clamped to the list ends, and show or hide the arrows to
 * match. OnEnable restarts at the first image. Leaving the screen unloads unused assets, and
 * disabling it asks the ad manager for an interstitial.
 */
using UnityEngine;

public class Tutorials : ScreenManager {

	public Transform leftArrow;
	public Transform rightArrow;
	public Object[] m_TutImages;
    public GameObject imgeDispPlane;

    private int currentValue;
    void OnEnable()
    {
        currentValue = 0;
        iTween.FadeTo(leftArrow.gameObject, 0.5f, 0.1f);
        iTween.FadeTo(rightArrow.gameObject, 0.5f, 0.1f);
        // The images are stored as Object and cast to Texture. The list needs at least one entry.
        imgeDispPlane.GetComponent<Renderer>().material.mainTexture = (Texture)m_TutImages[currentValue];
        SetArrowsVisibility();
	}

	public void OnClick (Transform button)
	{
		switch (button.name)
		{
            case "LEFT":
                currentValue--;
                // Stepping past either end stays on the first or last image, so extra clicks
                // re-apply the same texture.
                if (currentValue < 0)
                {
                    currentValue = 0;
                }
                imgeDispPlane.GetComponent<Renderer>().material.mainTexture = (Texture)m_TutImages[currentValue];
                SetArrowsVisibility();
                break;

            case "RIGHT":
                currentValue++;
                if (currentValue > m_TutImages.Length - 1)
                {
                    currentValue = m_TutImages.Length - 1;
                }
                imgeDispPlane.GetComponent<Renderer>().material.mainTexture = (Texture)m_TutImages[currentValue];
                SetArrowsVisibility();
                break;

            case "SKIPTOMENU":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.MainMenu);
			break;
		}
	}

    private void SetArrowsVisibility ()
    {
        leftArrow.gameObject.SetActive(true);
        rightArrow.gameObject.SetActive(true);
        // With a single image, index 0 is also the last one. Because of else-if, only the right
        // arrow is then hidden.
        if (currentValue == m_TutImages.Length - 1)
        {
            rightArrow.gameObject.SetActive(false);
        }
        else if (currentValue == 0)
        {
            leftArrow.gameObject.SetActive(false);
        }
    }

    public void StartTransition()
    {
        ScreenManager.Instance.Title.text = "TUTORIAL";
		iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0.0f, 5.0f, 0.0f), 3.0f);
    }

    public void EndTransition()
    {
        Resources.UnloadUnusedAssets();
    }

    void OnDisable()
    {
        // Each time this screen is disabled, a splash interstitial is requested from GameGlobals.
        GameGlobals.Get().AdmanagerRef.ShowSplashInterstitial();
    }
}
