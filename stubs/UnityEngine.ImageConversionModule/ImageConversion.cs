// Stand-in for Unity's image module: it decodes no pixels, only a PNG's width and height from its header.
using static System.Buffers.Binary.BinaryPrimitives;

namespace UnityEngine
{
    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            // JPG data fails here, though Unity loads it.
            if (data.Length < 24 || ReadUInt64BigEndian(data) != 0x89504E470D0A1A0A) return false; // no PNG signature
            tex.width = ReadInt32BigEndian(data[16..]);
            tex.height = ReadInt32BigEndian(data[20..]);
            return true;
        }
    }
}
