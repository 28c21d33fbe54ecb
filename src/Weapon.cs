using UnityEngine;

/// <summary>
/// An attacking hitbox on a held or special weapon rather than on a limb.
/// </summary>
public class Weapon : Attacker
{
}
