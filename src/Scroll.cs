using UnityEngine;

using System.Collections.Generic;

//scrolling control
public class Scroll : MonoBehaviour
{
	//scrolling content data
	public Transform m_StartPos;			//parent game object
	public Transform m_EndPos;			//end of scroll
	public GameObject m_ScrollingList;	//child of parent
	public float m_ScrollSpeed;			//move speed
	public List<GameObject> m_objs;		//dummy objects
	public List<string> m_Data;			//actual content

	int startIndex = 0;					//startIndex in list

	public float _listheight; 

	//cached vars for smooth scrolling 
	Vector3 _targetPos;			
	float _scrollY = 0;
	
	/// <summary>
	/// Scrolling list that recycles a fixed pool of objects over a longer data list.
	/// </summary>
	void Start()
	{
		PoulateList();
	}

	void Update()
	{	
		CheckInput();
		Move();		
		PoulateList();
	}

	//look for user input to control scroll
	void CheckInput()
	{
		if(Input.GetMouseButton(0))
		{
			_scrollY += Input.GetAxis("Mouse Y");			
		}
	}

	//use python like slicing to get content and populate into child items
	void PoulateList()
	{
		for (int i = 0; i < m_objs.Count; i++)
		{
			// Requires m_Data to hold at least startIndex + m_objs.Count entries, or indexing
			// throws.
			m_objs[i].name = m_Data[startIndex + i];
		}
	}

	//Move Meathod
	void Move()
	{
		_targetPos = new Vector3(m_ScrollingList.transform.position.x, _scrollY, m_ScrollingList.transform.position.z);

		m_ScrollingList.transform.position = Vector3.MoveTowards(m_ScrollingList.transform.position, _targetPos, m_ScrollSpeed);

		// Each row is 2 units tall, so 10 rows with a 6 unit view let the scroll range span 14
		// units above the start.
		_scrollY = Mathf.Clamp(_scrollY, m_StartPos.position.y, m_StartPos.position.y + m_Data.Count * 2 - _listheight); //* 2 - is the height of holder object

		Debug.Log(_scrollY);

		// Walks backwards because items are removed and re-added to the list within the loop.
		for (int i = m_objs.Count-1; i >= 0; i--)
		{
			GameObject current = m_objs[i];

			
			if(current.transform.position.y >= (m_StartPos.position.y + current.transform.localScale.y)  || current.transform.position.y < (m_StartPos.position.y - _listheight))
			{
				current.SetActive(false);
			}
			else
			{
				current.SetActive(true);
			}
			

			
			//cheking object position heigher than start height + offset which is of object for up direction
			if(current.transform.position.y > m_StartPos.position.y + current.transform.localScale.y + 2.0f)	//* 2 - is height of objects, 
			{
				// A row leaving the top is moved below the last row only while unseen data remains
				// below.
				if(startIndex + m_objs.Count < m_Data.Count)
				{
					m_objs.Remove(current);

					// Reads the new last row after removal, placing the recycled row 2 units below
					// it.
					current.transform.localPosition = new Vector3(0.0f, m_objs[m_objs.Count-1].transform.localPosition.y - 2.0f, 0.0f);	// * 2 - is height of object

					m_objs.Add(current);

					startIndex++;
				}
			}// checking negative offset for down direction
			else if (current.transform.position.y < (m_StartPos.position.y - _listheight - 2.0f) && startIndex > 0)
			{
				m_objs.Remove(current);

				current.transform.localPosition = new Vector3(0.0f, m_objs[0].transform.localPosition.y + 2.0f, 0.0f);

				m_objs.Insert(0, current);

				startIndex--;
			}
		}
	}
}
