/*
 * Keeps one DropObjectPool per drop category and routes calls to them. Per-type calls look up a
 * single pool, while run, initS, setEnabled, setEnabledRigidBody and ReleaseAll fan out to every
 * pool. FASTBOMB has no pool of its own and is always served by the BOMB pool, so its drops,
 * losses and counts merge with ordinary bombs.
 */
using System.Collections.Generic;
using UnityEngine;
using XX;

public class DropObjectContainer
{
	/// <summary>
	/// Six pools are built with fixed sizes: 32 for stars and bombs, 8 for each item and 4 for
	/// STARL. Passing any other type except FASTBOMB to the per-type methods makes the dictionary
	/// lookup throw KeyNotFoundException.
	/// </summary>
	public DropObjectContainer(Transform Trans)
	{
		this.OPool = new Dictionary<GM.OBJ, DropObjectPool>();
		this.OPool[GM.OBJ.STAR] = new DropObjectPool(GM.Instance.PrefabStar, Trans, 32, -1);
		this.OPool[GM.OBJ.BOMB] = new DropObjectPool(GM.Instance.PrefabBomb, Trans, 32, -1);
		this.OPool[GM.OBJ._ITEM_BASE] = new DropObjectPool(GM.Instance.PrefabItemCure, Trans, 8, -1);
		this.OPool[GM.OBJ.ITEM_SPEEDUP] = new DropObjectPool(GM.Instance.PrefabItemSpeedup, Trans, 8, -1);
		this.OPool[GM.OBJ.ITEM_SHIELD] = new DropObjectPool(GM.Instance.PrefabItemShield, Trans, 8, -1);
		this.OPool[GM.OBJ.STARL] = new DropObjectPool(GM.Instance.PrefabStarL, Trans, 4, -1);
	}

	public DropObject Make(StageStt Stt, DropItem Di, float level)
	{
		GM.OBJ objcat = ((Di.objtype != GM.OBJ.FASTBOMB) ? Di.objtype : GM.OBJ.BOMB);
		DropObjectPool dropObjectPool = this.OPool[objcat];
		DropObject result = dropObjectPool.Make(Stt, Di, level);
		return result;
	}

	public void AddLostCount(GM.OBJ objtype)
	{
		GM.OBJ objcat = ((objtype != GM.OBJ.FASTBOMB) ? objtype : GM.OBJ.BOMB);
		DropObjectPool dropObjectPool = this.OPool[objcat];
		dropObjectPool.AddLostCount();
	}

	public int getLostCount(GM.OBJ objtype)
	{
		GM.OBJ objcat = ((objtype != GM.OBJ.FASTBOMB) ? objtype : GM.OBJ.BOMB);
		DropObjectPool dropObjectPool = this.OPool[objcat];
		return dropObjectPool.getLostCount();
	}

	public bool run()
	{
		bool active = false;
		foreach (KeyValuePair<GM.OBJ, DropObjectPool> keyValuePair in OPool)
		{
			// run() sits left of || so every pool is stepped on each call. With active on the
			// left, short-circuiting would skip the remaining pools once one pool reported
			// activity.
			active = keyValuePair.Value.run() || active;
		}
		return active;
	}

	public void initS()
	{
		foreach (KeyValuePair<GM.OBJ, DropObjectPool> keyValuePair in OPool)
		{
			keyValuePair.Value.initS();
		}
	}

	public void setEnabled<T>(bool f) where T : MonoBehaviour
	{
		foreach (KeyValuePair<GM.OBJ, DropObjectPool> keyValuePair in OPool)
		{
			keyValuePair.Value.setEnabled<T>(f);
		}
	}

	public void setEnabledRigidBody(bool f)
	{
		foreach (KeyValuePair<GM.OBJ, DropObjectPool> keyValuePair in OPool)
		{
			keyValuePair.Value.setEnabledRigidBody(f);
		}
	}

	public void ReleaseAll()
	{
		foreach (KeyValuePair<GM.OBJ, DropObjectPool> keyValuePair in OPool)
		{
			keyValuePair.Value.ReleaseAll();
		}
	}

	/// <summary>
	/// Passing DEF as the type sums over all pools. The level is passed through unchanged, and
	/// DropObjectPool reads -1 as every level.
	/// </summary>
	public int getDropCount(GM.OBJ objtype = GM.OBJ.DEF, int level = -1)
	{
		if (objtype == GM.OBJ.DEF)
		{
			int cnt = 0;
			{
				foreach (KeyValuePair<GM.OBJ, DropObjectPool> keyValuePair in OPool)
				{
					cnt += keyValuePair.Value.getDropCount(level);
				}
			}
			return cnt;
		}
		GM.OBJ objcat = ((objtype != GM.OBJ.FASTBOMB) ? objtype : GM.OBJ.BOMB);
		DropObjectPool dropObjectPool = this.OPool[objcat];
		return dropObjectPool.getDropCount(level);
	}

	private Dictionary<GM.OBJ, DropObjectPool> OPool;
}
