// Stand-in for the AdvancedRagdoll script (outside code, absent here): SynchRagdollIn puts the ragdoll's
// bones into the pose of a living character's same-named bones, so the ragdoll takes over from it.
using System.Collections.Generic;
using UnityEngine;

public class AdvancedRagdoll : MonoBehaviour
{
	public void SynchRagdollIn(Transform source)
	{
		Dictionary<string, Transform> bones = new Dictionary<string, Transform>();
		foreach (Transform bone in source.GetComponentsInChildren<Transform>())
		{
			if (!bones.ContainsKey(bone.name))
				bones[bone.name] = bone;
		}
		transform.position = source.position;
		transform.rotation = source.rotation;
		foreach (Transform bone in GetComponentsInChildren<Transform>())
		{
			Transform match;
			if (bone != transform && bones.TryGetValue(bone.name, out match))
			{
				bone.position = match.position;
				bone.rotation = match.rotation;
			}
		}
	}
}
