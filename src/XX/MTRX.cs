/*
 * Holds the game-wide drawing resources in static fields. init1 fills them: fixed colours, the
 * per-blend material tables, two bitmap character sets made from printable ASCII, and sprites
 * loaded from Resources. It sets prepared last. blend2Mtr and blend2MtrMesh create materials
 * lazily and cache them. They index arrays that init1 allocates, so init1 must run before either
 * is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// Shared colours, materials, fonts and images. IN.Awake sets the four designer materials
	/// (MtrNormal, MtrAdd, MtrSpriteNormal, MtrSpriteAdd) and then calls init1.
	/// </summary>
	public static class MTRX
	{
		/// <summary>
		/// Becomes true only after every load in init1 has run.
		/// </summary>
		public static bool prepared;
		public static C32 cola;
		public static Color32 ColWhite;
		public static Color32 ColBlack;
		public static Color32 ColTrnsp;
		public static Font FontLogoTypeGoghic;
		public static Material MtrAdd;
		public static Material MtrNormal;
		public static Material MtrMeshNormal;
		public static Material MtrMeshZW;
		public static Material MtrSpriteAdd;
		public static Material MtrSpriteNormal;
		public static Sprite ImgMadeByUnity;
		public static Sprite ImgStellaLogoL;
		public static Sprite[] ADotKira;
		public static Sprite[] AImgAdComics;
		public static Sprite[] APattern;
		public static Sprite[] ARankStarChar;

		/// <summary>
		/// init1 replaces this dictionary, so character sets added before init1 are dropped.
		/// </summary>
		private static Dictionary<string, BMListChars> OChrs = new Dictionary<string, BMListChars>();
		/// <summary>
		/// Indexed by (int)BLEND. Each slot's dictionary is created by the first blend2Mtr call for
		/// that blend.
		/// </summary>
		private static Dictionary<Texture, Material>[] AOMtrBlend;
		private static Material[] AMtrMesh;
		private static Sprite[] AButtonTitle;

		public static void init1()
		{
			MTRX.OChrs = new Dictionary<string, BMListChars>();
			MTRX.cola = new C32();
			MTRX.ColWhite = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			MTRX.ColBlack = new Color32(0, 0, 0, byte.MaxValue);
			MTRX.ColTrnsp = new Color32(0, 0, 0, 0);
			// Both arrays have BLEND._MAX slots, so any BLEND below _MAX is a valid index.
			MTRX.AOMtrBlend = new Dictionary<Texture, Material>[(int)BLEND._MAX];
			MTRX.AMtrMesh = new Material[(int)BLEND._MAX];
			MTRX.MtrMeshNormal = MTRX.blend2MtrMesh(BLEND.NORMAL);
			MTRX.MtrMeshZW = MTRX.blend2MtrMesh(BLEND.MESHZW);
			// Builds the 95 characters from space (32) to '~' (126), in code order, as the glyph
			// list for both sets.
			string chars = string.Empty;
			for (int i = 32; i <= 126; i++)
			{
				chars += ((char)i).ToString();
			}
			BMListChars Chr = new BMListChars(10, 16);
			Chr.addResourceA("Basic/Font/chrm", chars);
			MTRX.addChrs("ChrM", Chr);
			Chr = new BMListChars(16, 24);
			Chr.addResourceA("Basic/Font/chrl", chars);
			MTRX.addChrs("ChrL", Chr);
			MTRX.ImgStellaLogoL = Resources.Load<Sprite>("Basic/stella_logo_l");
			MTRX.ImgMadeByUnity = Resources.Load<Sprite>("Basic/made_by_unity");
			MTRX.AImgAdComics = Resources.LoadAll<Sprite>("Basic/ad_comics");
			MTRX.APattern = Resources.LoadAll<Sprite>("Basic/pattern");
			MTRX.ADotKira = Resources.LoadAll<Sprite>("Basic/dot_kira");
			MTRX.ARankStarChar = Resources.LoadAll<Sprite>("Basic/rank_star_char");
			MTRX.AButtonTitle = Resources.LoadAll<Sprite>("Basic/button_titles");
			MTRX.FontLogoTypeGoghic = new Font("LogoTypeGothic");
			MTRX.FontLogoTypeGoghic.material = new Material(Shader.Find("GUI/Text Shader"));
			MTRX.prepared = true;
		}

		private static Shader blendShader(BLEND blend, bool mesh)
		{
			// For example, BLEND.NORMAL with mesh gives "XX/Mesh/NORMAL".
			return Shader.Find((mesh ? "XX/Mesh/" : "XX/Sprite/") + blend.ToString());
		}

		/// <summary>
		/// One material per blend and texture, made on first use.
		/// </summary>
		public static Material blend2Mtr(BLEND blend, Texture Tx)
		{
			Dictionary<Texture, Material> OMtr = MTRX.AOMtrBlend[(int)blend];
			if (OMtr == null)
			{
				OMtr = (MTRX.AOMtrBlend[(int)blend] = new Dictionary<Texture, Material>());
			}
			Material Mtr;
			// Keying by texture lets every sprite cut from the same texture share one material.
			if (!OMtr.TryGetValue(Tx, out Mtr))
			{
				Mtr = new Material(MTRX.blendShader(blend, false));
				Mtr.mainTexture = Tx;
				OMtr[Tx] = Mtr;
			}
			return Mtr;
		}

		public static Material blend2Mtr(BLEND blend, Sprite Img)
		{
			return MTRX.blend2Mtr(blend, Img.texture);
		}

		public static Material blend2Mtr(BLEND blend, Sprite[] AImg)
		{
			// Only the first sprite's texture is used. An empty array throws
			// IndexOutOfRangeException.
			return MTRX.blend2Mtr(blend, AImg[0].texture);
		}

		/// <summary>
		/// The untextured material of a blend, for meshes drawn with vertex colours only.
		/// </summary>
		public static Material blend2MtrMesh(BLEND blend)
		{
			Material Mtr = MTRX.AMtrMesh[(int)blend];
			if (Mtr == null)
			{
				Mtr = (MTRX.AMtrMesh[(int)blend] = new Material(MTRX.blendShader(blend, true)));
			}
			return Mtr;
		}

		public static Sprite getButtonTitleSprite(string key)
		{
			// Linear search by sprite name: the first match is returned, and null if there is
			// none.
			for (int i = 0; i < MTRX.AButtonTitle.Length; i++)
			{
				if (MTRX.AButtonTitle[i].name == key)
				{
					return MTRX.AButtonTitle[i];
				}
			}
			return null;
		}

		public static BMListChars getChrs(string key)
		{
			BMListChars Chr;
			// TryGetValue leaves Chr null for an unknown key, so the method returns null.
			MTRX.OChrs.TryGetValue(key, out Chr);
			return Chr;
		}

		public static void addChrs(string key, BMListChars Chr)
		{
			// The indexer replaces any set already stored under this key.
			MTRX.OChrs[key] = Chr;
		}
	}
}
