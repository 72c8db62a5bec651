/*
 * Serializable data holder grouping counts, squad dimensions, a 2D position and a creation flag,
 * with no behaviour of its own.
 */
using System ;
using UnityEngine;

[System.Serializable]
public class ClassFS
{
	public int count;
	public int count_max;
	
	public int scr_count;
	
	public int squad_width;
	public int squad_height;
	
	public Vector2 pos;
	
	public bool create;
}
