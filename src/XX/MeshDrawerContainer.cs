/*
 * Pools MeshDrawer objects in a growable array so requests in each draw pass reuse existing
 * drawers. Get scans the slots in order and returns the first drawer whose activateIf accepts the
 * arguments, or fills the first empty slot, recording in draw_max how many slots are in use. Draw
 * draws those slots, copies the count to pre_draw_max and resets draw_max, so RedrawSameMesh can
 * repeat the last drawn set.
 */
using System;
using UnityEngine;

namespace XX
{
	public class MeshDrawerContainer
	{
		public MeshDrawerContainer()
		{
			// Every construction resets this shared static rotation; a zero angle gives the
			// identity rotation.
			MeshDrawerContainer.MeshQuaternion = Quaternion.AngleAxis(0f, new Vector3(1f, 0f, 0f));
			this.AMd = new MeshDrawer[16];
		}

		public MeshDrawer Get(Material Mtr, bool is_bottom, Color32 _Col, C32 ColForGrd = null, bool _colorassign2mtr = false)
		{
			int len = this.AMd.Length;
			for (int i = 0; i < len; i++)
			{
				MeshDrawer Md = this.AMd[i];
				if (Md == null)
				{
					Md = (this.AMd[i] = new MeshDrawer().activate(Mtr, is_bottom, _Col, ColForGrd, _colorassign2mtr));
					// Slots are filled strictly in order, so the first empty slot means every
					// later slot is also empty.
					this.draw_max = i + 1;
					return Md;
				}
				if (Md.activateIf(Mtr, is_bottom, _Col, ColForGrd, _colorassign2mtr))
				{
					this.draw_max = X.Mx<int>(i + 1, this.draw_max);
					return Md;
				}
			}
			// When no slot fits, capacity doubles (16 to 32), the new drawer goes at index 16, and
			// draw_max becomes 17.
			Array.Resize<MeshDrawer>(ref this.AMd, len * 2);
			this.AMd[len] = new MeshDrawer().activate(Mtr, is_bottom, _Col, ColForGrd, _colorassign2mtr);
			this.draw_max = len + 1;
			return this.AMd[len];
		}

		public void Draw(int top_layer, int bottom_layer, bool temporary = false, Camera CameraForMesh = null)
		{
			if (this.draw_max == 0)
			{
				this.pre_draw_max = 0;
				return;
			}
			for (int i = 0; i < this.draw_max; i++)
			{
				this.AMd[i].Draw(top_layer, bottom_layer, temporary, CameraForMesh);
			}
			this.pre_draw_max = this.draw_max;
			// Drawers stay in their slots for reuse, and the next pass of Get calls rebuilds the
			// count.
			this.draw_max = 0;
		}

		public void RedrawSameMesh(int top_layer, int bottom_layer, Camera CameraForMesh = null)
		{
			if (this.pre_draw_max == 0)
			{
				return;
			}
			for (int i = 0; i < this.pre_draw_max; i++)
			{
				this.AMd[i].RedrawSameMesh(top_layer, bottom_layer, CameraForMesh);
			}
		}

		public void clear()
		{
			int len = this.AMd.Length;
			for (int i = 0; i < len; i++)
			{
				// The array keeps its grown length, so capacity survives clearing.
				this.AMd[i] = null;
			}
			this.draw_max = 0;
			this.pre_draw_max = 0;
		}

		private MeshDrawer[] AMd;

		public static Quaternion MeshQuaternion;

		private int draw_max;

		private int pre_draw_max;
	}
}
