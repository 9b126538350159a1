// Stand-in for NGUI's UIGrid: parents the rows it is given and keeps their list; lays nothing out.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	List<Transform> rows;

	List<Transform> Rows
	{
		get { if (rows == null) rows = new List<Transform>(); return rows; }
	}

	public void AddChild(Transform trans)
	{
		trans.parent = transform;
		Rows.Add(trans);
	}

	// Takes the row off the list only: it stays a child of the grid, as in NGUI.
	public bool RemoveChild(Transform t)
	{
		return Rows.Remove(t);
	}
}
