/*
 * Plain data record for one object to drop: type, spawn position, speeds, start rotation and start
 * delay.
 */
using UnityEngine;
using XX;

public class DropItem
{
	public DropItem(GM.OBJ _objtype)
	{
		this.objtype = _objtype;
	}
	public GM.OBJ objtype;
	public bool fast;
	public float xspd;
	public float yspd;
	public float _x;
	public float _y;
	public int prepare;
	public float timeRecover;
	public int starLScore;
	public float _rotation01;
	public string endless_pat;
	public int levelmax;
}
