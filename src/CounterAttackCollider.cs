/*
 * Weapon subclass whose lifecycle overrides only defer to Weapon's own behaviour.
 */
using UnityEngine;

public class CounterAttackCollider : Weapon
{	
	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void Start()
	{
		base.Start ();
	}

	protected override void Update()
	{
		base.Update ();
	}
}
