using UnityEngine;
using XX;

namespace PixelLiner
{
    /// <summary>
    /// Plays the poses of the loaded character into the MeshFilter beside it: each frame is shown
    /// for its crf60 frames, and the sequence goes back to loop_to after its last frame (a
    /// negative loop_to holds the last frame).
    /// </summary>
    public class PxlCharaAnimator : MonoBehaviour
    {
        public string pose_title = "";
        public AIM pose_aim = AIM.R;
        private Color32 color_ = new Color32(255, 255, 255, 255);

        private PxlCharacter Chara;
        private PxlPose Pose;
        private PxlSequence Sq;
        private PxlFrame CurFrame;
        private int frame_i;
        private float t_frame;
        private Mesh Ms;

        public Color32 color
        {
            get { return color_; }
            set
            {
                color_ = value;
                redraw();
            }
        }

        private void Awake()
        {
            Ms = new Mesh();
            GetComponent<MeshFilter>().mesh = Ms;
        }

        private void Update()
        {
            if (Sq == null && !fineSequence(0)) return;
            t_frame += Time.deltaTime * 60f;
            int frame_pre = frame_i;
            while (t_frame >= Sq.getFrame(frame_i).crf60)
            {
                t_frame -= Sq.getFrame(frame_i).crf60;
                if (frame_i < Sq.countFrames() - 1)
                {
                    frame_i++;
                }
                else if (Sq.loop_to >= 0)
                {
                    frame_i = Sq.loop_to;
                }
                else
                {
                    t_frame = 0;
                    break;
                }
            }
            if (frame_i != frame_pre) redraw();
        }

        /// <summary>
        /// Changes the pose. The same pose keeps playing; a new one starts at frame start_frame
        /// (0 when negative).
        /// </summary>
        public void setPose(string title, int start_frame)
        {
            if (title == pose_title && Pose != null) return;
            pose_title = title;
            Pose = null;
            fineSequence(start_frame < 0 ? 0 : start_frame);
        }

        /// <summary>
        /// Changes the aim. A new aim goes on from the current frame, or from start_frame when it
        /// is 0 or more.
        /// </summary>
        public void setAim(AIM aim, int start_frame)
        {
            if (aim == pose_aim && Sq != null) return;
            pose_aim = aim;
            fineSequence(start_frame < 0 ? frame_i : start_frame);
        }

        public Texture2D getCurrentTexture()
        {
            return CurFrame != null ? CurFrame.getImageTexture() : null;
        }

        private bool fineSequence(int start_frame)
        {
            if (Chara == null) Chara = PxlsLoader.getLoadedCharacter();
            if (Chara == null) return false;
            if (Pose == null) Pose = Chara.getPoseByName(pose_title);
            Sq = Pose != null ? Pose.getSequence((int)pose_aim) : null;
            if (Sq == null)
            {
                redraw();
                return false;
            }
            frame_i = X.MMX(0, start_frame, Sq.countFrames() - 1);
            t_frame = 0;
            redraw();
            return true;
        }

        private void redraw()
        {
            CurFrame = Sq != null ? Sq.getFrame(frame_i) : null;
            Ms.Clear();
            if (CurFrame == null) return;
            Mesh Src = CurFrame.getDrawnMesh();
            Color32[] Asrc = Src.colors32;
            var Acolor = new Color32[Asrc.Length];
            // The tint multiplies the colours of the frame's own mesh, which stays shared.
            for (int i = 0; i < Asrc.Length; i++)
            {
                Acolor[i] = new Color32(
                    (byte)(Asrc[i].r * color_.r / 255), (byte)(Asrc[i].g * color_.g / 255),
                    (byte)(Asrc[i].b * color_.b / 255), (byte)(Asrc[i].a * color_.a / 255));
            }
            Ms.vertices = Src.vertices;
            Ms.uv = Src.uv;
            Ms.colors32 = Acolor;
            Ms.triangles = Src.triangles;
            Ms.RecalculateBounds();
        }
    }
}
