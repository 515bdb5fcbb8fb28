/*
 * Links a group layer to the layers it contains, which are the layers of the same frame at indices
 * just below the group layer's own. Until fineLinks runs, the group holds only a stored count:
 * countLayers answers from it, addL is ignored and no nested groups are listed. fineLinks turns
 * the count into real links, or revalidates existing ones, by setting each child's GroupParent and
 * taking the child out of any other group's list. Nested groups are walked through setInnerLevel,
 * which also returns how many layers each covers.
 */
using System;
using System.Collections.Generic;
using PixelLiner.PixelLinerCore;
using PixelLiner.PixelLinerLib;

namespace PixelLiner
{
    public sealed class PxlGroupContainer
    {
        PxlLayer L;
        public PxlGroupContainer Con;
        /// <summary>
        /// Starts at 0, so a new container counts zero and ignores addL until fineLinks sets it to
        /// -1.
        /// </summary>
        public int preserve_contain_layers;
        List<PxlLayer> ALayChild;
        int inner_level;
        public PxlGroupContainer GroupParent;

        public PxlGroupContainer(PxlLayer _L, PxlGroupContainer _Con = null)
        {
            L = _L;
            ALayChild = new List<PxlLayer>(2);
            Con = _Con;
        }

        public PxlLayer getBaseLayer()
        {
            return L;
        }

        //
        // layers count after the set own layer
        //
        public int countLayers()
        {
            if (preserve_contain_layers < 0)
            {
                return ALayChild.Count;
            }
            return preserve_contain_layers;
        }

        public void readFromBytes(ByteReader Ba)
        {
            preserve_contain_layers = (int)Ba.readUnsignedInt();
        }

        public PxlLayer this[int i]
        {
            get
            {
                // Past the end of the list this gives null instead of throwing, and
                // countLayersWhole checks for that while a group is still pending.
                if (i >= ALayChild.Count)
                {
                    return null;
                }
                return ALayChild[i];
            }
        }

        public PxlGroupContainer fineLinks()
        {
            int i;
            var pfrm = L.pFrm;
            PxlLayer c;

            // preserve_contain_layers is set
            if (preserve_contain_layers >= 0)
            {
                inner_level = 0;

                int basepos = pfrm.getIndex(L);
                int rest = X.Mn(basepos, preserve_contain_layers);
                // From here on the container works from its list, not the stored count.
                preserve_contain_layers = -1;
                // Old links are released first without being handed to the parent group.
                clearAllLayer(false);

                i = basepos - 1;
                while (--rest >= 0 && i >= 0)
                {
                    // Walks downward from the layer just below the group and takes up to rest
                    // direct children.
                    c = pfrm.getLayer(i);

                    // link
                    if (c.GroupParent != null && c.GroupParent != this)
                    {
                        c.GroupParent.spliceL(c);
                    }
                    c.GroupParent = this;
                    ALayChild.Add(c);
                    if (c.isGroup())
                    {
                        // A nested group counts as one of rest. setInnerLevel returns how many
                        // layers it covers, and i jumps past them because they stay with that
                        // group.
                        i -= c.Group.setInnerLevel(inner_level + 1);
                    }

                    i--;
                }
            }
            else
            {
                inner_level = 0;
                int count = ALayChild.Count;
                PxlLayer lowest_layer = null;
                int lowest_idx = -1;
                int base_idx = L.pFrm.getIndex(L);
                // Walking from the end keeps earlier indices valid across RemoveAt. A child is
                // dropped when it is in another frame, sits at or above the group's index, or is
                // the group layer itself.
                for (i = count - 1; i >= 0; i--)
                {
                    c = ALayChild[i];
                    int _idx = c.pFrm.getIndex(c);
                    // layer changed
                    if (c.pFrm != pfrm || _idx >= base_idx || c == L)
                    {
                        ALayChild.RemoveAt(i);
                        continue;
                    }
                    if (lowest_layer == null || lowest_idx > _idx)
                    {
                        lowest_layer = c;
                        lowest_idx = _idx;
                    }
                }
                // Every layer between the lowest surviving child and the group is pulled in,
                // except layers already owned by a nested group listed in Ac.
                if (lowest_layer != null)
                {
                    List<PxlGroupContainer> Ac = new List<PxlGroupContainer>(4);
                    Ac.Add(this);
                    ListUpInnerGroup(Ac);

                    for (i = base_idx - 1; i >= lowest_idx; i--)
                    {
                        c = pfrm.getLayer(i);

                        // include
                        if (c.GroupParent == null || Ac.IndexOf(c.GroupParent) == -1)
                        {
                            // link
                            if (c.GroupParent != null && c.GroupParent != this)
                            {
                                c.GroupParent.spliceL(c);
                            }
                            c.GroupParent = this;
                            X.pushIdentical(ALayChild, c);
                        }
                        // A nested group's range is skipped whether or not that group was just
                        // adopted.
                        if (c.isGroup())
                        {
                            i -= c.Group.setInnerLevel(inner_level + 1);
                        }
                    }
                }
            }
            return this;
        }

