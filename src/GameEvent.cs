/*
 * Runs a serializable list of game commands in array order, handing each one the same transform.
 */
using UnityEngine;

[System.Serializable]
public class GameEvent
    {
    // The attack functions to execute.
    public GameCommand[]	         m_AllCommandsToExecute;

        #region Public Methods
    public void Execute(Transform transformToExecute)
        {
        // A null array runs nothing, and an empty one loops zero times.
        if (m_AllCommandsToExecute != null)
            {
            for (int i = 0; i < m_AllCommandsToExecute.Length; i++)
                {
                m_AllCommandsToExecute[i].Execute(transformToExecute);
                }
            }
        }
        #endregion // Public Methods
    }
