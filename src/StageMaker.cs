/*
 * Keeps a static stock of DropItem arrays keyed by GM.OBJ, from which stage code takes items. init
 * replaces Ostack and fills it from a StageInfo, so it must run before the other static methods.
 * stackAppend adds items into a 1000-slot array per type. getByObjType moves some or all of a
 * type's items into a caller's array. removeByObjType drops a type's array, and the count and
 * print methods read what is left.
 */
using System.Collections.Generic;
using UnityEngine;
using XX;

public class StageMaker
{
	public StageMaker()
	{
	}
	public static void init(StageInfo SInfo)
	{
		StageMaker.Ostack = new Dictionary<GM.OBJ, DropItem[]>();
		StageMaker.stackAppend(GM.OBJ.STAR, SInfo.norma + SInfo.miss);
		// Bombs are split by fastbombrate. With 10 bombs and a rate of 0.3, 3 become FASTBOMB and
		// 7 stay BOMB.
		int fastcnt = Mathf.RoundToInt((float)SInfo.bomb * SInfo.fastbombrate);
		StageMaker.stackAppend(GM.OBJ.BOMB, SInfo.bomb - fastcnt);
		StageMaker.stackAppend(GM.OBJ.FASTBOMB, fastcnt);
		for (int i = 0; i < SInfo.gitems.Length; i++)
		{
			// Entries of gitems are keyed as 1000 plus their index.
			StageMaker.stackAppend((GM.OBJ)(1000 + i), SInfo.gitems[i]);
		}
	}
	public static void getByObjType(DropItem[] Aret, GM.OBJ objtype = GM.OBJ.DEF, int count = -1000, bool unshift = false)
	{
		// A specific type wraps count in a one-entry dictionary. With DEF, only the default count
		// of -1000 reaches the taking overload.
		if (objtype != GM.OBJ.DEF)
		{
			Dictionary<GM.OBJ, int> OCnt = new Dictionary<GM.OBJ, int>();
			OCnt[objtype] = count;
			StageMaker.getByObjType(Aret, objtype, OCnt, unshift);
			return;
		}
		if (count == -1000)
		{
			StageMaker.getByObjType(Aret, objtype, null, unshift);
			return;
		}
	}
	public static void getByObjType(DropItem[] Aret, GM.OBJ objtype, Dictionary<GM.OBJ, int> OCnt, bool unshift = false)
	{
		// The keys are copied first because entries are reassigned inside the loop.
		List<GM.OBJ> list = new List<GM.OBJ>(StageMaker.Ostack.Keys);
		foreach (GM.OBJ key in list)
		{
			DropItem[] Aitem = StageMaker.Ostack[key];
			if (Aitem != null && (key == objtype || objtype == GM.OBJ.DEF))
			{
				int cnt = ((OCnt == null) ? -1000 : OCnt[objtype]);
				if (cnt != -1000)
				{
					// A negative count means leave that many behind. With 12 items and cnt -3, 9
					// are taken. A type that would leave all of its items is skipped.
					if (cnt < 0)
					{
						cnt = X.countNotEmpty<DropItem>(StageMaker.Ostack[key]) + cnt;
						if (cnt <= 0)
						{
							continue;
						}
					}
					if (unshift)
					{
						// The moved items are copies of Aitem[0], so every slot of one type is
						// taken to hold the same item.
						X.unshiftToEmptyA<DropItem>(Aret, X.makeEmptyArray<DropItem>(X.Mn<int>(X.countNotEmpty<DropItem>(Aitem), cnt), Aitem[0], null));
					}
					else
					{
						X.pushToEmptyA<DropItem>(Aret, X.makeEmptyArray<DropItem>(X.Mn<int>(X.countNotEmpty<DropItem>(Aitem), cnt), Aitem[0], null));
					}
					// Taking is capped by the items present, and shiftEmpty removes cnt slots from
					// the front of the stock.
					X.shiftEmpty<DropItem>(Aitem, cnt, 0);
					StageMaker.Ostack[key] = Aitem;
				}
				else
				{
					if (unshift)
					{
						X.unshiftToEmptyA<DropItem>(Aret, Aitem);
					}
					else
					{
						X.pushToEmptyA<DropItem>(Aret, Aitem);
					}
					// The default count of -1000 hands over the whole array and leaves a null
					// entry, which the counting methods treat as 0.
					StageMaker.Ostack[key] = null;
				}
			}
		}
	}
	public static void removeByObjType(GM.OBJ objtype)
	{
		List<GM.OBJ> list = new List<GM.OBJ>(StageMaker.Ostack.Keys);
		using (List<GM.OBJ>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GM.OBJ key = enumerator.Current;
				DropItem[] Aitem = StageMaker.Ostack[key];
				if (Aitem != null && (key == objtype || objtype == GM.OBJ.DEF))
				{
					StageMaker.Ostack[key] = null;
				}
			}
		}
	}
	private void restoreByObjType(GM.OBJ objtype)
	{
	}
	public static int get_rest_item(GM.OBJ objtype = GM.OBJ.DEF)
	{
		int cnt = 0;
		foreach (KeyValuePair<GM.OBJ, DropItem[]> keyValuePair in StageMaker.Ostack)
		{
			GM.OBJ key = keyValuePair.Key;
			DropItem[] value = keyValuePair.Value;
			if (value != null && (key == objtype || objtype == GM.OBJ.DEF))
			{
				cnt += X.countNotEmpty<DropItem>(value);
			}
		}
		return cnt;
	}
	public static bool exists_rest_item()
	{
		foreach (KeyValuePair<GM.OBJ, DropItem[]> keyValuePair in StageMaker.Ostack)
		{
			DropItem[] value = keyValuePair.Value;
			// Only slot 0 is checked, so this relies on each array keeping its items packed at the
			// front.
			if (value != null && value.Length != 0 && value[0] != null)
			{
				return true;
			}
		}
		return false;
	}
	public static void stackAppend(GM.OBJ objtype, int kaisu = 1)
	{
		DropItem[] Aitem = (StageMaker.Ostack.ContainsKey(objtype) ? StageMaker.Ostack[objtype] : null);
		if (Aitem == null)
		{
			// The array is created with a fixed size of 1000 on the first append for a type.
			Aitem = new DropItem[1000];
			StageMaker.Ostack[objtype] = Aitem;
		}
		DropItem dropItem = new DropItem(objtype);
		if (objtype == GM.OBJ.FASTBOMB)
		{
			dropItem.fast = true;
		}
		X.pushToEmpty<DropItem>(Aitem, dropItem, kaisu);
	}
	public static string printStack(DropItem[] _array = null)
	{
		if (_array == null)
		{
			return string.Empty;
		}
		string ret = "[";
		for (int i = 0; i < _array.Length; i++)
		{
			if (_array[i] == null)
			{
				continue;
			}
			ret = ret + _array[i].objtype.ToString() + ", ";
		}
		return ret + " /]";
	}
	public static string printStackAll()
	{
		string ret = string.Empty;
		foreach (KeyValuePair<GM.OBJ, DropItem[]> keyValuePair in StageMaker.Ostack)
		{
			// A type whose array was set to null by getByObjType or removeByObjType counts 0.
			ret = ret + ((ret == string.Empty) ? string.Empty : ", ") + keyValuePair.Key.ToString() + "::" + ((keyValuePair.Value == null) ? 0 : X.countNotEmpty<DropItem>(keyValuePair.Value)).ToString();
		}
		return ret;
	}
	private static Dictionary<GM.OBJ, DropItem[]> Ostack;
}
