using System;

namespace OBDALIA.Utils
{
    /// <summary>
    /// A colour as red, green, blue and alpha.
    /// </summary>
    [Serializable]
    public struct Color
    {
        public float R;
        public float G;
        public float B;
        public float A;
    }
}
