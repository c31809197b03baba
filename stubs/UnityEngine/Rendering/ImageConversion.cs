// Stand-in for Unity's UnityEngine.ImageConversion (Texture2D.LoadImage / EncodeToPNG): LoadImage reads PNG and JPEG through StbImageSharp; EncodeToPNG writes 8-bit RGBA PNG.
using System;
using System.IO;
using System.IO.Compression;
using StbImageSharp;

namespace UnityEngine
{
    public static class ImageConversion
    {
        private static readonly byte[] s_signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        // Decodes a PNG or JPEG into the texture, bottom row first as Unity keeps it; returns false (texture untouched) for anything else.
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable = false)
        {
            if (tex == null || data == null)
                return false;
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                return false;
            }
            int width = image.Width, height = image.Height;
            tex.SetFormat(image.SourceComp == ColorComponents.RedGreenBlueAlpha || image.SourceComp == ColorComponents.GreyAlpha ? TextureFormat.RGBA32 : TextureFormat.RGB24);
            tex.Reinitialize(width, height);
            Color[] pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int p = (y * width + x) * 4;
                    pixels[(height - 1 - y) * width + x] = new Color32(image.Data[p], image.Data[p + 1], image.Data[p + 2], image.Data[p + 3]);
                }
            }
            tex.SetPixels(pixels);
            return true;
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            // Always an 8-bit RGBA PNG, even for an RGB24 texture; Unity writes the PNG in a
            // layout that follows the texture format.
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
