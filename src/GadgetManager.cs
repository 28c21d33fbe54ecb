using UnityEngine;

/// <summary>
/// Spawns the gadgets of the runner in parentGameObject: each one is a new object with a Gadgets
/// component that flies, waits or rides along until it reaches the other runner.
/// </summary>
public class GadgetManager
{
	public GameObject parentGameObject;

	/// <summary>
	/// The shuriken flies along the runner's forward, raised by angle degrees (30 on a slope).
	/// </summary>
	public void SpawnShuriken(float angle, Transform node, Gadgets.EvolutionStage stage)
	{
		Transform parent = parentGameObject.transform;
		Vector3 direction = Quaternion.AngleAxis(-angle, parent.right) * parent.forward;
		Spawn("Shuriken", GameGlobals.GadgetType.eGT_Shuriken, node, direction);
	}

	public void SpawnFreezeMine(Transform node)
	{
		Spawn("FreezeMine", GameGlobals.GadgetType.eGT_FreezeMine, node, Vector3.zero);
	}

	public void SpawnBlackHole(Transform node)
	{
		Spawn("BlackHole", GameGlobals.GadgetType.eGT_Vortex, node, parentGameObject.transform.forward);
	}

	/// <summary>
	/// The force punch rides on the runner until the other runner is within reach ahead.
	/// </summary>
	public void SpawnForcePunch()
	{
		Gadgets forcePunch = Spawn("ForcePunch", GameGlobals.GadgetType.eGT_ForcePunch, null, Vector3.zero);
		forcePunch.transform.parent = parentGameObject.transform;
	}

	private Gadgets Spawn(string name, GameGlobals.GadgetType type, Transform node, Vector3 direction)
	{
		GameObject gadgetObject = new GameObject(name);
		gadgetObject.transform.position = (node != null) ? node.position : parentGameObject.transform.position + Vector3.up;
		Gadgets gadget = gadgetObject.AddComponent<Gadgets>();
		gadget.Launch(type, parentGameObject.GetComponent<Player>(), direction);
		return gadget;
	}
}
