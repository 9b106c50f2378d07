/*
 * Recolours the 4-connected region of pixels that share the seed pixel's RGB colour, working
 * breadth-first from the seed. The bitmap, lock data, seed colour and stride are stored in fields
 * at the start of each call. Pixels are read and written directly through a pointer into the
 * locked bits, touching only the blue, green and red bytes of each pixel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;

namespace PictureHandle
{
    public class SeedFill
    {

        /// <summary>
        /// 源位图
        /// </summary>
        Bitmap _bitmapTemp;

        /// <summary>
        /// 图片上种子点的颜色
        /// </summary>
        Color _sourcePointColor;

        /// <summary>
        /// 图片第一个像素的地址
        /// </summary>
        IntPtr _scan0;

        BitmapData _bitmapdata;
        int _stride;


        /// <summary>
        /// 讲图片对象存储在一个一维数组中。会发现图像的y轴向下。会有区分（大概是这样区分的）
        /// </summary>
        /// <param name="bitmap">源位图对象</param>
        /// <param name="seedPoint">种子点</param>
        /// <param name="fillColor">填充的颜色</param>
        unsafe public void FloodFillMethod(Bitmap bitmap, Point seedPoint, Color fillColor)
        {
            _bitmapTemp = bitmap;
            _sourcePointColor = _bitmapTemp.GetPixel(seedPoint.X, seedPoint.Y);

            // Alpha is ignored, so a seed whose RGB already equals the fill colour leaves the
            // bitmap unchanged.
            if (_sourcePointColor.R == fillColor.R && _sourcePointColor.G == fillColor.G && _sourcePointColor.B == fillColor.B)
            {
                return;
            }

            // The seed is recoloured first, so a region of one pixel is filled too.
            _bitmapTemp.SetPixel(seedPoint.X, seedPoint.Y, fillColor);
            _bitmapdata = _bitmapTemp.LockBits(new Rectangle(0, 0, _bitmapTemp.Width, _bitmapTemp.Height), ImageLockMode.ReadWrite, _bitmapTemp.PixelFormat);
            _scan0 = _bitmapdata.Scan0;
            _stride = Math.Abs(_bitmapdata.Stride);

            int minBorderX = 0;
            int minBorderY = 0;
            int maxBorderX = _bitmapTemp.Width - 1;
            int maxBorderY = _bitmapTemp.Height - 1;


            // Bytes per pixel: 3 for 24-bit formats, 4 for 32-bit ones.
            int bytesPerPixel = Image.GetPixelFormatSize(_bitmapTemp.PixelFormat) / 8;

            Queue list = new Queue(_bitmapdata.Stride * _bitmapdata.Height * 3);
            list.Enqueue(seedPoint);

            while (list.Count > 0)
            {
                Point t = (Point)list.Dequeue();
                for (int i = 0; i < 4; i++)
                {
                    int x = t.X + _fill_direction[i].X, y = t.Y + _fill_direction[i].Y;
                    if (x >= minBorderX && x <= maxBorderX && y >= minBorderY && y <= maxBorderY)
                    {
                        // The byte offset is the row start plus the column start: for x=2, y=3, a
                        // stride of 300 and 3 bytes per pixel, it is 900+6=906.
                        int pixeloffset = y * _stride + x * bytesPerPixel;

                        byte* addronpicture = (byte*)(void*)(_scan0 + pixeloffset);


                        // GDI+ stores a pixel's bytes as blue, green, red. A pixel that is filled
                        // no longer matches the source colour, because the fill colour differs in
                        // RGB, so each pixel is enqueued at most once and the loop ends.
                        if (*(addronpicture + 0) == _sourcePointColor.B && *(addronpicture + 1) == _sourcePointColor.G && *(addronpicture + 2) == _sourcePointColor.R)
                        {
                            *(addronpicture + 0) = fillColor.B;
                            *(addronpicture + 1) = fillColor.G;
                            *(addronpicture + 2) = fillColor.R;

                            list.Enqueue(new Point(x, y));
                        }
                    }

                }
            }
            // The bitmap stays locked for the whole fill, so GetPixel and SetPixel cannot be used
            // on it until this line.
            _bitmapTemp.UnlockBits(_bitmapdata);

        }


        /// <summary>
        /// These are the offsets to the right, left, lower and upper neighbours, with y growing
        /// downward.
        /// </summary>
        private Point[] _fill_direction = new Point[4] { new Point(1, 0), new Point(-1, 0), new Point(0, 1), new Point(0, -1) };
    }
}
