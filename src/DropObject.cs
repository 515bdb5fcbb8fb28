/*
 * Behaviour for falling stars, items and bombs, reused across drops: initDropObject resets it from
 * a DropItem, and run, called each frame by its owner, returns false when the object should be
 * removed. An object stays invisible and still for prepare frames, then moves with the Rigidbody2D
 * velocity set by fineSpeed and bounces off the side walls. OnTriggerEnter2D only records a player
 * touch, which run consumes each frame: bombs explode and other objects are collected, while
 * objects reaching the ground line are held by an active shield or counted as lost.
 */
using UnityEngine;
using XX;

public class DropObject : MonoBehaviour
{
	public void Awake()
	{
		this.SPR = base.GetComponent<SpriteRenderer>();
		if (this.SPR == null)
		{
			this.MMRD = base.GetComponent<MultiMeshRenderer>();
		}
		this.R2D = base.GetComponent<Rigidbody2D>();
		this.CollisionMain = base.GetComponent<CircleCollider2D>();
		// The first bomb's radius becomes the normal bomb size, and the explosion radius is
		// converted once: 90 / 64 = 1.40625.
		if (base.gameObject.tag == "Bomb" && DropObject.bomb_collision_r0 == 0f)
		{
			DropObject.bomb_collision_r0 = this.CollisionMain.radius;
			DropObject.bomb_collision_extend /= 64f;
		}
	}
	public void initDropObject(DropItem _Di)
	{
		// prepare is -1000 only before the first init, so the pausable drawers are registered once
		// per object even when it is reused.
		bool first = this.prepare == -1000;
		this.Di = _Di;
		this.xspd = this.Di.xspd;
		this.yspd = this.Di.yspd;
		this.shielded = 0;
		this.hitted_pr = false;
		this.hpplus = 0;
		base.transform.position = new Vector3(this.Di._x, this.Di._y, 0f);
		base.transform.rotation = Quaternion.identity;
		this.prepare = this.Di.prepare;
		this.spr_enabled = true;
		this.R2D.velocity = Vector2.zero;
		this.CollisionMain.enabled = true;
		// _rotation01 is a fraction of a full turn; 0.25 gives 90 degrees.
		base.transform.Rotate(new Vector3(0f, 0f, this.Di._rotation01 * 360f));
		if (this.Di.objtype == GM.OBJ.STAR)
		{
			this.hpplus = GM.Stt.LV.starHpCure;
			this.angularVelocity = 127.05882f;
		}
		else if (this.Di.objtype == GM.OBJ.STARL)
		{
			this.hpplus = GM.Stt.LV.starHpCure;
			this.angularVelocity = 0f;
		}
		else
		{
			this.angularVelocity = 0f;
			if (base.gameObject.tag == "Bomb")
			{
				this.hpplus = -GM.Stt.LV.bombDamage;
				// Restores the normal radius after an earlier explosion enlarged it.
				this.CollisionMain.radius = DropObject.bomb_collision_r0;
			}
		}
		if (first)
		{
			if (this.Di.objtype == GM.OBJ._ITEM_BASE || this.Di.objtype == GM.OBJ.ITEM_SHIELD || this.Di.objtype == GM.OBJ.ITEM_SPEEDUP)
			{
				IN.AssignPauseable(base.GetComponent<CircleRotateDrawer>());
			}
			if (this.Di.objtype == GM.OBJ.STARL)
			{
				IN.AssignPauseable(base.GetComponent<StarLargeDrawer>());
			}
		}
		this.sprite_alpha = 0f;
		GM.Gbg.setEGbg("prepare_star", this.Di._x, 4.21875f, (int)this.objtype, this.prepare, 0, true);
	}
	public float sprite_alpha
	{
		set
		{
			if (this.SPR != null)
			{
				X.setSpriteAlpha(this.SPR, value);
			}
			if (this.MMRD != null)
			{
				this.MMRD.setPointsAlpha(value);
			}
		}
	}
	public bool spr_enabled
	{
		set
		{
			if (this.SPR != null)
			{
				this.SPR.enabled = value;
			}
			if (this.MMRD != null)
			{
				if (value)
				{
					this.MMRD.activate();
				}
				else
				{
					this.MMRD.deactivate();
				}
			}
		}
	}
	public void fineSpeed()
	{
		Vector2 velocity = this.R2D.velocity;
		velocity.x = GM.xspeed(this.xspd);
		velocity.y = GM.yspeed(this.yspd);
		this.R2D.velocity = velocity;
		this.R2D.angularVelocity = this.angularVelocity;
	}
	public void setY(float y)
	{
		base.transform.position = new Vector3(base.transform.position.x, y, 0f);
	}
	public bool run()
	{
		bool remove = false;
		// No velocity is applied during prepare; fineSpeed runs once when it ends.
		if (this.prepare > 0)
		{
			this.prepare--;
			if (this.prepare <= 0)
			{
				this.sprite_alpha = 1f;
				this.fineSpeed();
			}
		}
		else
		{
			Vector2 pos = base.transform.position;
			// Reverses only when moving outward past ±6.40625, so an object already beyond the
			// wall is not flipped every frame.
			if ((pos.x >= 6.40625f && this.xspd > 0f) || (pos.x <= -6.40625f && this.xspd < 0f))
			{
				this.xspd *= -1f;
				this.fineSpeed();
			}
			// For bombs shielded means 0 live, 1 exploded. A bomb that lands or is hit enters the
			// effects block once and survives one more frame; on the next run shielded is 1 and it
			// is removed. A landed bomb hides its sprite and stops, with its collider grown to the
			// explosion radius for that frame.
			if (this.objtype == GM.OBJ.BOMB || this.objtype == GM.OBJ.FASTBOMB)
			{
				if (this.shielded == 1 || pos.y <= -2.4375f)
				{
					remove = true;
				}
				if (this.hitted_pr && (!X.DEBUG || !IN.isDebugOn()) && GM.CS.initDamage(pos.x, this.hpplus))
				{
					remove = true;
				}
				if (remove && this.shielded == 0)
				{
					this.shielded = 1;
					GM.EF.setE("mesh_bomb_explode", pos.x, pos.y, 0f, 4, 0);
					GM.EF.PtcN("bomb_explode_circle", pos.x, pos.y, DropObject.bomb_collision_extend * IN.ppu, 0, 0);
					GM.EF.PtcN("bomb_explode_rest", pos.x, pos.y, DropObject.bomb_collision_extend * IN.ppu - 5f, 0, 3);
					SND.play("dropbomb");
					remove = false;
					if (!this.hitted_pr)
					{
						this.spr_enabled = false;
						this.CollisionMain.radius = DropObject.bomb_collision_extend;
						this.R2D.velocity = Vector2.zero;
						GM.Qu.Vib(2f, 9, -1f, 0);
					}
				}
			}
			else
			{
				bool is_star = this.objtype == GM.OBJ.STAR || this.objtype == GM.OBJ.STARL;
				if ((this.hitted_pr || (X.DEBUG && IN.isDebugOn())) && this.getStar())
				{
					remove = true;
				}
				else if (pos.y <= -2.4375f || this.shielded > 0)
				{
					// For stars and items shielded counts frames held on the ground line, up to
					// 160 while the shield is active; the second X.COSI argument drops from 31 to
					// 11 in the last 60 frames.
					if (this.shielded < 160 && GM.isShieldActive())
					{
						if (this.yspd != 0f)
						{
							this.xspd = (this.yspd = 0f);
							this.fineSpeed();
						}
						this.setY(-2.4375f);
						this.shielded++;
						if (X.D)
						{
							this.sprite_alpha = 0.6f + 0.2f * X.COSI((float)this.shielded, (float)((160 - this.shielded < 60) ? 11 : 31));
						}
					}
					else
					{
						// Without a shield, or after 160 frames, the object counts as lost.
						GM.DropCon.AddLostCount(this.objtype);
						remove = true;
						GM.EF.PtcST(is_star ? "drop_star" : "drop_item", new float[]
						{
							pos.x,
							GM.underpos
						});
						if (is_star)
						{
							if (GM.isEndless())
							{
								GM.UiCntData.AddStarRightCount(1);
							}
							GM.UiClock.addval(GM.Stt.dropLostTimeLevel, true);
							GM.Stt.checkFastMiss();
						}
					}
				}
			}
			// Cleared every frame, so only touches since the last run count.
			this.hitted_pr = false;
		}
		return !remove;
	}
	/// <summary>
	/// During prepare the velocity stays zero.
	/// </summary>
	public void WakeUpFromPause()
	{
		this.R2D.WakeUp();
		if (this.prepare <= 0)
		{
			this.fineSpeed();
		}
	}
	public bool getStar()
	{
		return GM.CS.initGetStar(this);
	}
	/// <summary>
	/// Heights are measured from the ground line at -2.4375, and objects held on the ground are
	/// never high or low.
	/// </summary>
	public bool isHigh()
	{
		return this.shielded == 0 && base.transform.position.y - -2.4375f > 3.765625f;
	}
	public bool isMiddleHigh()
	{
		return this.shielded == 0 && base.transform.position.y - -2.4375f > 2.03125f;
	}
	public bool isLow()
	{
		return this.shielded == 0 && base.transform.position.y - -2.4375f < 0.734375f;
	}
	public bool isDropped()
	{
		return this.shielded > 0;
	}
	private void OnTriggerEnter2D(Collider2D col)
	{
		// Touches during prepare are ignored.
		if (this.prepare == 0 && col.tag == "Player")
		{
			this.hitted_pr = true;
		}
	}
	public DropItem getDropItem()
	{
		return this.Di;
	}
	public Rigidbody2D getR2D()
	{
		return this.R2D;
	}
	public bool isStar()
	{
		return this.objtype == GM.OBJ.STAR || this.objtype == GM.OBJ.STARL;
	}
	public int shielded;
	public int hpplus;
	/// <summary>
	/// -1000 marks an object never initialized; a positive value is the remaining delay.
	/// </summary>
	private int prepare = -1000;
	private bool hitted_pr;
	private float xspd;
	private float yspd;
	private float angularVelocity;
	private DropItem Di;
	private Rigidbody2D R2D;
	private CircleCollider2D CollisionMain;
	private SpriteRenderer SPR;
	private MultiMeshRenderer MMRD;
	private static float bomb_collision_r0;
	/// <summary>
	/// The first bomb's Awake divides this by 64 once.
	/// </summary>
	private static float bomb_collision_extend = 90f;
	public GM.OBJ objtype
	{
		get
		{
			return this.Di.objtype;
		}
	}
}
