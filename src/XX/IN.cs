/*
 * Sets up the game's shared systems once, tracks keyboard state frame by frame, and offers static
 * helpers for making, finding and placing GameObjects and for pausing registered objects. Awake
 * keeps only the first instance, fixes the resolution and frame rate, records the screen size,
 * hands four materials to MTRX and runs the other systems' init calls. Update then, every frame,
 * ages each key counter, overwrites it from this frame's key events, and drives the particle
 * setter, sound and BGM. The query methods read those counters, and the pause registry they share
 * is created in Awake, so it must run before any AssignPauseable or PauseMem call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	public class IN : MonoBehaviour
	{
		/// <summary>
		/// Pixels per world unit; the ppu property and the PosP overloads divide by it.
		/// </summary>
		public readonly int pixelsPerUnit = 64;
		[SerializeField]
		private Material MaterialForNormal;
		[SerializeField]
		private Material MaterialForAdd;
		[SerializeField]
		private Material MaterialForNormalSprite;
		[SerializeField]
		private Material MaterialForAddSprite;
		[SerializeField]
		private GameObject GobEfParticleManager;
		/// <summary>
		/// The first instance to run Awake; later instances destroy themselves, and the static
		/// helpers fall back to its hierarchy root.
		/// </summary>
		public static IN _stage = null;
		/// <summary>
		/// Requested window size; Awake replaces both with the real screen size, so after start-up
		/// they hold actual pixels.
		/// </summary>
		public static float w = 1120f;
		public static float h = 540f;
		/// <summary>
		/// Half of w and h, e.g. 1120 by 540 gives 560 and 270.
		/// </summary>
		public static float wh;
		public static float hh;
		public static Transform Trs = null;
		public static int totalframe = 0;
		/// <summary>
		/// Key counters: 0 idle, 1 on the frame of the press, rising by one each held frame, and -1
		/// for the single frame of release.
		/// </summary>
		private static int mvZ = 0;
		private static int mvX = 0;
		private static int mvC = 0;
		private static int mvA = 0;
		private static int mvD = 0;
		private static int mvS = 0;
		private static int mvW = 0;
		private static int mvEsc = 0;
		private static int mvL = 0;
		private static int mvR = 0;
		private static int mvT = 0;
		private static int mvB = 0;
		private static int mvDebug = 0;
		public static bool need_particlesetter_run = false;
		/// <summary>
		/// Objects registered for pausing, keyed by the object itself, so registering it again
		/// replaces its entry.
		/// </summary>
		private static Dictionary<UnityEngine.Object, PauseMemItem> OPauseable;
		public static float ppu
		{
			get
			{
				return (float)IN._stage.pixelsPerUnit;
			}
		}
		private void Awake()
		{
			// A second instance destroys both its GameObject and itself, so the first one's
			// statics are left as they are.
			if (IN._stage != null)
			{
				IN.DestroyOne(this.gameObject);
				IN.DestroyOne(this);
				return;
			}
			// The resolution is forced only in standalone players or when X.DEBUG_PLAYER is set.
			if (IN.isPlayer())
			{
				Screen.SetResolution((int)IN.w, (int)IN.h, Screen.fullScreenMode, 60);
			}
			Application.targetFrameRate = 60;
			// Read back from Screen because the platform may not give the requested size.
			IN.w = (float)Screen.width;
			IN.h = (float)Screen.height;
			IN.wh = IN.w / 2f;
			IN.hh = IN.h / 2f;
			MTRX.MtrNormal = this.MaterialForNormal;
			MTRX.MtrAdd = this.MaterialForAdd;
			MTRX.MtrSpriteNormal = this.MaterialForNormalSprite;
			MTRX.MtrSpriteAdd = this.MaterialForAddSprite;
			X._stage = (IN._stage = this);
			IN.Trs = base.transform;
			IN.OPauseable = new Dictionary<UnityEngine.Object, PauseMemItem>();
			// These init calls run after _stage and the materials are set, so the systems they
			// start can already reach them.
			REG.initReg();
			X.init1();
			MTRX.init1();
			TX.initTx();
			EffectItemGbg.initEffectItemGbg();
			SND.init1();
			BGM.initBgm();
			if (this.GobEfParticleManager != null)
			{
				// The particle manager is cloned at the world origin and hung under this object,
				// so it survives scene loads with it.
				IN.AttachZero(this.GobEfParticleManager, base.transform);
			}
		}
		private void Start()
		{
			// Keeps this object, and so every child under it, alive when scenes change.
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		}
		public static GameObject CreateGob(MonoBehaviour Parent, string append_name = "-child")
		{
			return IN.CreateGob(Parent.gameObject, append_name);
		}
		/// <summary>
		/// Parenting with worldPositionStays false leaves the child at its parent's local origin;
		/// layer and tag are copied so the child sorts and filters the same way.
		/// </summary>
		public static GameObject CreateGob(GameObject Parent, string append_name = "-child")
		{
			GameObject gameObject = new GameObject(Parent.name + append_name);
			gameObject.transform.SetParent(Parent.transform, false);
			gameObject.layer = Parent.layer;
			gameObject.tag = Parent.tag;
			return gameObject;
		}
		/// <summary>
		/// SetParent keeps world position here, so the clone stays at the world origin rather than
		/// at the parent's local zero.
		/// </summary>
		public static GameObject AttachZero(GameObject _S, Transform Parent = null)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(_S, Vector3.zero, Quaternion.identity);
			if (Parent != null)
			{
				gameObject.transform.SetParent(Parent);
			}
			return gameObject;
		}
		/// <summary>
		/// Only direct children are searched, and the first one with the exact name wins; a null
		/// Trs searches the root of the stage's hierarchy.
		/// </summary>
		public static Transform FindChild(Transform Trs, string name)
		{
			if (Trs == null)
			{
				Trs = IN._stage.transform.root;
			}
			foreach (Transform transform in Trs.transform)
			{
				if (transform.gameObject.name == name)
				{
					return transform;
				}
			}
			return null;
		}
		public static GameObject Find(string name, GameObject Gob = null)
		{
			return IN.Find(name, (Gob == null) ? IN._stage.transform.root : Gob.transform);
		}
		/// <summary>
		/// A path such as "A/B/C" is split at its first slash: a direct child named "A" is found
		/// and the rest, "B/C", is searched under it. The result is null when any segment is
		/// missing.
		/// </summary>
		public static GameObject Find(string name, Transform Trs)
		{
			if (Trs == null)
			{
				Trs = IN._stage.transform.root;
			}
			string rest = string.Empty;
			int slash = name.IndexOf("/");
			if (slash >= 0)
			{
				rest = TX.slice(name, slash + 1);
				name = TX.slice(name, 0, slash);
			}
			foreach (Transform transform in Trs.transform)
			{
				GameObject gameObject = transform.gameObject;
				if (gameObject.name == name)
				{
					// When several siblings share a name, only the first is followed, even if the
					// path fails under it.
					return (rest == string.Empty) ? gameObject : IN.Find(rest, transform);
				}
			}
			return null;
		}
		public static Transform Scl(Transform Tr, float x, float y, float z = 1f)
		{
			Tr.localScale = new Vector3(x, y, z);
			return Tr;
		}
		public static Transform Scl(GameObject Tr, float x, float y, float z = 1f)
		{
			return IN.Scl(Tr.transform, x, y, z);
		}
		public static Transform Scl(MonoBehaviour Tr, float x, float y, float z = 1f)
		{
			return IN.Scl(Tr.transform, x, y, z);
		}
		public static Transform Pos(Transform Tr, float x, float y, float z = 0f)
		{
			Tr.localPosition = new Vector3(x, y, z);
			return Tr;
		}
		public static Transform Pos(GameObject Tr, float x, float y, float z = 0f)
		{
			return IN.Pos(Tr.transform, x, y, z);
		}
		public static Transform Pos(MonoBehaviour Tr, float x, float y, float z = 0f)
		{
			return IN.Pos(Tr.transform, x, y, z);
		}
		/// <summary>
		/// Values are in pixels, e.g. x = 128 with ppu 64 gives a local x of 2 units.
		/// </summary>
		public static Transform PosP(Transform Tr, float x, float y, float z = 0f)
		{
			Tr.localPosition = new Vector3(x * 1f / IN.ppu, y * 1f / IN.ppu, z * 1f / IN.ppu);
			return Tr;
		}
		public static Transform PosP(GameObject Tr, float x, float y, float z = 0f)
		{
			return IN.Pos(Tr.transform, x * 1f / IN.ppu, y * 1f / IN.ppu, z * 1f / IN.ppu);
		}
		public static Transform PosP(MonoBehaviour Tr, float x, float y, float z = 0f)
		{
			return IN.Pos(Tr.transform, x * 1f / IN.ppu, y * 1f / IN.ppu, z * 1f / IN.ppu);
		}
		public static void DestroyOne(UnityEngine.Object _S)
		{
			UnityEngine.Object.Destroy(_S);
		}
		/// <summary>
		/// Resets every key counter except mvDebug, so a key held across the reset is not seen
		/// again until it is pressed anew.
		/// </summary>
		public void clear()
		{
			IN.mvZ = 0;
			IN.mvX = 0;
			IN.mvC = 0;
			IN.mvEsc = 0;
			IN.mvA = 0;
			IN.mvD = 0;
			IN.mvS = 0;
			IN.mvW = 0;
			IN.mvL = 0;
			IN.mvR = 0;
			IN.mvT = 0;
			IN.mvB = 0;
		}
		private void Update()
		{
			IN.totalframe++;
			// X.D is true each frame when X.AF is 1 or less; otherwise only when totalframe is
			// divisible by it, e.g. AF 3 gives frames 3, 6, 9.
			X.D = (X.AF <= 1 || IN.totalframe % X.AF == 0);
			// Ageing runs before the key events are read, so a press shows as 1 on its own frame,
			// as 2 on the next, and a -1 release turns back to 0 one frame later.
			if (IN.mvZ != 0)
			{
				IN.mvZ++;
			}
			if (IN.mvX != 0)
			{
				IN.mvX++;
			}
			if (IN.mvC != 0)
			{
				IN.mvC++;
			}
			if (IN.mvEsc != 0)
			{
				IN.mvEsc++;
			}
			if (IN.mvA != 0)
			{
				IN.mvA++;
			}
			if (IN.mvS != 0)
			{
				IN.mvS++;
			}
			if (IN.mvD != 0)
			{
				IN.mvD++;
			}
			if (IN.mvW != 0)
			{
				IN.mvW++;
			}
			if (IN.mvL != 0)
			{
				IN.mvL++;
			}
			if (IN.mvR != 0)
			{
				IN.mvR++;
			}
			if (IN.mvT != 0)
			{
				IN.mvT++;
			}
			if (IN.mvB != 0)
			{
				IN.mvB++;
			}
			if (IN.mvDebug != 0)
			{
				IN.mvDebug++;
			}
			// Return is an alias for Z; if both are down, releasing either one marks Z as
			// released.
			if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Return))
			{
				IN.mvZ = 1;
			}
			else if (Input.GetKeyUp(KeyCode.Z) || Input.GetKeyUp(KeyCode.Return))
			{
				IN.mvZ = -1;
			}
			if (Input.GetKeyDown(KeyCode.X))
			{
				IN.mvX = 1;
			}
			else if (Input.GetKeyUp(KeyCode.X))
			{
				IN.mvX = -1;
			}
			if (Input.GetKeyDown(KeyCode.C))
			{
				IN.mvC = 1;
			}
			else if (Input.GetKeyUp(KeyCode.C))
			{
				IN.mvC = -1;
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				IN.mvEsc = 1;
			}
			else if (Input.GetKeyUp(KeyCode.Escape))
			{
				IN.mvEsc = -1;
			}
			if (Input.GetKeyDown(KeyCode.A))
			{
				IN.mvA = 1;
			}
			else if (Input.GetKeyUp(KeyCode.A))
			{
				IN.mvA = -1;
			}
			if (Input.GetKeyDown(KeyCode.S))
			{
				IN.mvS = 1;
			}
			else if (Input.GetKeyUp(KeyCode.S))
			{
				IN.mvS = -1;
			}
			if (Input.GetKeyDown(KeyCode.D))
			{
				IN.mvD = 1;
			}
			else if (Input.GetKeyUp(KeyCode.D))
			{
				IN.mvD = -1;
			}
			if (Input.GetKeyDown(KeyCode.W))
			{
				IN.mvW = 1;
			}
			else if (Input.GetKeyUp(KeyCode.W))
			{
				IN.mvW = -1;
			}
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				IN.mvL = 1;
			}
			else if (Input.GetKeyUp(KeyCode.LeftArrow))
			{
				IN.mvL = -1;
			}
			if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				IN.mvR = 1;
			}
			else if (Input.GetKeyUp(KeyCode.RightArrow))
			{
				IN.mvR = -1;
			}
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				IN.mvT = 1;
			}
			else if (Input.GetKeyUp(KeyCode.UpArrow))
			{
				IN.mvT = -1;
			}
			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				IN.mvB = 1;
			}
			else if (Input.GetKeyUp(KeyCode.DownArrow))
			{
				IN.mvB = -1;
			}
			// The debug key only changes state in debug builds, but its counter is still aged in
			// every build.
			if (X.DEBUG)
			{
				if (Input.GetKeyDown(KeyCode.Y))
				{
					IN.mvDebug = 1;
				}
				else if (Input.GetKeyUp(KeyCode.Y))
				{
					IN.mvDebug = -1;
				}
			}
			// The particle setter runs only once something has requested it and no pause is
			// holding it.
			if (IN.need_particlesetter_run && !EfParticleSetter.pause_temporary)
			{
				EfParticleSetter.runSetter(1);
			}
			if (SND.active_bit != 0)
			{
				SND.runSound();
			}
			BGM.runBGM();
		}
		public static bool isRightOn()
		{
			return IN.mvR > 0;
		}
		public static bool isLeftOn()
		{
			return IN.mvL > 0;
		}
		public static bool isRightPushDown()
		{
			return IN.mvR == 1;
		}
		public static bool isLeftPushDown()
		{
			return IN.mvL == 1;
		}
		public static bool isRightUp()
		{
			return IN.mvR == -1;
		}
		public static bool isLeftUp()
		{
			return IN.mvL == -1;
		}
		public static bool isTopOn()
		{
			return IN.mvT > 0;
		}
		public static bool isBottomOn()
		{
			return IN.mvB > 0;
		}
		public static bool isTopPushDown()
		{
			return IN.mvT == 1;
		}
		public static bool isBottomPushDown()
		{
			return IN.mvB == 1;
		}
		public static bool isTopUp()
		{
			return IN.mvT == -1;
		}
		public static bool isBottomUp()
		{
			return IN.mvB == -1;
		}
		/// <summary>
		/// Only Y is polled for this, and only while X.DEBUG is true.
		/// </summary>
		public static bool isDebugOn()
		{
			return IN.mvDebug > 0;
		}
		public static bool isZPushDown()
		{
			return IN.mvZ == 1;
		}
		public static bool isZOn()
		{
			return IN.mvZ > 0;
		}
		public static bool isZUp()
		{
			return IN.mvZ == -1;
		}
		public static bool isXPushDown()
		{
			return IN.mvX == 1;
		}
		public static bool isXOn()
		{
			return IN.mvX > 0;
		}
		public static bool isXUp()
		{
			return IN.mvX == -1;
		}
		public static bool isCPushDown()
		{
			return IN.mvC == 1;
		}
		public static bool isCOn()
		{
			return IN.mvC > 0;
		}
		public static bool isCUp()
		{
			return IN.mvC == -1;
		}
		public static bool isAPushDown()
		{
			return IN.mvA == 1;
		}
		public static bool isAOn()
		{
			return IN.mvA > 0;
		}
		public static bool isAUp()
		{
			return IN.mvA == -1;
		}
		public static bool isSPushDown()
		{
			return IN.mvS == 1;
		}
		public static bool isSOn()
		{
			return IN.mvS > 0;
		}
		public static bool isSUp()
		{
			return IN.mvS == -1;
		}
		public static bool isDPushDown()
		{
			return IN.mvD == 1;
		}
		public static bool isDOn()
		{
			return IN.mvD > 0;
		}
		public static bool isDUp()
		{
			return IN.mvD == -1;
		}
		public static bool isWPushDown()
		{
			return IN.mvW == 1;
		}
		public static bool isWOn()
		{
			return IN.mvW > 0;
		}
		public static bool isWUp()
		{
			return IN.mvW == -1;
		}
		public static bool isEscPushDown()
		{
			return IN.mvEsc == 1;
		}
		public static bool isEscOn()
		{
			return IN.mvEsc > 0;
		}
		public static bool isEscUp()
		{
			return IN.mvEsc == -1;
		}
		public static bool isMousePushDown()
		{
			return Input.GetMouseButtonDown(0);
		}
		public static bool isMouseOn()
		{
			return Input.GetMouseButton(0);
		}
		public static bool isMouseUp()
		{
			return Input.GetMouseButtonUp(0);
		}
		/// <summary>
		/// Confirm: a fresh Z or Return press, or a left click on this frame.
		/// </summary>
		public static bool kettei()
		{
			return IN.isZPushDown() || IN.isMousePushDown();
		}
		/// <summary>
		/// Z, X, Escape or a left click, any of them pressed on this frame.
		/// </summary>
		public static bool kettei3()
		{
			return IN.isZPushDown() || IN.isXPushDown() || IN.isEscPushDown() || IN.isMousePushDown();
		}
		public static bool kettei3On()
		{
			return IN.isZOn() || IN.isXOn() || IN.isEscOn() || IN.isMouseOn();
		}
		/// <summary>
		/// X or Escape pressed on this frame.
		/// </summary>
		public static bool cancel2()
		{
			return IN.isXPushDown() || IN.isEscPushDown();
		}
		/// <summary>
		/// Converts through the main camera and drops z when it becomes a Vector2.
		/// </summary>
		public static Vector2 getMousePos()
		{
			return Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		public static void AssignPauseable(MonoBehaviour Mb)
		{
			IN.OPauseable[Mb] = new PauseMemItemMonoBehaviour(Mb);
		}
		public static void AssignPauseable(Rigidbody2D R2D)
		{
			IN.OPauseable[R2D] = new PauseMemItemRigidbody(R2D);
		}
		/// <summary>
		/// Also lifts the particle pause, so clearing the registry during a pause leaves nothing
		/// stopped.
		/// </summary>
		public static void ClearPauseable()
		{
			IN.OPauseable.Clear();
			EfParticleSetter.pause_temporary = false;
		}
		public static bool isPlayer()
		{
			// True in standalone Windows, macOS and Linux players, or whenever X.DEBUG_PLAYER
			// forces it.
			return X.DEBUG_PLAYER || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer;
		}
		/// <summary>
		/// Always returns false; Application.Quit does nothing in the editor.
		/// </summary>
		public static bool quitGame()
		{
			Application.Quit();
			return false;
		}
		/// <summary>
		/// Pauses every registered item; the particle setter is also stopped unless
		/// particle_setter_stop is false.
		/// </summary>
		public static void PauseMem(bool particle_setter_stop = true)
		{
			foreach (KeyValuePair<UnityEngine.Object, PauseMemItem> current in IN.OPauseable)
			{
				current.Value.Pause();
			}
			if (particle_setter_stop)
			{
				EfParticleSetter.pause_temporary = true;
			}
		}
		/// <summary>
		/// Mirrors PauseMem; passing false leaves the particle setter paused even though the
		/// registered items resume.
		/// </summary>
		public static void ResumeMem(bool particle_setter_resume = true)
		{
			foreach (KeyValuePair<UnityEngine.Object, PauseMemItem> current in IN.OPauseable)
			{
				current.Value.Resume();
			}
			if (particle_setter_resume)
			{
				EfParticleSetter.pause_temporary = false;
			}
		}
	}
}
