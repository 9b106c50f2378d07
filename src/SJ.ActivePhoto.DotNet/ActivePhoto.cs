using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SJ.ActivePhoto.DotNet
{
    /// <summary>
    /// Photo operations on the memory of locked Format24bppRgb bitmaps: B, G, R bytes per pixel,
    /// each row padded to a multiple of 4 bytes. A source and its result may be the same buffer.
    /// Every result channel is clamped to 0..255.
    /// </summary>
    public static class ActivePhoto
    {
        /// <summary>
        /// How far every channel may lie from the reference colour for a pixel to join the
        /// backdrop, or the area marked by a line, in BuildTrimapPhoto.
        /// </summary>
        public const int BackdropTolerance = 40;

        /// <summary>
        /// Width in pixels of the unknown band on each side of the background/person boundary.
        /// </summary>
        public const int BandWidth = 2;

        /// <summary>
        /// Colour distance from the backdrop at which a band pixel keeps the photo entirely.
        /// </summary>
        public const double BlendDistance = 120;

        private unsafe delegate void PixelAction(byte* s, byte* d, int offset, int index);

        private static int Stride(int width)
        {
            return (width * 3 + 3) & ~3;
        }

        private static byte Clamp(double value)
        {
            return value <= 0 ? (byte)0 : value >= 255 ? (byte)255 : (byte)Math.Round(value);
        }

        /// <summary>
        /// Calls action for each pixel with its source and result address, its byte offset and
        /// its index y * width + x.
        /// </summary>
        private static unsafe void ForEachPixel(IntPtr source, IntPtr result, int width, int height, PixelAction action)
        {
            int stride = Stride(width);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int offset = y * stride + x * 3;
                    action((byte*)source + offset, (byte*)result + offset, offset, y * width + x);
                }
            }
        }

        private static byte[] Table(Func<int, double> map)
        {
            byte[] table = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                table[i] = Clamp(map(i));
            }
            return table;
        }

        /// <summary>
        /// Maps each channel through its table (blue, green, red) where the region's first byte
        /// is non-zero, or everywhere when region is IntPtr.Zero; elsewhere copies the source.
        /// </summary>
        private static unsafe void Map(byte[] blue, byte[] green, byte[] red, IntPtr source, IntPtr region, IntPtr result, int width, int height)
        {
            ForEachPixel(source, result, width, height, (s, d, o, i) =>
            {
                bool inside = region == IntPtr.Zero || ((byte*)region)[o] != 0;
                d[0] = inside ? blue[s[0]] : s[0];
                d[1] = inside ? green[s[1]] : s[1];
                d[2] = inside ? red[s[2]] : s[2];
            });
        }

        private static void Offsets(int red, int green, int blue, IntPtr source, IntPtr region, IntPtr result, int width, int height)
        {
            Map(Table(c => c + blue), Table(c => c + green), Table(c => c + red), source, region, result, width, height);
        }

        public static void ColorBalance(int red, int green, int blue, IntPtr source, IntPtr result, int width, int height)
        {
            Offsets(red, green, blue, source, IntPtr.Zero, result, width, height);
        }

        public static void RegionalColorBalance(int red, int green, int blue, IntPtr source, IntPtr region, IntPtr result, int width, int height)
        {
            Offsets(red, green, blue, source, region, result, width, height);
        }

        public static void Brightness(int value, IntPtr source, IntPtr result, int width, int height)
        {
            Offsets(value, value, value, source, IntPtr.Zero, result, width, height);
        }

        public static void RegionalBrightness(int value, IntPtr source, IntPtr region, IntPtr result, int width, int height)
        {
            Offsets(value, value, value, source, region, result, width, height);
        }

        /// <summary>
        /// c' = 128 + (c - 128) * (100 + value) / 100, so 0 leaves the photo unchanged.
        /// </summary>
        public static void Contrast(int value, IntPtr source, IntPtr result, int width, int height)
        {
            byte[] table = Table(c => 128 + (c - 128) * (100 + value) / 100.0);
            Map(table, table, table, source, IntPtr.Zero, result, width, height);
        }

        /// <summary>
        /// Moves each channel away from (or towards) the pixel's grey by (100 + value) / 100.
        /// </summary>
        public static unsafe void Saturability(int value, IntPtr source, IntPtr result, int width, int height)
        {
            double factor = (100 + value) / 100.0;
            ForEachPixel(source, result, width, height, (s, d, o, i) =>
            {
                double grey = 0.299 * s[2] + 0.587 * s[1] + 0.114 * s[0];
                for (int c = 0; c < 3; c++)
                {
                    d[c] = Clamp(grey + (s[c] - grey) * factor);
                }
            });
        }

        /// <summary>
        /// Stretches left..right to 0..255 with a gamma that maps the input middle to 128.
        /// </summary>
        public static void Levels(int left, int right, int middle, IntPtr source, IntPtr result, int width, int height)
        {
            double range = Math.Max(right - left, 1);
            double mid = Math.Min(Math.Max((middle - left) / range, 1 / 255.0), 254 / 255.0);
            double gamma = Math.Log(128 / 255.0) / Math.Log(mid);
            byte[] table = Table(c => 255 * Math.Pow(Math.Min(Math.Max((c - left) / range, 0), 1), gamma));
            Map(table, table, table, source, IntPtr.Zero, result, width, height);
        }

        /// <summary>
        /// 3×3 kernel: centre 5, the four side neighbours -1. The one-pixel border is copied.
        /// </summary>
        public static unsafe void Sharpen(IntPtr source, IntPtr result, int width, int height)
        {
            int stride = Stride(width);
            byte[] copy = new byte[stride * height];
            Marshal.Copy(source, copy, 0, copy.Length);
            ForEachPixel(source, result, width, height, (s, d, o, i) =>
            {
                int x = i % width, y = i / width;
                bool border = x == 0 || y == 0 || x == width - 1 || y == height - 1;
                for (int c = 0; c < 3; c++)
                {
                    int p = o + c;
                    d[c] = border ? copy[p] : Clamp(5 * copy[p] - copy[p - 3] - copy[p + 3] - copy[p - stride] - copy[p + stride]);
                }
            });
        }

        /// <summary>
        /// The mean red, green and blue of the skin-tone pixels, or of all pixels when none is.
        /// A skin pixel is reddish and bright enough, and its chroma lies in the usual YCbCr skin
        /// box, which leaves out red, blue, white and grey backdrops.
        /// </summary>
        public static unsafe void GetParameter(IntPtr source, int width, int height, ref int red, ref int green, ref int blue)
        {
            long[] skin = new long[4], all = new long[4];
            ForEachPixel(source, source, width, height, (s, d, o, i) =>
            {
                int b = s[0], g = s[1], r = s[2];
                double cb = 128 - 0.168736 * r - 0.331264 * g + 0.5 * b, cr = 128 + 0.5 * r - 0.418688 * g - 0.081312 * b;
                bool isSkin = r > 95 && g > 40 && b > 20 && r - g > 15 && r > b && cb >= 77 && cb <= 127 && cr >= 133 && cr <= 173;
                for (int c = 0; c < 3; c++)
                {
                    all[c] += s[c];
                    skin[c] += isSkin ? s[c] : 0;
                }
                all[3]++;
                skin[3] += isSkin ? 1 : 0;
            });
            long[] mean = skin[3] > 0 ? skin : all;
            long count = Math.Max(mean[3], 1);
            blue = (int)Math.Round((double)mean[0] / count);
            green = (int)Math.Round((double)mean[1] / count);
            red = (int)Math.Round((double)mean[2] / count);
        }

        /// <summary>
        /// Measures the source as GetParameter does and scales each channel by target / measured.
        /// </summary>
        public static void AutoColorBalance(int red, int green, int blue, IntPtr source, IntPtr result, int width, int height)
        {
            int r = 0, g = 0, b = 0;
            GetParameter(source, width, height, ref r, ref g, ref b);
            Map(Scale(blue, b), Scale(green, g), Scale(red, r), source, IntPtr.Zero, result, width, height);
        }

        private static byte[] Scale(int target, int measured)
        {
            return Table(c => measured == 0 ? c : c * (double)target / measured);
        }

        /// <summary>
        /// Magic wand: selects the pixels 4-connected to (x, y) whose every channel differs from
        /// the clicked pixel's by at most tolerance.
        /// </summary>
        public static unsafe void SelectRegion(int x, int y, int tolerance, IntPtr source, IntPtr preview, IntPtr region, int width, int height)
        {
            bool[] mask = new bool[width * height];
            Wand(source, mask, x, y, tolerance, width, height);
            ShowRegion(source, mask, preview, region, width, height);
        }

        /// <summary>
        /// Adds the wand's selection from (x, y) to region and writes the union to regionOut.
        /// </summary>
        public static unsafe void OverLayRegion(IntPtr source, IntPtr region, int x, int y, int tolerance, IntPtr preview, IntPtr regionOut, int width, int height)
        {
            bool[] mask = new bool[width * height];
            ForEachPixel(region, region, width, height, (s, d, o, i) => mask[i] = s[0] != 0);
            Wand(source, mask, x, y, tolerance, width, height);
            ShowRegion(source, mask, preview, regionOut, width, height);
        }

        private static unsafe void Wand(IntPtr source, bool[] mask, int x, int y, int tolerance, int width, int height)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                int seed = y * width + x;
                Grow((byte*)source, width, height, mask, new[] { seed }, new[] { Colour((byte*)source, width, seed) }, tolerance);
            }
        }

        /// <summary>
        /// Writes the mask as white on black to region and the source with the masked pixels
        /// inverted to preview.
        /// </summary>
        private static unsafe void ShowRegion(IntPtr source, bool[] mask, IntPtr preview, IntPtr region, int width, int height)
        {
            ForEachPixel(source, preview, width, height, (s, d, o, i) =>
            {
                for (int c = 0; c < 3; c++)
                {
                    d[c] = mask[i] ? (byte)(255 - s[c]) : s[c];
                    ((byte*)region)[o + c] = mask[i] ? (byte)255 : (byte)0;
                }
            });
        }

        /// <summary>
        /// Builds the trimap: white background (connected to the border in the backdrop colour,
        /// the mean of the top row), black person, grey band of BandWidth pixels along their
        /// boundary. Pixels under an unwanted line and under a person line (white on black, or
        /// IntPtr.Zero for none) and the similar pixels connected to them become background and
        /// person, person lines winning. preview shows the source with background white and the
        /// band green.
        /// </summary>
        public static unsafe void BuildTrimapPhoto(IntPtr source, IntPtr preview, IntPtr trimap, IntPtr unwantedLines, IntPtr personLines, int width, int height)
        {
            byte* src = (byte*)source;
            int[] backdrop = new int[3];
            for (int x = 0; x < width; x++)
            {
                for (int c = 0; c < 3; c++)
                {
                    backdrop[c] += src[x * 3 + c];
                }
            }
            for (int c = 0; c < 3; c++)
            {
                backdrop[c] /= Math.Max(width, 1);
            }
            List<int> seeds = new List<int>();
            List<int[]> references = new List<int[]>();
            for (int i = 0; i < width * height; i++)
            {
                int x = i % width, y = i / width;
                int[] colour = Colour(src, width, i);
                bool onBorder = x == 0 || y == 0 || x == width - 1 || y == height - 1;
                if (onBorder && Math.Abs(colour[0] - backdrop[0]) <= BackdropTolerance && Math.Abs(colour[1] - backdrop[1]) <= BackdropTolerance && Math.Abs(colour[2] - backdrop[2]) <= BackdropTolerance)
                {
                    seeds.Add(i);
                    references.Add(backdrop);
                }
            }
            bool[] background = new bool[width * height];
            Grow(src, width, height, background, seeds, references, BackdropTolerance);
            bool[] unwanted = Marked(src, unwantedLines, width, height);
            bool[] person = Marked(src, personLines, width, height);
            for (int i = 0; i < background.Length; i++)
            {
                background[i] = (background[i] || unwanted[i]) && !person[i];
            }
            ForEachPixel(source, trimap, width, height, (s, d, o, i) =>
            {
                int x = i % width, y = i / width;
                bool band = false;
                for (int dy = -BandWidth; dy <= BandWidth && !band; dy++)
                {
                    for (int dx = -BandWidth; dx <= BandWidth && !band; dx++)
                    {
                        int nx = x + dx, ny = y + dy;
                        band = nx >= 0 && ny >= 0 && nx < width && ny < height && background[ny * width + nx] != background[i];
                    }
                }
                byte value = band ? (byte)128 : background[i] ? (byte)255 : (byte)0;
                byte* p = (byte*)preview + o;
                for (int c = 0; c < 3; c++)
                {
                    d[c] = value;
                    p[c] = band ? (c == 1 ? (byte)255 : (byte)0) : background[i] ? (byte)255 : s[c];
                }
            });
        }

        /// <summary>
        /// The pixels under the lines (first byte non-zero) and the similar pixels connected to
        /// them; none when lines is IntPtr.Zero.
        /// </summary>
        private static unsafe bool[] Marked(byte* source, IntPtr lines, int width, int height)
        {
            bool[] mask = new bool[width * height];
            if (lines != IntPtr.Zero)
            {
                List<int> seeds = new List<int>();
                List<int[]> references = new List<int[]>();
                ForEachPixel(lines, lines, width, height, (s, d, o, i) =>
                {
                    if (s[0] != 0)
                    {
                        seeds.Add(i);
                        references.Add(Colour(source, width, i));
                    }
                });
                Grow(source, width, height, mask, seeds, references, BackdropTolerance);
            }
            return mask;
        }

        /// <summary>
        /// Takes the background where the trimap is white and blends it into the band (grey 128)
        /// by the source's colour distance from the backdrop; any other trimap colour keeps the
        /// source.
        /// </summary>
        public static unsafe void ReplaceWithTrimapAndComplexBack(IntPtr background, IntPtr trimap, IntPtr source, IntPtr result, int width, int height)
        {
            double[] backdrop = new double[4];
            ForEachPixel(source, trimap, width, height, (s, t, o, i) =>
            {
                if (t[0] == 255 && t[1] == 255 && t[2] == 255)
                {
                    backdrop[0] += s[0];
                    backdrop[1] += s[1];
                    backdrop[2] += s[2];
                    backdrop[3]++;
                }
            });
            double count = Math.Max(backdrop[3], 1);
            ForEachPixel(source, result, width, height, (s, d, o, i) =>
            {
                byte* t = (byte*)trimap + o;
                byte* b = (byte*)background + o;
                double alpha = 0;
                if (t[0] == 255 && t[1] == 255 && t[2] == 255)
                {
                    alpha = 1;
                }
                else if (t[0] == 128 && t[1] == 128 && t[2] == 128)
                {
                    double distance = 0;
                    for (int c = 0; c < 3; c++)
                    {
                        distance += Math.Pow(s[c] - backdrop[c] / count, 2);
                    }
                    alpha = Math.Min(Math.Max(1 - Math.Sqrt(distance) / BlendDistance, 0), 1);
                }
                for (int c = 0; c < 3; c++)
                {
                    d[c] = Clamp(alpha * b[c] + (1 - alpha) * s[c]);
                }
            });
        }

        private static unsafe int[] Colour(byte* source, int width, int index)
        {
            byte* p = source + (index / width) * Stride(width) + (index % width) * 3;
            return new int[] { p[0], p[1], p[2] };
        }

        /// <summary>
        /// Adds to mask the seeds and the pixels 4-connected to them whose every channel lies
        /// within tolerance of the reference colour of the seed they grew from.
        /// </summary>
        private static unsafe void Grow(byte* source, int width, int height, bool[] mask, IList<int> seeds, IList<int[]> references, int tolerance)
        {
            bool[] visited = new bool[width * height];
            Queue<int> queue = new Queue<int>();
            Queue<int[]> colours = new Queue<int[]>();
            for (int k = 0; k < seeds.Count; k++)
            {
                visited[seeds[k]] = true;
                queue.Enqueue(seeds[k]);
                colours.Enqueue(references[k]);
            }
            while (queue.Count > 0)
            {
                int index = queue.Dequeue();
                int[] reference = colours.Dequeue();
                mask[index] = true;
                int x = index % width, y = index / width;
                foreach (int next in new[] { x > 0 ? index - 1 : -1, x < width - 1 ? index + 1 : -1, y > 0 ? index - width : -1, y < height - 1 ? index + width : -1 })
                {
                    if (next < 0 || visited[next])
                    {
                        continue;
                    }
                    int[] colour = Colour(source, width, next);
                    if (Math.Abs(colour[0] - reference[0]) <= tolerance && Math.Abs(colour[1] - reference[1]) <= tolerance && Math.Abs(colour[2] - reference[2]) <= tolerance)
                    {
                        visited[next] = true;
                        queue.Enqueue(next);
                        colours.Enqueue(reference);
                    }
                }
            }
        }
    }
}
