/*
 * Weights are kept parallel to the objects; call GenerateProbabilityData after the last AddObject,
 * since GetRandomObject draws against the stored total.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Objects with weights; GetRandomObject picks one at random, in proportion to its weight.
/// </summary>
public class ProbabilityGroup<T>
{
	private List<T> m_Objects = new List<T>();
	private List<float> m_Weights = new List<float>();
	private float m_TotalWeight;

	public void AddObject(T obj, float weight)
	{
		m_Objects.Add(obj);
		m_Weights.Add(weight);
	}

	public void GenerateProbabilityData()
	{
		m_TotalWeight = 0.0f;
		foreach (float weight in m_Weights)
		{
			m_TotalWeight += weight;
		}
	}

	public T GetRandomObject()
	{
		float pick = Random.Range(0.0f, m_TotalWeight);
		// Subtracts weights in order until the pick goes negative; the last object takes any
		// remainder, e.g. weights 1 and 3 with pick 2.5 return the second.
		for (int i = 0; i < m_Objects.Count - 1; ++i)
		{
			pick -= m_Weights[i];
			if (pick < 0.0f)
			{
				return m_Objects[i];
			}
		}
		return m_Objects[m_Objects.Count - 1];
	}
}
