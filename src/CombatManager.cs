using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds the living enemies in an area of the level.
/// </summary>
public class CombatManager
{
	private static CombatManager m_CombatManager = new CombatManager();

	public static CombatManager Get()
	{
		return m_CombatManager;
	}

	// The enemies in front of position along Z (the side forward points to), at most distance
	// away, and below it by at most height (a little above still counts).
	public List<Enemy> GetEnemyListBelowFront(Vector3 position, Vector3 forward, float height, float distance)
	{
		List<Enemy> enemyList = new List<Enemy>();
		float sign = Mathf.Sign(forward.z);
		foreach (Enemy enemy in Object.FindObjectsOfType(typeof(Enemy)))
		{
			Vector3 delta = enemy.transform.position - position;
			float front = delta.z * sign;
			if (enemy.enabled && front >= 0.0f && front <= distance && delta.y >= -height && delta.y <= 1.0f)
			{
				enemyList.Add(enemy);
			}
		}
		return enemyList;
	}
}
