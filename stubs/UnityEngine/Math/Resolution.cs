// Stand-in for Unity's UnityEngine.Resolution (a screen mode: width, height, refresh rate).
using System;

namespace UnityEngine
{
    public struct Resolution : IEquatable<Resolution>
    {
        private int m_Width;
        private int m_Height;
        private int m_RefreshRate;

        public int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public int refreshRate
        {
            get { return m_RefreshRate; }
            set { m_RefreshRate = value; }
        }

        public override bool Equals(object other)
        {
            return other is Resolution r && Equals(r);
        }

        public bool Equals(Resolution other)
        {
            return m_Width == other.m_Width && m_Height == other.m_Height && m_RefreshRate == other.m_RefreshRate;
        }

        public override int GetHashCode()
        {
            return (m_Width * 397 ^ m_Height) * 397 ^ m_RefreshRate;
        }

        public override string ToString()
        {
            return m_Width + " x " + m_Height + " @ " + m_RefreshRate + "Hz";
        }
    }
}
