using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner;
namespace XX
{
	public class MeshDrawer
	{
		public static MeshFilter makeNormalMeshRendererAndFilter(GameObject Gob, Material Mtr) { throw new NotImplementedException(); }
		public static MeshDrawer prepareMeshRenderer(GameObject Gob, Material Mtr, float z, int render_queue) { throw new NotImplementedException(); }
		public Color32 Col;
		public C32 ColGrd;
		public float base_x;
		public float base_y;
		public float base_z;
		public float base_px_x;
		public float base_px_y;
		public float texture_height;
		public UV_SETTYPE uv_settype;
		public float uv_left;
		public float uv_top;
		public float uv_width;
		public float uv_height;
		public float get_ppu() { throw new NotImplementedException(); }
		public MeshDrawer activate(Material Mtr, bool f, Color32 Col, C32 ColGrd, bool f2) { throw new NotImplementedException(); }
		public bool activateIf(Material Mtr, bool f, Color32 Col, C32 ColGrd, bool f2) { throw new NotImplementedException(); }
		public void clear(bool a0 = false, bool a1 = false) { throw new NotImplementedException(); }
		public void updateForMeshRenderer(bool a0 = false) { throw new NotImplementedException(); }
		public void Draw(int x, int y, bool f, Camera Cam) { throw new NotImplementedException(); }
		public void RedrawSameMesh(int x, int y, Camera Cam) { throw new NotImplementedException(); }
		public MeshDrawer setMtrColor(string key, Color32 c) { throw new NotImplementedException(); }
		public MeshDrawer setMtrFloat(string key, float v) { throw new NotImplementedException(); }
		public MeshDrawer initForImgAndTexture(string key, Texture Tx) { throw new NotImplementedException(); }
		public void initForImg(Sprite Img) { throw new NotImplementedException(); }
		public void initForImg(Texture Tx, float x, float y, float w, float h) { throw new NotImplementedException(); }
		public void setPointsAlpha(float a) { throw new NotImplementedException(); }
		public void White() { throw new NotImplementedException(); }
		public void Identity() { throw new NotImplementedException(); }
		public MeshDrawer Rotate(float r) { throw new NotImplementedException(); }
		public void Rotate01(float r) { throw new NotImplementedException(); }
		public void Scale(float sx, float sy) { throw new NotImplementedException(); }
		public void Translate(float x, float y) { throw new NotImplementedException(); }
		public MeshDrawer Pos(float x, float y, C32 C = null) { throw new NotImplementedException(); }
		public MeshDrawer PosD(float x, float y, C32 C) { throw new NotImplementedException(); }
		public void PosReset(int i, float x, float y, C32 C) { throw new NotImplementedException(); }
		public MeshDrawer Tri(int i) { throw new NotImplementedException(); }
		public int PosBezier(int a0, float a1, float a2, float a3, int a4, float a5, int a6, float a7, float a8, bool a9) { throw new NotImplementedException(); }
		public void uvRect(float l, float t, float w, float h, bool f) { throw new NotImplementedException(); }
		public void Arc(int x, int y, float r, float start, float end) { throw new NotImplementedException(); }
		public void BluredCurtain(float a0, float a1, float a2, float a3, float a4, bool a5, bool a6) { throw new NotImplementedException(); }
		public void Box(float x, float y, float w, float h, float thick, bool f) { throw new NotImplementedException(); }
		public void ButtonKadomaruDashed(float x, float y, float w, float h, float t, int count, float thick) { throw new NotImplementedException(); }
		public void Circle(float x, float y, float r, float thick = 0, bool f = false, float a5 = 0, float a6 = 0) { throw new NotImplementedException(); }
		public void CircleB(int x, int y, float r, int a3, int a4, float a5) { throw new NotImplementedException(); }
		public void Line(float x0, float y0, float x1, float y1, float thick, bool f = false, float a6 = 0, float a7 = 0) { throw new NotImplementedException(); }
		public void MIcon(float x, float y, float size, string key) { throw new NotImplementedException(); }
		public void Rect(float x, float y, float w, float h, bool f = false) { throw new NotImplementedException(); }
		public void RectBL(float x, float y, float w, float h, bool f = false) { throw new NotImplementedException(); }
		public void RectBLGradation(float x, float y, float w, float h, GRD grd) { throw new NotImplementedException(); }
		public void RectDoughnut(float a0, float a1, float a2, float a3, float a4, float a5, float a6, float a7, bool a8) { throw new NotImplementedException(); }
		public void Star(float x, float y, float r, float r2, int count, float a5, float a6 = 0, bool a7 = false, float a8 = 0, float a9 = 0) { throw new NotImplementedException(); }
		public void StripedRect(float x, float y, float w, float h, float t, float ratio, float width, bool f) { throw new NotImplementedException(); }
		public void StripedRectBL(float x, float y, float w, float h, float t, float ratio, int width) { throw new NotImplementedException(); }
		public void DrawCen(float x, float y, Sprite Img = null) { throw new NotImplementedException(); }
		public void DrawGraph(float x, float y, Sprite Img = null) { throw new NotImplementedException(); }
		public void DrawRotaGraph(float x, float y, float scale, float rot, Sprite Img, bool f) { throw new NotImplementedException(); }
		public void DrawRotaGraph2(int x, int y, float a2, float a3, float a4, float a5, Sprite Img) { throw new NotImplementedException(); }
		public void DrawRotaGraphSP(float x, float y, float scale, float rot, Sprite Img, bool f) { throw new NotImplementedException(); }
		public void DrawScaleGraph(float x, float y, float sx, float sy, Sprite Img) { throw new NotImplementedException(); }
		public void DrawScaleGraph2(float x, float y, float px, float py, float sx, float sy, Sprite Img = null) { throw new NotImplementedException(); }
	}
}
