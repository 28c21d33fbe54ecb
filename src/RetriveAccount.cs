/*
 * Draws a username/email field and a password field in OnGUI, but only between StartTransition and
 * EndTransition. Each frame, UIHelper.Instance.m_ShowPassword decides whether the password is
 * drawn as plain or masked text. OnClick acts only on the "FORGOT PASSWORD" button, which opens
 * the ForgotPassword screen.
 */
using UnityEngine;

public class RetriveAccount : ScreenManager {

    public string email;
    public string password;
	public Rect pos;
	public GUIStyle style;
    /// <summary>
    /// The initializer runs when the component is constructed, so UIHelper.Instance must already
    /// exist then.
    /// </summary>
    private Vector3 posL = UIHelper.Instance.m_InitialCamPosition;
    private bool isGUIfieldsRequired;
    private bool m_EnableHack;
    private float m_HackDeActiveTime;

    void Start()
    {
        // These are placeholders; while masked, the password placeholder appears as eight
        // asterisks.
        email = "ENTER USERNAME / E-MAIL ADDRESS";
        password = "PASSWORD";
        m_EnableHack = false;
    }

    void Update()
    {
        
    }

	public void OnClick( Transform button  )
	{
        if (button.name == "FORGOT PASSWORD")
        {
            UIHelper.Instance.GoTo(UIHelper.ScreenList.ForgotPassword);
        }
	}

	void OnGUI()
	{
		if( isGUIfieldsRequired )
		{
			
			float posL = -(Screen.height/(Screen.height*3.2f));
			
			Matrix4x4 oldGUIMatrix = GUI.matrix;
			
			GUI.skin.settings.cursorColor = Color.black;
            
			email = GUI.TextField( GUIHelper.screenRect( pos, true  ), email,  style  );

            // The flag is read on every GUI pass, so toggling it switches the field on the next
            // repaint.
            if (UIHelper.Instance.m_ShowPassword)
            {
                password = GUI.TextField(GUIHelper.screenRect(new Rect(0.2f, 0.42f, 0.66f, 0.12f), true), password, style);
            }
            else
            {
                password = GUI.PasswordField(GUIHelper.screenRect(new Rect(0.2f, 0.42f, 0.66f, 0.12f), true), password, '*', style);
            }

            
			
			// The same 30- and 15-character limits apply as on the account screen.
			if(email.Length >30)
			{
                email = email.Remove(30);
			}
			if( password.Length >15 )
			{
				password = password.Remove( 15 );
			}
			
			GUI.matrix = oldGUIMatrix;
		}
	}
	
    public void StartTransition()
    {
		isGUIfieldsRequired = true;
	}
    public void EndTransition( )
    {
		isGUIfieldsRequired = false;
    }
}
