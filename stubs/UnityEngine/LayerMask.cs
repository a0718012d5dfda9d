// Stand-in for UnityEngine.LayerMask: layer names and numbers (Unity's built-in layers; any other name gets the next free number and keeps it).
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
        }

        public static int NameToLayer(string layerName)
        {
            int free = -1;
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == layerName) return i;
                if (names[i] == null && i >= 8 && free < 0) free = i;
            }
            if (free < 0 || string.IsNullOrEmpty(layerName)) return -1;
            names[free] = layerName;
            return free;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] ?? "" : ""; }
    }
}
