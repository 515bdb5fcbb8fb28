/*
 * Extends ObjPool with per-stage bookkeeping. Make takes an object from the pool and logs its
 * integer level in Adrop, and AddLostCount bumps a counter; getDropCount and getLostCount read
 * these back until initS resets them. run steps the active objects and compacts the active array
 * in place.
 */
using System;
using UnityEngine;
using XX;

public class DropObjectPool : ObjPool<DropObject>
{
	public DropObjectPool(GameObject _Gob, Transform _Base, int array_max, int init_pool_count = -1) : base(_Gob, _Base, array_max, init_pool_count)
	{
		// Starts with 256 level slots, and Make doubles the array when it is full.
		this.Adrop = new int[256];
	}

	public void initS()
	{
		this.lostcount = 0;
		X.ALLM1(this.Adrop);
		this.drop_cnt = 0;
	}

	public DropObject Make(StageStt Stt, DropItem Di, float level)
	{
		DropObject dropObject = this.Next();
		dropObject.initDropObject(Di);
		// Growth happens only once every slot is used. For example, the 257th drop resizes the
		// array from 256 to 512 before its level is stored.
		if (this.drop_cnt >= this.Adrop.Length)
		{
			Array.Resize<int>(ref this.Adrop, this.drop_cnt * 2);
		}
		// The cast truncates toward zero, so a level of 2.7 is logged and later matched as 2.
		this.Adrop[this.drop_cnt++] = (int)level;
		return dropObject;
	}

	public void AddLostCount()
	{
		this.lostcount++;
	}

	/// <summary>
	/// Returns whether any object is still active after this step. Example: with five active
	/// objects where items 1 and 3 finish, survivors 0, 2 and 4 end up in slots 0 to 2, slots 3 and
	/// 4 are nulled and LEN_ACT becomes 3.
	/// </summary>
	public bool run()
	{
		int ti = 0;
		int removed = 0;
		for (int i = 0; i < this.LEN_ACT; i++)
		{
			DropObject dropObject;
			if (removed == 0)
			{
				dropObject = this.AItem[i];
			}
			else
			{
				// removed counts the items pooled before i, so each survivor shifts back by that many
				// slots.
				dropObject = (this.AItem[i - removed] = this.AItem[i]);
			}
			if (!dropObject.run())
			{
				this.Pool(1, dropObject);
				removed++;
			}
		}
		if (removed > 0)
		{
			// Clears the vacated tail so the array keeps no references past LEN_ACT.
			ti = this.LEN_ACT - removed;
			while (ti < this.LEN_ACT)
			{
				this.AItem[ti++] = null;
			}
			this.LEN_ACT -= removed;
		}
		return this.LEN_ACT > 0;
	}

	public int getDropCount(int level = -1)
	{
		// A level of -1 returns every drop logged since initS without scanning the array.
		if (level == -1)
		{
			return this.drop_cnt;
		}
		int cnt = 0;
		for (int i = 0; i < this.drop_cnt; i++)
		{
			if (this.Adrop[i] == level)
			{
				cnt++;
			}
		}
		return cnt;
	}

	public int getLostCount()
	{
		return this.lostcount;
	}

	public int getActiveCount()
	{
		return this.LEN_ACT;
	}

	public void setEnabledRigidBody(bool f)
	{
		for (int i = 0; i < this.LEN_ACT; i++)
		{
			DropObject dropObject = this.AItem[i];
			Rigidbody2D R2D = dropObject.getR2D();
			// Only active objects are touched. True makes bodies dynamic again and calls
			// WakeUpFromPause; false makes them kinematic and puts them to sleep.
			if (f)
			{
				R2D.isKinematic = false;
				dropObject.WakeUpFromPause();
			}
			else
			{
				R2D.isKinematic = true;
				R2D.Sleep();
			}
		}
	}

	public int[] Adrop;

	public int drop_cnt;

	public int lostcount;
}
