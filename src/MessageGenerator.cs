using UnityEngine;
using System.Collections.Generic;

// This is an helper class that knows about sending messages to multiple listeners.
// The class was created since SenMessageToListener is not virtual and wont propogate.
public abstract class MessageGenerator : MonoBehaviour
{
    public List<MessageListener> m_Listeners;

    public abstract MessageGenerator Get();

    /// <summary>
    /// Each listener's whole GameObject receives the message through Unity's SendMessage.
    /// </summary>
    public void SendMessageToListeners(string message)
    {
        // Listeners get the message in list order. A null entry pauses the editor, and the loop
        // goes on with the next listener.
        foreach (MessageListener listener in m_Listeners)
        {
            if (listener != null)
                listener.SendMessage(message);
            else
            {
                Debug.Break();
            }
        }
    }

    public void SendMessageToListeners(string message, float fltValue)
    {
        foreach (MessageListener listener in m_Listeners)
        {
            // A null entry raises a debugger break and is then skipped.
            if (listener != null)
                listener.SendMessage(message, fltValue);
            else
                Debug.DebugBreak();
        }
    }
    public void SendMessageToListeners(string message, Object obj)
    {
        foreach (MessageListener listener in m_Listeners)
        {
            if (listener != null)
                listener.SendMessage(message, obj);
            else
                Debug.DebugBreak();
        }
    }


}
