/*
 * Turns mouse drag and scroll-wheel input into logical offsets on a transparent button and reports
 * them through three callback lists: state init, state quit and changed. Init callbacks can veto
 * entering a state, since every callback must return true. A press records the mouse position, and
 * each Update derives changed_x/changed_y from the mouse delta until release. The wheel is polled
 * every Update, and its state ends after a few frames without wheel input. Only one state is held
 * at a time, so entering one ends the other.
 */
using UnityEngine;

namespace XX {

    /// <summary>
    /// O部品をパース可能な領域を確保する (ドラッグ,スワイプ,ホイールにより、座標が変化する)
    /// このボタン１つでスクロールボタンを生成するのは無理
    /// 
    /// 座標のロジカルな変化しか記録しない。スクロールをココで行うと座標演算がスクリーン依存してしまう。
    /// Canvas等でズームした時の対策方法は、ただフルスケールサイズの pivot=(0.5,0.5) のパネル内で
    /// 演算を行うだけ。
    /// 
    /// </summary>
    public class aBtnScrollableArea : aBtn {

        // decl & define & handle {
        public enum STATE {
            OFFLINE=0,
            GRAB=1,
            SWIPE=2,
            WHEEL=3
        };
        /// <summary>
        /// Bit masks used both by alloc_actions, to enable input kinds, and by quitState, to pick
        /// which states to end.
        /// </summary>
        public const int BIT_GRAB  = 1<<0;
        public const int BIT_SWIPE = 1<<1;
        public const int BIT_WHEEL = 1<<2;
        public const int BIT_ALL   = 255;
        private STATE state;

        public float changed_x;
        public float changed_y;
        public float changed_wheel;

        public Vector2 GrabInitPos;
        public Vector2 GrabInitXy;
        public float grab_ratio_x = 1.0f; // x方向のリニア値を算出するための掴み型の除算
        public float grab_ratio_y = 1.0f; // y方向のリニア値を算出するための掴み型の除算
        public int alloc_actions = BIT_ALL;

        /// <summary>
        /// Countdown of idle wheel frames, reloaded to WHEEL_MAXT on every frame with wheel input.
        /// </summary>
        public int wheel_t;
        private const int WHEEL_MAXT = 4;

        protected override void Awake() {
            base.Awake();
            this.skin = "transparent";
            this.addDownFn(new FnBtnBindings(this.fnGrabDown));
            this.addUpFn(new FnBtnBindings(this.fnGrabUp));
        }

        protected override void Update() {
            base.Update();
            if ((this.alloc_actions&BIT_WHEEL)>0) {
                float v = Input.GetAxis("Mouse ScrollWheel");
                // Entering the wheel state needs nonzero input, a state other than wheel, and
                // approval from every init callback; any grab is ended first.
                if (v!=0 && this.state!=STATE.WHEEL && this.runFnScaBindings(this.AFnStateInitFn, STATE.WHEEL)) {
                    this.quitState(BIT_ALL&~BIT_WHEEL);
                    this.state = STATE.WHEEL;
                }
                if (this.state==STATE.WHEEL) {
                    if (v!=0) {
                        this.wheel_t=WHEEL_MAXT;
                        this.changed_wheel = v;
                        this.runFnScaBindings(this.AFnChanged, STATE.WHEEL);
                    } else {
                        this.changed_wheel = 0;
                        // After the last scrolled frame wheel_t is 4, so idle frames count it 3,
                        // 2, 1, 0 and the state ends on the fourth one.
                        if ((--this.wheel_t)==0) {
                            this.quitState(BIT_WHEEL);
                        }
                    }
                }
            } // wheel
            if (this.state==STATE.GRAB) {
                Vector2 pos = IN.getMousePos() - this.GrabInitPos;
                // Example: with GrabInitXy (0,0), a mouse move of (10,-4) and both ratios 2, the
                // result is x = -20 and y = 8.
                float x = this.GrabInitXy.x - pos.x * this.grab_ratio_x;
                float y = this.GrabInitXy.y - pos.y * this.grab_ratio_y;
                // Changed callbacks fire only when the offset actually moves, not on every frame
                // of the grab.
                if (x!=this.changed_x || y!=this.changed_y) {
                    this.changed_x = x;
                    this.changed_y = y;
                    this.runFnScaBindings(this.AFnChanged, this.state);
                }
            }
        }

        private bool fnGrabDown(aBtn B) {
            if ((this.alloc_actions&BIT_GRAB)>0) {
                this.GrabInitPos = IN.getMousePos();
                // Reset before the init callbacks run; they receive this button and may set
                // GrabInitXy to a starting offset, which is then copied into changed_x/changed_y.
                this.GrabInitXy = new Vector2(0,0);
                if (this.runFnScaBindings(this.AFnStateInitFn, STATE.GRAB)) {
                    this.quitState(BIT_ALL); // ※ドラッグ以外を禁止しているかも知れない
                    this.changed_x = this.GrabInitXy.x;
                    this.changed_y = this.GrabInitXy.y;
                    this.state = STATE.GRAB;
                }
            }
            return true;
        }
        private bool fnGrabUp(aBtn B) {
            quitState(BIT_GRAB);
            return true;
        }

        public void quitState(int bit=BIT_ALL) {
            if ((bit&BIT_GRAB)>0 && this.state==STATE.GRAB) {
                // The state is cleared before the quit callbacks run, so a callback that calls
                // quitState again does not fire them twice.
                this.state = STATE.OFFLINE;
                this.runFnScaBindings(this.AFnStateQuitFn, STATE.GRAB);
            }
            if ((bit&BIT_WHEEL)>0 && this.state==STATE.WHEEL) {
                this.state = STATE.OFFLINE;
                this.runFnScaBindings(this.AFnStateQuitFn, STATE.WHEEL);
            }
        }

        public override void hide() {
            base.hide();
            this.quitState(BIT_ALL);
            this.state = STATE.OFFLINE;
        }

        // scrollable fn. { 
        private FnScrollableAreaBindings[] AFnStateInitFn;
        private FnScrollableAreaBindings[] AFnStateQuitFn;
        private FnScrollableAreaBindings[] AFnChanged;
        
        public aBtn addStateInitFn(FnScrollableAreaBindings Fn ) {
            aBtn.addFnT<FnScrollableAreaBindings>(ref this.AFnStateInitFn, Fn);
            return this;
        }
        public aBtn addStateQuitFn(FnScrollableAreaBindings Fn ) {
            aBtn.addFnT<FnScrollableAreaBindings>(ref this.AFnStateQuitFn, Fn);
            return this;
        }
        public aBtn addChangedFn(FnScrollableAreaBindings Fn ) {
            aBtn.addFnT<FnScrollableAreaBindings>(ref this.AFnChanged, Fn);
            return this;
        }

        private bool runFnScaBindings(FnScrollableAreaBindings[] AFn, STATE state) {
            // A missing list counts as approval. The loop stops at the first null entry, and every
            // callback before it runs even after one returns false.
            if (AFn==null) { return true; }
            bool r=true;
            int L = AFn.Length;
            for (int i=0; i<L; ++i) {
                FnScrollableAreaBindings Fn = AFn[i];
                if (Fn==null) { return r; }
                r = Fn(this, state) && r;
            }
            return r;
        }
        
        // } scrollable fn.

        // }
    }

} // end.
