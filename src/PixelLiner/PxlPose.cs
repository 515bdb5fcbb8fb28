/*
 * Reads a pose for a PxlCharacter: a header followed by one sequence per aim, or direction. Aims
 * are L 0, T 1, R 2, B 3, LT 4, TR 5, BL 6 and RB 7. fillEmptyPose then fills the missing aims,
 * first with mirrored copies and then by sharing the sequence of a nearby aim. Two bitmasks keep
 * track: flip_maked marks mirrored slots and copied marks shared ones. isValidAim and isFlipped
 * read them so that ListupFrames lists only the sequences read from the bytes.
 */
using PixelLiner.PixelLinerLib;
using UnityEngine;
using XX;

namespace PixelLiner {
    public class PxlPose {
        public static readonly int AIM_BYTE_CAP = 10;
        public static readonly uint A_T = 1;
        public static readonly uint A_R = 2;
        public static readonly uint A_B = 3;
        public static readonly uint A_LT = 4;
        public static readonly uint A_TR = 5;
        public static readonly uint A_BL = 6;
        public static readonly uint A_RB = 7;
        public static readonly uint A_L = 0;
        public static readonly uint AIM_MAX = 8;
        public PxlCharacter pChar;
        public string title;
        public int width;
        public int height;

        public PxlSequence[] ASq;
        public string[] Aalias_to;
        public bool auto_flip;
        public bool tetra_pose;
        public string end_jump_title;
        public int end_jump_loop_count;

        int flip_maked = 0;
        int copied     = 0;

        public PxlPose(PxlCharacter _pChar) {
            pChar = _pChar;
            ASq   = new PxlSequence[AIM_MAX];
        }
        public PxlSequence getSequence(int i) {
            return ASq[i];
        }
        public bool readFromBytes(ByteArray Cd) {
            uint cap = Cd.readUnsignedInt();

            ByteArray Ba = new ByteArray();
            // The header is copied into its own buffer of cap bytes. If reading it fails, the
            // exception is swallowed and Cd is already past the header, so the sequence list is
            // still read in step.
            Cd.readBytes(Ba, 0, cap);
            Ba.position = 0;

            try {
                Ba.readByte();

                auto_flip    = Ba.readBoolean();
                tetra_pose   = Ba.readBoolean();
                title        = Ba.readString("utf-8");
                width        = Ba.readUShort();
                height       = Ba.readUShort();
                end_jump_loop_count = Ba.readUShort();
                end_jump_title      = Ba.readString("utf-8");

                int i;
                int alias_count = Ba.readUShort();
                Aalias_to       = new string[alias_count];
                for (i = 0; i < alias_count; i++) {
                    Aalias_to[i] = Ba.readString("utf-8");
                }
            } catch { }

            int aim      = 0;
            bool success = false;

            // A 0 byte ends the list. Other bytes are the aim index plus AIM_BYTE_CAP, so 12 means
            // aim 2 (R).
            while ((aim = Cd.readByte()) != 0) {
                aim -= AIM_BYTE_CAP;
                PxlSequence Sq = new PxlSequence(this);

                // A sequence with an invalid aim is still read, so Cd advances past it, but it is
                // not stored.
                if (Sq.readFromBytes(Cd) && CAim.valid(aim)) {
                    ASq[aim] = Sq;
                    success = true;
                }
            }
            
            // fillEmptyPose needs at least one stored sequence, because its last fallback copies
            // the first one.
            if (success) {
                fillEmptyPose();
            }

            return success;
        }

        public string[] getAliasNameArray() {
            return Aalias_to;
        }

