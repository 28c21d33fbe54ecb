/*
 * Abstract ScriptableObject base; subclasses set up in OnEnable and act on a Transform through
 * Execute.
 */
using UnityEngine;


public abstract class GameCommand:ScriptableObject
{
	// Methods
	abstract protected void OnEnable();

	public abstract void Execute(Transform transformToExecute);
}
