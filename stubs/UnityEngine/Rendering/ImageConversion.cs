// Stand-in for Unity's UnityEngine.ImageConversion (Texture2D.LoadImage / EncodeToPNG): real for 8-bit PNG, no other format is read.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class ImageConversion
    {
        private static readonly byte[] s_signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        // Decodes a non-interlaced 8-bit PNG into the texture; returns false (texture untouched) for anything else.
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable = false)
        {
            if (tex == null || data == null || data.Length < 8)
                return false;
            for (int i = 0; i < 8; i++)
            {
                if (data[i] != s_signature[i])
                    return false;
            }
            try
            {
                return DecodePng(tex, data);
            }
            catch (Exception e) when (e is InvalidDataException || e is IndexOutOfRangeException || e is ArgumentException || e is EndOfStreamException)
            {
                return false;
            }
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = tex.width;
            int h = tex.height;
            Color[] pixels = tex.GetPixels();
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + w * 4];
                for (int y = h - 1; y >= 0; y--)
                {
                    for (int x = 0; x < w; x++)
                    {
                        Color32 c = pixels[y * w + x];
                        row[1 + x * 4] = c.r;
                        row[2 + x * 4] = c.g;
                        row[3 + x * 4] = c.b;
                        row[4 + x * 4] = c.a;
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(s_signature, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, w);
            WriteInt(header, 4, h);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static bool DecodePng(Texture2D tex, byte[] data)
        {
            int pos = 8;
            int width = 0, height = 0, colorType = -1;
            byte[] palette = null;
            byte[] paletteAlpha = null;
            MemoryStream idat = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int length = ReadInt(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (length < 0 || start + length > data.Length)
                    return false;
                if (type == "IHDR")
                {
                    width = ReadInt(data, start);
                    height = ReadInt(data, start + 4);
                    colorType = data[start + 9];
                    if (data[start + 8] != 8 || data[start + 12] != 0)
                        return false;
                }
                else if (type == "PLTE")
                {
                    palette = new byte[length];
                    Array.Copy(data, start, palette, 0, length);
                }
                else if (type == "tRNS")
                {
                    paletteAlpha = new byte[length];
                    Array.Copy(data, start, paletteAlpha, 0, length);
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, start, length);
                }
                else if (type == "IEND")
                {
                    break;
                }
                pos = start + length + 4;
            }
            int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
            if (width <= 0 || height <= 0 || channels == 0 || (colorType == 3 && palette == null))
                return false;

            int stride = width * channels;
            byte[] image = new byte[stride * height];
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            {
                byte[] prev = new byte[stride];
                byte[] cur = new byte[stride];
                for (int y = 0; y < height; y++)
                {
                    int filter = z.ReadByte();
                    if (filter < 0)
                        return false;
                    z.ReadExactly(cur, 0, stride);
                    Unfilter(filter, cur, prev, channels);
                    Array.Copy(cur, 0, image, y * stride, stride);
                    byte[] swap = prev;
                    prev = cur;
                    cur = swap;
                }
            }

            bool hasAlpha = colorType == 4 || colorType == 6 || (colorType == 3 && paletteAlpha != null);
            tex.SetFormat(hasAlpha ? TextureFormat.RGBA32 : TextureFormat.RGB24);
            tex.Reinitialize(width, height);
            Color[] pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                int row = y * stride;
                for (int x = 0; x < width; x++)
                {
                    int p = row + x * channels;
                    byte r, g, b, a = 255;
                    switch (colorType)
                    {
                        case 0: r = g = b = image[p]; break;
                        case 2: r = image[p]; g = image[p + 1]; b = image[p + 2]; break;
                        case 3:
                            int index = image[p];
                            r = palette[index * 3]; g = palette[index * 3 + 1]; b = palette[index * 3 + 2];
                            if (paletteAlpha != null && index < paletteAlpha.Length)
                                a = paletteAlpha[index];
                            break;
                        case 4: r = g = b = image[p]; a = image[p + 1]; break;
                        default: r = image[p]; g = image[p + 1]; b = image[p + 2]; a = image[p + 3]; break;
                    }
                    pixels[(height - 1 - y) * width + x] = new Color32(r, g, b, a);
                }
            }
            tex.SetPixels(pixels);
            return true;
        }

        private static void Unfilter(int filter, byte[] cur, byte[] prev, int bpp)
        {
            for (int i = 0; i < cur.Length; i++)
            {
                int left = i >= bpp ? cur[i - bpp] : 0;
                int up = prev[i];
                int upLeft = i >= bpp ? prev[i - bpp] : 0;
                int add;
                switch (filter)
                {
                    case 0: add = 0; break;
                    case 1: add = left; break;
                    case 2: add = up; break;
                    case 3: add = (left + up) / 2; break;
                    case 4:
                        int pa = Math.Abs(up - upLeft), pb = Math.Abs(left - upLeft), pc = Math.Abs(left + up - 2 * upLeft);
                        add = pa <= pb && pa <= pc ? left : pb <= pc ? up : upLeft;
                        break;
                    default: throw new InvalidDataException("PNG filter " + filter);
                }
                cur[i] = (byte)(cur[i] + add);
            }
        }

        private static int ReadInt(byte[] data, int pos)
        {
            return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
        }

        private static void WriteInt(byte[] data, int pos, int value)
        {
            data[pos] = (byte)(value >> 24);
            data[pos + 1] = (byte)(value >> 16);
            data[pos + 2] = (byte)(value >> 8);
            data[pos + 3] = (byte)value;
        }

        private static void WriteChunk(Stream stream, string type, byte[] body)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, body.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            stream.Write(head, 0, 8);
            stream.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++)
                crc = Crc(crc, head[i]);
            foreach (byte b in body)
                crc = Crc(crc, b);
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
            stream.Write(tail, 0, 4);
        }

        private static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }
}
