/*
 * Turns the one pending network command into a named message for the MessageGenerator listeners.
 * It sends at most one per frame, and only while the game has started and the Timer reports
 * raceStart. NetworkCommand is written from outside; Update sends its message and resets the slot
 * to ePC_Count, which means no command. Awake stores the static reference that Get returns.
 */
using UnityEngine;

public class NetworkMessageGenerator : MessageGenerator
{


    #region VARIABLES
    /// <summary>
    /// A command written before the race starts waits here until it does, and a newer write
    /// replaces it.
    /// </summary>
    Player.PlayerCommands m_networkCommand = Player.PlayerCommands.ePC_Count;
    static NetworkMessageGenerator m_MessageGenerator = null;
    #endregion

    #region PROPERTIES
    public Player.PlayerCommands NetworkCommand
    {
        get { return m_networkCommand; }
        set { m_networkCommand = value; }
    }
    #endregion
    
    #region METHODS
    protected void Awake()
    {
        // A second instance logs an error and pauses the editor, but it still replaces the stored
        // reference.
        if (m_MessageGenerator != null)
        {
            Debug.LogError("Only one instance of 'NetworkMessageGenerator' can be created");
            Debug.Break();
        }
        m_MessageGenerator = this;
    }


    public override MessageGenerator Get()
    {
        return m_MessageGenerator;
    }

    // Update is called once per frame
    protected void Update()
    {
        if ( !( GameGlobals.Get().GameStarted && GameObject.Find( "Timer" ).GetComponent<Timer>().raceStart ) )
            return;

        if (m_networkCommand == Player.PlayerCommands.ePC_Count)
            return;

        if ( m_networkCommand == Player.PlayerCommands.ePC_Up ) {
            SendMessageToListeners("Jump");
        }
        else if ( m_networkCommand == Player.PlayerCommands.ePC_Forward ) {
            SendMessageToListeners("Forward");
        }
        else if ( m_networkCommand == Player.PlayerCommands.ePC_Down ) {
            SendMessageToListeners("Down");
        }
        else if ( m_networkCommand == Player.PlayerCommands.ePC_Backward ) {
            SendMessageToListeners("Backward");
        }
        else if ( m_networkCommand == Player.PlayerCommands.ePC_UseShuriken ) {
            SendMessageToListeners("UseShurikenGadget");
        }
        else if ( m_networkCommand == Player.PlayerCommands.ePC_UseBlackHole ) {
            SendMessageToListeners("UseBlackHoleGadget");
        }
        else if ( m_networkCommand == Player.PlayerCommands.ePC_UseFreezeMine )  {
            SendMessageToListeners("UseFreezeMineGadget");
        }
        else if ( m_networkCommand == Player.PlayerCommands.ePC_UseForcePunchCarry ) {
            SendMessageToListeners("Forcepunch");
        }

        // Cleared even when no branch matched, so unmapped commands are dropped.
        m_networkCommand = Player.PlayerCommands.ePC_Count;
    }
    #endregion
}
