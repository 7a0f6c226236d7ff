/*
 * Draws a one-pixel vertical and a one-pixel horizontal marker line onto a shared bitmap by
 * bitwise-inverting the colour channels of that column or row, so drawing the same line a second
 * time restores the original pixels. DrawVerticalLine and DrawHorizontalLine remember the last
 * position in prevX and prevY, invert the new position, invert the old one again to erase it, and
 * raise Update after each change. The two axes are tracked independently of each other. The Delete
 * methods erase the current line and forget it, while Reset only forgets the positions.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace MotornoisePitchFlattener
{
    class DrawXorLine
    {
        /// <summary>
        /// Raised after every change made by a Draw or Delete method; the constructors attach an
        /// empty handler so it can be raised without subscribers.
        /// </summary>
        public event EventHandler Update;

        public DrawXorLine()
        {
            Update += (a, b) => { };
        }
        public DrawXorLine(Bitmap bmp)
        {
            this.bitmap = bmp;
            Update += (a, b) => { };
        }

        /// <summary>
        /// Column of the line currently tracked, or null when none is; after DrawVerticalLine moves
        /// the line off the image it holds that out-of-range value, and nothing is inverted for it.
        /// </summary>
        private int? prevX = null;
        private int? prevY = null;

        #region プロパティ

        private Bitmap bitmap;
        /// <summary>
        /// Assigning a new bitmap leaves prevX and prevY unchanged; Reset clears them.
        /// </summary>
        public Bitmap Bitmap
        {
            get { return bitmap; }
            set { bitmap = value; }
        }

        #endregion

        /// <summary>
        /// 縦線の表示更新
        /// 変更無し:false, それ以外はtrue
        /// </summary>
        public bool DrawVerticalLine(int pos)
        {
            //画像未ロード状態
            if (bitmap == null) return false;

            //最初は前回線無しとして対応
            if (prevX == null)
            {
                // On the first draw an out-of-range position is neither drawn nor remembered, and
                // false is returned.
                if (0 <= pos && pos < bitmap.Width)
                {
                    drawVerticalXorLine(pos);
                    prevX = pos;
                    Update(this, EventArgs.Empty);
                    return true;
                }
                return false;
            }

            //前回線と今回線が違うとき、前回線を消して、今回線描写
            if (pos != prevX)
            {
                //Xor描写
                if (0 <= pos && pos < bitmap.Width)
                {
                    // Each inversion touches a different column because pos differs from prevX, so
                    // drawing the new line before erasing the old one gives the same result as the
                    // reverse order.
                    drawVerticalXorLine(pos);
                }
                // An out-of-range pos is still stored in prevX: with prevX 10 and pos -1, column
                // 10 is erased, prevX becomes -1 and true is returned; a later pos 5 draws column
                // 5 and skips erasing -1.
                if (0 <= prevX && prevX < bitmap.Width)
                {
                    drawVerticalXorLine((int)prevX);
                }
                //prevXの更新
                prevX = pos;
                Update(this, EventArgs.Empty);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 横線の表示更新
        /// 変更無し:false, それ以外はtrue
        /// </summary>
        public bool DrawHorizontalLine(int pos)
        {
            //画像未ロード状態
            if (bitmap == null) return false;

            //最初は前回線無しとして対応
            if (prevY == null)
            {
                // Same rules as the vertical case, with positions checked against Height instead
                // of Width.
                if (0 <= pos && pos < bitmap.Height)
                {
                    drawHorizontalXorLine(pos);
                    prevY = pos;
                    Update(this, EventArgs.Empty);
                    return true;
                }
                return false;
            }

            //前回線と今回線が違うとき、前回線を消して、今回線描写
            if (pos != prevY)
            {
                //Xor描写
                if (0 <= pos && pos < bitmap.Height)
                {
                    drawHorizontalXorLine(pos);
                }
                if (0 <= prevY && prevY < bitmap.Height)
                {
                    drawHorizontalXorLine((int)prevY);
                }
                //prevYの更新
                prevY = pos;
                Update(this, EventArgs.Empty);
                return true;
            }
            return false;
        }

        public void DeleteVerticalLine()
        {
            // A null prevX makes the lifted comparison false, so nothing is inverted and bitmap is
            // not touched, yet prevX is set to null and Update is still raised.
            if (0 <= prevX && prevX < bitmap.Width)
            {
                drawVerticalXorLine((int)prevX);
            }
            prevX = null;
            Update(this, EventArgs.Empty);
        }
        public void DeleteHorizontalLine()
        {
            if (0 <= prevY && prevY < bitmap.Height)
            {
                drawHorizontalXorLine((int)prevY);
            }
            prevY = null;
            Update(this, EventArgs.Empty);
        }

        /// <summary>
        /// Forgets both positions without inverting anything back and without raising Update, so a
        /// drawn line stays in the bitmap and the next draw treats its position as the first.
        /// </summary>
        public void Reset()
        {
            prevX = null;
            prevY = null;
        }

        /// <summary>
        /// 縦線の描写
        /// </summary>
        private void drawVerticalXorLine(int pos)
        {
            // Copies the single column, locks it as 32bpp ARGB and works on a managed copy of its
            // bytes, which is written back before unlocking.
            Bitmap bitmap1px = this.bitmap.Clone(new Rectangle(pos, 0, 1, this.bitmap.Height), this.bitmap.PixelFormat);
            BitmapData bmdHor = bitmap1px.LockBits(new Rectangle(0, 0, bitmap1px.Width, bitmap1px.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            //縦列なので、参照先は、OK
            IntPtr ptrHor = bmdHor.Scan0;
            byte[] pixelHor = new byte[bmdHor.Stride * bitmap1px.Height];
            Marshal.Copy(ptrHor, pixelHor, 0, pixelHor.Length);

            // In a one-pixel-wide 32bpp image each row takes 4 bytes, so row x starts at byte x*4;
            // bytes 0 to 2 (blue, green, red) are inverted and byte 3, alpha, is left alone.
            // Inverting twice gives the original back, e.g. 0x30 becomes 0xCF and then 0x30 again.
            for (int x = 0; x < bmdHor.Height; x++)
            {
                pixelHor[x * 4 + 0] = (byte)~pixelHor[x * 4 + 0];
                pixelHor[x * 4 + 1] = (byte)~pixelHor[x * 4 + 1];
                pixelHor[x * 4 + 2] = (byte)~pixelHor[x * 4 + 2];
            }
            Marshal.Copy(pixelHor, 0, ptrHor, pixelHor.Length);

            bitmap1px.UnlockBits(bmdHor);

            Graphics g = Graphics.FromImage(this.bitmap);
            // SourceCopy writes the inverted pixels over the column instead of blending them with
            // what is already there.
            g.CompositingMode = CompositingMode.SourceCopy;
            g.SetClip(new Rectangle(pos, 0, 1, bitmap1px.Height));
            g.DrawImage(bitmap1px, pos, 0, 1, bitmap1px.Height);
            g.Dispose();
            bitmap1px.Dispose();
        }
        /// <summary>
        /// 横線の描写
        /// </summary>
        private void drawHorizontalXorLine(int pos)
        {
            Bitmap bitmap1px = this.bitmap.Clone(new Rectangle(0, pos, this.bitmap.Width, 1), this.bitmap.PixelFormat);
            BitmapData bmdHor = bitmap1px.LockBits(new Rectangle(0, 0, bitmap1px.Width, bitmap1px.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            IntPtr ptrHor = bmdHor.Scan0;
            byte[] pixelHor = new byte[bmdHor.Stride * bitmap1px.Height];
            Marshal.Copy(ptrHor, pixelHor, 0, pixelHor.Length);

            // In a one-pixel-high row pixel x starts at byte x*4, so the loop runs over Width; the
            // channel inversion is the same as for columns.
            for (int x = 0; x < bmdHor.Width; x++)
            {
                pixelHor[x * 4 + 0] = (byte)~pixelHor[x * 4 + 0];
                pixelHor[x * 4 + 1] = (byte)~pixelHor[x * 4 + 1];
                pixelHor[x * 4 + 2] = (byte)~pixelHor[x * 4 + 2];
            }
            Marshal.Copy(pixelHor, 0, ptrHor, pixelHor.Length);

            bitmap1px.UnlockBits(bmdHor);

            Graphics g = Graphics.FromImage(this.bitmap);
            g.CompositingMode = CompositingMode.SourceCopy;
            g.SetClip(new Rectangle(0, pos, bitmap1px.Width, 1));
            g.DrawImage(bitmap1px, 0, pos, bitmap1px.Width, 1);
            g.Dispose();
            bitmap1px.Dispose();
        }
    }
}
