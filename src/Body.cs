using UnityEngine;

/// <summary>
/// A body-part hitbox that takes hits.
/// </summary>
public class Body : Defender
{
}
