using UnityEngine;

/// <summary>
/// The torso's hitbox.
/// </summary>
public class Torso : Body
{
}
