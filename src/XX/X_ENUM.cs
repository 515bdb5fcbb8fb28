using UnityEngine;
namespace XX
{
	/// <summary>
	// 十字キーの方向値を代入できるビット演算子　UINTで
	/// </summary>

	public enum AIM : uint
	{
		/// <summary>
		/// Values run consecutively from 0: the four sides are 0 to 3, the diagonals 4 to 7, and
		/// ALL is 8.
		/// </summary>
		L = 0,
		T = 1,
		R = 2,
		B = 3,
		LT = 4,
		TR = 5,
		BL = 6,
		RB = 7,
		ALL = 8,
	};
}
namespace XX
{
	/// <summary>
	/// ALIGN 左右の整列
	/// </summary>

	public enum ALIGN
	{
		/// <summary>
		/// The sign gives the side: -1 left, 0 centre, 1 right.
		/// </summary>
		LEFT = -1,
		CENTER = 0,
		RIGHT = 1,
	}
	/// <summary>
	/// ALIGNY 上下の整列
	/// </summary>

	public enum ALIGNY
	{
		/// <summary>
		/// Same sign rule as ALIGN: -1 top, 0 middle, 1 bottom.
		/// </summary>
		TOP = -1,
		MIDDLE = 0,
		BOTTOM = 1,
	};
}
namespace XX
{
	public enum BLEND
	{
		NORMAL = (0),
		ADD = (1),
		MUL = (2),
		NORMALP = (3),
		ADDP = (4),
		MULP = (5),
		NORMALZT = (6),
		MESHZW = (7),
		ADDZT = (8),
		NORMALBORDER8 = (9),
		GDT_NORMALGLOW = 10,
		GDT_NORMALBLUR = 11,
		GDT_ADDGLOW = 12,
		MASK = 13,
		/// <summary>
		/// _MAX equals the number of modes above it (0 to 13 gives 14), so a new mode goes just
		/// before it and _MAX rises by one.
		/// </summary>
		_MAX = 14,
	};
}
namespace XX
{
	enum DCOL
	{
		WHITE = 0,
		BLACK = 1,
		RED = 2,
		BLUE = 3,
		GREEN = 4,
		YELLOW = 5,
		SKY = 6,
		PURPLE = 7,

	}
}
namespace XX
{
	/// <summary>
	/// 描画レイヤーの定義
	/// </summary>

	public enum EFLAY
	{
		/// <summary>
		/// BOTTOM and BOTTOM_NORMAL share 16, so turning 16 back into a name may give either one.
		/// Bottom layers are 16 plus the base layer, e.g. BOTTOM_ADD = 16 + ADD(1) = 17.
		/// </summary>
		BOTTOM = 16,
		NORMAL = 0,
		ADD = 1,
		BOTTOM_NORMAL = 16,
		BOTTOM_ADD = 17,
	}
}
namespace XX
{
	public enum ExpandTYPE
	{
		CIRCLE = -1,
		DAIA = -2
	}

}
namespace XX
{
	/// <summary>
	/// バインド内定義関数　戻り値がbool型
	/// </summary>
	public delegate bool FnBtnBindings(aBtn _B);
}
namespace XX
{
	/// <summary>
	/// LINE描画で頂点毎の数値をもたせたい場合に使用する
	/// </summary>
	/// <param name="B">バインド</param>
	/// <param name="index">配列のindex数　また　ここが描かれる数</param>
	/// <param name="val">配列の値</param>
	public delegate float FnBtnMeterLine(aBtnMeter B, int index, float val);
}
namespace XX
{
	/// <summary>
	/// エフェクトの描画関数
	/// </summary>
	public delegate bool FnEffectRun(EffectItem E);
}
namespace XX
{
	/// <summary>
	/// フラグ達の事柄がすべて完了した時に呼ばれる　戻ってほしくないので　返し値なしのvoidで
	/// </summary>
	public delegate void FnFlaggerCall(Flagger Flg);
}
namespace XX
{
	/// <summary>
	/// 描画
	/// </summary>
	public delegate bool FnPtcDraw(EffectItem EF, EfParticle EFP, uint ran);
	/// <summary>
	/// パーティクルの設置位置
	/// </summary>
	public delegate bool FnPtcExpand(EffectItem EF, EfParticle EFP, float slen, uint ran);
	/// <summary>
	/// 初期設置
	/// </summary>

	public delegate bool FnPtcInit(EfParticle EFP, EfParticleVarContainer mde);

}
namespace XX
{
	/// <summary>
	/// スクロールエリアの描画不要の項目をまだ描画するかどうかの判定
	/// </summary>
	/// <param name="_B">呼び出し元のボタン郡</param>
	public delegate bool FnScrollableAreaBindings(aBtnScrollableArea _B, aBtnScrollableArea.STATE state);
}

namespace XX
{
	/// <summary>
	/// 頂点色の変更
	/// </summary>
	/// <param name="_this">フェードアウトしているボタン</param>
	public delegate bool FnTransFaderColor(TransFader _this, int fcnt, MeshDrawer G, Vector2 Pt, int af);

}
namespace XX
{
	/// <summary>
	/// 文字列が送られてくる
	/// </summary>
	public delegate bool FnTxListener(string str);
}
namespace XX
{
	public delegate float FnZoom(float a);


}
