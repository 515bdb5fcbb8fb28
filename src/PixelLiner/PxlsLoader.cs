using System.Collections.Generic;
using UnityEngine;

namespace PixelLiner
{
    /// <summary>
    /// Keeps every PxlCharacter and steps the loads that are running.
    /// </summary>
    public static class PxlsLoader
    {
        private static readonly List<PxlCharacter> AChara = new List<PxlCharacter>();
        private static readonly List<PxlCharacter> ALoading = new List<PxlCharacter>();

        /// <summary>
        /// Starts reading the TextAsset at path (Resources) into a new character; the loading
        /// steps on while isLoadCompletedAll is polled.
        /// </summary>
        public static PxlCharacter loadCharacterASyncFromResources(string name, string path, bool auto_flip_x, float ppu)
        {
            var Pc = new PxlCharacter(name);
            Pc.pixelsPerUnit = ppu;
            Pc.autoFlipX = auto_flip_x;
            Pc.loadASync(Resources.Load<TextAsset>(path));
            return Pc;
        }

        /// <summary>
        /// Advances each running load by one step, and tells whether every character is loaded.
        /// </summary>
        public static bool isLoadCompletedAll()
        {
            for (int i = ALoading.Count - 1; i >= 0; i--)
            {
                if (ALoading[i].loadProgress())
                {
                    ALoading.RemoveAt(i);
                }
            }
            for (int i = 0; i < AChara.Count; i++)
            {
                if (!AChara[i].isLoadCompleted()) return false;
            }
            return true;
        }

        public static void assignChara(PxlCharacter Pc)
        {
            if (!AChara.Contains(Pc)) AChara.Add(Pc);
        }

        public static void initLoadASync(PxlCharacter Pc)
        {
            if (!ALoading.Contains(Pc)) ALoading.Add(Pc);
        }

        /// <summary>
        /// The first character whose loading has completed, or null.
        /// </summary>
        internal static PxlCharacter getLoadedCharacter()
        {
            for (int i = 0; i < AChara.Count; i++)
            {
                if (AChara[i].isLoadCompleted()) return AChara[i];
            }
            return null;
        }
    }
}
