/*
 * Holds the frames of one pose aim together with its size, body and shift offsets, loop target and
 * per-frame sound names. It can read itself from bytes, make a mirrored copy, and write its frames
 * into a shared list.
 */
using System;
using UnityEngine;
using PixelLiner;
using PixelLiner.PixelLinerLib;
using XX;

namespace PixelLiner {
    public class PxlSequence {
        public PxlCharacter pChar;
        public PxlPose pPose;

        public int width;
        public int height;
        public PxlFrame[] AFrm;

        public int loop_to;
        public int bodyx   = 0;
        public int bodyy   = 0;
        public int shiftx  = 0;
        public int shifty  = 0;
        public string[] Aframe_snd;

        public PxlSequence(PxlPose _pPose, PxlFrame[] _AFrame=null) {
            pChar = _pPose.pChar;
            pPose = _pPose;
            AFrm  = _AFrame==null ? new PxlFrame[0] : _AFrame;
        }

        public int countFrames() {
            return AFrm.Length;
        }
        
        public PxlFrame getFrame(int i) {
            return AFrm[i];
        }

        public int ListupFrames(PxlFrame[] _AFrame, int j) {
            int W = this.countFrames();
            for (int i = 0; i < W; i++) {
                // _AFrame must have room from j onward. The return value is the index after the
                // last frame written.
                _AFrame[j++] = AFrm[i];
            }
            return j;
        }

        public PxlSequence cpFlip(bool flip_x = true, bool flip_y = false) {
            int count  = countFrames();
            PxlFrame[] Fcopied = new PxlFrame[count];
            PxlSequence Sq = new PxlSequence(this.pPose, Fcopied);
            Sq.width   = this.width; 
            Sq.height  = this.height; 
            Sq.loop_to = this.loop_to;
            // Mirroring negates the offsets on the flipped axis. Each frame is copied through
            // PxlFrame.cpFlip with the new sequence as its owner.
            Sq.bodyx   = (flip_x ? -1 : 1) * this.bodyx;
            Sq.bodyy   = (flip_y ? -1 : 1) * this.bodyy;
            Sq.shiftx  = (flip_x ? -1 : 1) * this.shiftx;
            Sq.shifty  = (flip_y ? -1 : 1) * this.shifty;
            for (int i = 0; i < count; i++) {
                Fcopied[i] = AFrm[i].cpFlip(Sq, flip_x, flip_y);
            }
            return Sq;
        }

        public bool readFromBytes(ByteArray BaBase) {
            ByteArray Ba  = new ByteArray();
            // The header is length-prefixed and read from its own buffer. A failure inside it is
            // swallowed, and BaBase still continues right after the header.
            uint capacity = BaBase.readUnsignedInt();
            BaBase.readBytes(Ba, 0, capacity);

            try {
                Ba.readByte();

                width   = Ba.readUShort();
                height  = Ba.readUShort();
                bodyx   = Ba.readShort();
                bodyy   = Ba.readShort();
                shiftx  = Ba.readShort();
                shifty  = Ba.readShort();
                loop_to = Ba.readShort();

                int snd_count = Ba.readUShort();
                if (snd_count>0) {
                    Aframe_snd = new string[snd_count];
                    for (int i = 0; i < snd_count; i++) {
                        Aframe_snd[i] = Ba.readString("utf-8");
                    }
                }
            } catch { }

            int Wframe = BaBase.readUShort();
            Array.Resize<PxlFrame>(ref AFrm, Wframe);

            int used = 0;
            // Frames that fail to read are dropped, and the rest are packed to the front. Each
            // kept frame adds to the character's frame_count.
            for (int i = 0; i < Wframe; i++) {
                PxlFrame Frm = new PxlFrame(this);
                if (Frm.readFromBytes(BaBase)) {
                    AFrm[used++] = Frm;
                    pChar.frame_count++;
                }
            }
            Wframe = used;
            Array.Resize<PxlFrame>(ref AFrm, used);
            if (Aframe_snd!=null) {
                // The sound list is cut down, or padded with null, to one entry per kept frame.
                Array.Resize<string>(ref Aframe_snd, Wframe);
            }

            // loop_to is capped at the last frame. With 5 frames and loop_to 9 it becomes 4.
            this.loop_to = X.Mn(Wframe-1, this.loop_to);

            // With no frames the result is false, and PxlPose then discards this sequence.
            return Wframe > 0;
        }
    }
}