        public int fillEmptyPose() {
            if (pChar.autoFlipX) {
                auto_flip = true;
            }

            uint _i;
            int used_first = -1;
            for (_i = 0; _i < AIM_MAX; _i++) {
                if (ASq[_i]!=null) {
                    used_first = (int)_i;
                    break;
                }
            }

            int used = 0;
            for (_i = 0; _i < AIM_MAX; _i++) {
                if (ASq[_i]==null) {
                    // With auto_flip on, each empty slot gets a mirrored copy of its left/right
                    // partner: L with R, LT with TR, BL with RB. T and B are never mirrored.
                    if (auto_flip && (copied & (1 << (int)_i))==0) {
                        if (_i==A_L  && ASq[A_R]!=null)  {
                            this.cpFlip(A_L, ASq[A_R]); 
                        }
                        if (_i==A_R  && ASq[A_L]!=null)  {
                            this.cpFlip(A_R, ASq[A_L]); 
                        }

                        if (_i==A_LT && ASq[A_TR]!=null) {
                            this.cpFlip(A_LT, ASq[A_TR]);
                        }
                        if (_i==A_TR && ASq[A_LT]!=null) {
                            this.cpFlip(A_TR, ASq[A_LT]);
                        }

                        if (_i==A_BL && ASq[A_RB]!=null) {
                            this.cpFlip(A_BL, ASq[A_RB]);
                        }
                        if (_i==A_RB && ASq[A_BL]!=null) {
                            this.cpFlip(A_RB, ASq[A_BL]);
                        }
                    }
                }
                // used counts the aims that have their own sequence after mirroring, and it is the
                // return value.
                if (ASq[_i]!=null) {
                    used++;
                }
            }

            for (_i = 0; _i < AIM_MAX; _i++) {
                // Each remaining gap takes the first non-null source in this order: diagonals from
                // T or B, then from L or R; T from LT or TR; B from BL or RB; L from LT or BL; R
                // from TR or RB; and finally the first stored aim. The slots hold the same
                // sequence object, not a copy. For example, with only R read and auto_flip on, L
                // becomes a mirror of R and all the other aims share R.
                if (ASq[_i]==null) {
                    if (_i==A_LT || _i==A_TR) {
                        if (ASq[A_T]!=null) {
                            ASq[_i] = ASq[A_T];
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    if (_i==A_RB || _i==A_BL) {
                        if (ASq[A_B]!=null) {
                            ASq[_i] = ASq[A_B];
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    if (_i==A_LT || _i==A_BL) {
                        if (ASq[A_L]!=null) {
                            ASq[_i] = ASq[A_L]; 
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    if (_i==A_TR || _i==A_RB) {
                        if (ASq[A_R]!=null) {
                            ASq[_i] = ASq[A_R];
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    if (_i==A_T) {
                        if (ASq[A_LT]!=null || ASq[A_TR]!=null) {
                            ASq[_i] = (ASq[A_LT]!=null) ? ASq[A_LT] : ASq[A_TR]; 
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    if (_i==A_B) {
                        if (ASq[A_BL]!=null || ASq[A_RB]!=null) {
                            ASq[_i] = (ASq[A_BL]!=null) ? ASq[A_BL] : ASq[A_RB]; 
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    if (_i==A_L) {
                        if (ASq[A_LT]!=null || ASq[A_BL]!=null) {
                            ASq[_i] = (ASq[A_LT]!=null) ? ASq[A_LT] : ASq[A_BL]; 
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    if (_i==A_R) {
                        if (ASq[A_TR]!=null || ASq[A_RB]!=null) {
                            ASq[_i] = (ASq[A_TR]!=null) ? ASq[A_TR] : ASq[A_RB];
                            copied |= 1 << (int)_i;
                            continue;
                        }
                    }
                    ASq[_i] = ASq[used_first];
                    copied |= 1 << (int)_i;
                }
            }
            
            return used;
        }

        void cpFlip(uint aim_i, PxlSequence Src, bool flip_x=true, bool flip_y=false) {
            flip_maked |= 1 << (int)aim_i;
            // Marking the slot as flipped keeps ListupFrames from listing the mirrored frames as
            // well.
            ASq[aim_i] = Src.cpFlip(flip_x, flip_y);
        }

        public bool isValidAim(int _a) {
            // Shared slots are not valid aims, but mirrored ones are.
            return ASq[_a] != null && (copied & (1 << _a))==0;
        }
        public bool isFlipped(int i) {
            return (flip_maked & (1 << i)) > 0;
        }

        public int ListupFrames(PxlFrame[] _AFrame, int j) {
            for (int i = 0; i < AIM_MAX; i++) {
                if (isValidAim(i) && !isFlipped(i)) {
                    // j is the next free index in _AFrame and is passed through each sequence. The
                    // array must have room for every listed frame.
                    j = ASq[i].ListupFrames(_AFrame, j);
                }
            }
            return j;
        }
    }
}
