using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// Image loaded from a download; IsSupported records whether the decoded texture can be used.
    /// </summary>
    public abstract class DynamicImage : DynamicFile
    {
        public Texture2D Texture { get; private set; }
        public bool IsSupported;

        protected DynamicImage() { }

        public override void Load(WWW www)
        {
            Texture = www.texture;
            // A failed decode always marks the image unsupported.
            if (Texture == null)
            {
                IsSupported = false;
            }
            else if (www.bytes.Length >= 3)
            {
                // проверка на .gif файл, т.к. Unity может распаковать гифку, но сделает это криво как первый кароч кадр
                IsSupported = !(www.bytes[0] == (byte)'G' && www.bytes[1] == (byte)'I' && www.bytes[2] == (byte)'F');
            }
        }
    }
}
