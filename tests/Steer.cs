using Player;
using UnityEngine;

// Test helper for the stage jobs: start GameMain on a stage, and steer the player under the
// falling stars with the arrow keys.
public static class Steer
{
	// Starts GameMain on the given stage and steps until the stage runs.
	public static Session Stage(Session s, int stage)
	{
		GM.start_stage = stage;
		s.Start("GameMain");
		s.RunUntil(() => GM.Stt != null, 120);
		return s;
	}

	// Each frame holds Left or Right towards the drop of those kinds (stars if none is named)
	// nearest to the ground; true once cond holds.
	public static bool CatchUntil(Session s, System.Func<bool> cond, int maxFrames, params GM.OBJ[] kinds)
	{
		if (kinds.Length == 0)
		{
			kinds = new[] { GM.OBJ.STAR, GM.OBJ.STARL };
		}
		for (int i = 0; i < maxFrames && !s.Quit; i++)
		{
			if (cond())
			{
				return true;
			}
			DropObject d = Nearest(kinds);
			if (d != null)
			{
				Toward(s, d.transform.position.x);
			}
			s.Step();
		}
		return cond();
	}

	// Holds the arrow towards x for the next frame, unless the player is already there.
	public static void Toward(Session s, float x)
	{
		float dx = x - GM.CS.transform.position.x;
		if (dx > 0.1f)
		{
			s.Hold("RightArrow");
		}
		else if (dx < -0.1f)
		{
			s.Hold("LeftArrow");
		}
	}

	// The live drop of those kinds nearest to the ground (a waiting one if none falls yet).
	public static DropObject Nearest(params GM.OBJ[] kinds)
	{
		DropObject best = null;
		float best_key = float.MaxValue;
		foreach (DropObject d in Object.FindObjectsOfType<DropObject>())
		{
			if (!d.gameObject.activeInHierarchy || d.getDropItem() == null || d.isDropped()
				|| System.Array.IndexOf(kinds, d.objtype) < 0)
			{
				continue;
			}
			int prepare = Kit.Field<int>(d, "prepare");
			float key = prepare > 0 ? 1000f + prepare : d.transform.position.y;
			if (key < best_key)
			{
				best_key = key;
				best = d;
			}
		}
		return best;
	}
}