        public void clearAllLayer(bool set_to_parent_group = false)
        {
            for (int i = ALayChild.Count, j = 0; j < i; j++)
            {
                PxlLayer L = ALayChild[j];
                // Only layers still pointing here are detached. With set_to_parent_group they go
                // to the group that contains this group's own layer.
                if (L.GroupParent == this)
                {
                    L.GroupParent = null;
                    if (set_to_parent_group && this.L.GroupParent != null)
                    {
                        this.L.GroupParent.addL(L);
                    }
                }
            }
            ALayChild.Clear();
        }

        public void addL(PxlLayer L, bool change_variables = false)
        {
            // Ignored while a count is pending, for the group's own layer, and for a layer from
            // another frame.
            if (preserve_contain_layers >= 0 || L == this.L || L.pFrm != this.L.pFrm) return;

            // link
            if (change_variables)
            {
                if (L.GroupParent != null && L.GroupParent != this)
                {
                    L.GroupParent.spliceL(L);
                }
            }
            X.pushIdentical(ALayChild, L);
            L.GroupParent = this;
        }

        public void spliceL(PxlLayer L)
        {
            ALayChild.Remove(L);

            // link
            if (L.GroupParent == this)
            {
                L.GroupParent = null;
            }
        }

        /// <summary>
        /// Sets depth l here and one deeper per nested level, and returns the layers covered: two
        /// children, one of them a group of three, gives 5. A pending group returns its count and
        /// leaves depths alone.
        /// </summary>
        public int setInnerLevel(int l)
        {
            if (preserve_contain_layers >= 0)
            {
                return countLayersWhole();
            }

            inner_level = l;
            int ret = 0;
            for (int i = ALayChild.Count, j = 0; j < i; j++)
            {
                var L = ALayChild[j];

                ret++;
                if (L.isGroup())
                {
                    ret += L.Group.setInnerLevel(l + 1);
                }
            }
            return ret;
        }

        public int countLayersWhole()
        {
            int c = countLayers();
            int ret = 0;
            for (int j = 0; j < c; j++)
            {
                ret++;
                var L = this[j];
                if (L != null && L.isGroup())
                {
                    ret += L.Group.countLayersWhole();
                }
            }
            return ret;
        }

        public List<PxlGroupContainer> ListUpInnerGroup(List<PxlGroupContainer> A = null)
        {
            // Builds a depth-first list, each nested group followed by its own; a list passed in
            // is appended to and returned.
            A = A ?? new List<PxlGroupContainer>(countLayers());

            // return empty list
            if (preserve_contain_layers >= 0)
            {
                return A;
            }

            for (int i = ALayChild.Count, j = 0; j < i; j++)
            {
                var L = ALayChild[j];
                if (L.isGroup())
                {
                    A.Add(L.Group);
                    L.Group.ListUpInnerGroup(A);
                }
            }
            return A;
        }

    }
}
