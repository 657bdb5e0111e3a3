/*
 * Turns an image into a weighted gray copy and a thresholded black/white lattice, then crops the
 * box around the dark pixels into a smaller lattice. Img2ByteOfBinary has to run first, because it
 * sets the image size, the full lattice, the gray buffer and the crop size that the display,
 * extraction and conversion methods read. getchar copies the black points of a row and column
 * range of the crop into a fresh char_lattice sized by iEightTimes. ImageExt adds Image helpers
 * for scaled drawing, aspect-keeping resizing, center cropping to fill a size, and rectangle
 * cropping.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// All fields are written together by Img2ByteOfBinary. Until it succeeds, img_width and
    /// img_length stay zero, so the two show methods only clear the target.
    /// </summary>
    class BinaryImage
    {
        /// <summary>
        /// Holds one byte per pixel, row by row, with img_width bytes per row and no padding; each
        /// value is 0x00 or 0xFF.
        /// </summary>
        private byte[] lattice_show;            //二值化图像置为0~255二值化结果
        /// <summary>
        /// Uses the padded 24bpp layout of the locked source, and the three bytes of each pixel
        /// hold the same gray value, so show_grayimg can copy it straight into a bitmap of the same
        /// size and format.
        /// </summary>
        private byte[] lattice_gray;            //24位灰度图像数据
        /// <summary>
        /// Stored row by row with Lattice_char_width bytes per row; when no dark pixel is found it
        /// is the very same array as lattice_show.
        /// </summary>
        private byte[] lattice_char;            //仅保存最小矩形中二值化结果的信息
        /// <summary>
        /// These are the inclusive column and row limits of the dark pixels, and they start
        /// inverted so the first dark pixel sets all four.
        /// </summary>
        private int Xmin;                               //包围语气字的最小矩形，color区域的横坐标区间最值
        private int Xmax;
        private int Ymin;                               //包围语气字的最小矩形，color 区域的纵坐标区间最值
        private int Ymax;
        public int Lattice_char_width;              //包围语气字的最小矩形的长和宽
        public int Lattice_char_height;
        
        /// <summary>
        /// byte数组转string
        /// </summary>
        public string bytetostr(byte[] bytes)
        {
            // Writes two uppercase hex digits per byte, so {0x0A, 0xFF} gives "0AFF" and an empty
            // array gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 图像转byte二值化图数据，并记录包围语气字的最小矩形的范围
        /// </summary>
        /// <param name="img">待二值化的图像</param>
        /// <param name="ratioR">红色系色彩转为灰度的系数</param>
        /// <param name="ratioG">绿色系色彩转为灰度的系数</param>
        /// <param name="ratioB">蓝色系色彩转为灰度的系数</param>
        /// <param name="threshold_color">二值化的灰度阈值，大于阈值为白色，否则为黑色</param>
        public void Img2ByteOfBinary(Image img, double ratioR, double ratioG, double ratioB, int threshold_color)
        {
            Bitmap image = null;
            try
            {
                image = new Bitmap(img);
            }
            catch
            {
                // If the Bitmap cannot be built, the method returns and leaves the state of the
                // last successful call untouched.
                return;
            }

            img_length = image.Size.Height;
            img_width = image.Size.Width;
            Xmax = 0;
            Ymax = 0;
            Xmin = img_width;
            Ymin = img_length;
            int length = image.Size.Width * image.Size.Height;
            byte[] lattice_calc = new byte[length];
            Array.Clear(lattice_calc,0, length);
            Rectangle rect = new Rectangle(0, 0, image.Size.Width, image.Size.Height);
            // Locking as Format24bppRgb converts any source format to three bytes per pixel in B,
            // G, R order, which is why the loop reads B at k and R at k+2.
            BitmapData srcdata = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            int i = 0;
            int j;
            int size = srcdata.Stride * image.Size.Height;
            byte[] gray = new byte[size];
            Array.Clear(gray, 0, size);
            int lattice_end = srcdata.Stride - srcdata.Width * 3;
            IntPtr srcPtr = srcdata.Scan0;
            int bytes = srcdata.Stride * image.Size.Height;
            byte[] imagedata = new byte[srcdata.Stride * image.Size.Height];
            System.Runtime.InteropServices.Marshal.Copy(srcPtr, imagedata, 0, bytes);
            image.UnlockBits(srcdata);
            // k walks the padded source and gray buffers, while i walks the unpadded lattice, one
            // step per pixel.
            int k = 0;
            byte B;
            byte G;
            byte R;
            for (int y = 0; y < srcdata.Height; y++)
            {
                for (int x = 0; x <srcdata.Width; x++)
                {
                    R = imagedata[k + 2];
                    G = imagedata[k + 1];
                    B = imagedata[k];
                    // The ratios are weights scaled by 256, and adding 128 before shifting right
                    // by 8 rounds to nearest. With weights 77, 150 and 29, white gives
                    // (255*256+128)>>8 = 255.
                    lattice_calc[i] = (byte)((uint)(R * ratioR + G * ratioG + B * ratioB + 128) >> 8);//加权求灰度，系数以256为基数
                    gray[k] = gray[k + 1] = gray[k + 2] = lattice_calc[i];
                    //====================================二值化=================================== 
                    if (lattice_calc[i] > threshold_color)//最后一项为要求　阈值选取 大于阈值白色  ，大了对黑白接近图适应差　小于阈值为黑色  
                    {
                        lattice_calc[i] = 0xFF;
                    }
                    else
                    {
                        lattice_calc[i] = 0x00;
                        //==============================记录矩形范围==============================
                        if (i % img_width > Xmax)
                        {
                            Xmax = i % img_width;
                        }
                        if (i % img_width < Xmin)
                        {
                            Xmin = i % img_width;
                        }
                        if (i / img_width > Ymax)
                        {
                            Ymax = i / img_width;
                        }
                        if (i / img_width < Ymin)
                        {
                            Ymin = i / img_width;
                        }
                    }
                    i++;
                    k = k + 3;
                }
                k = k + lattice_end;
            }
            //以下为按照记录矩形范围的信息，重建一个矩形区域
            if (Xmax == 0 && Ymax == 0)
            {
                //未找到黑点时使用整幅图像
                Xmax = img_width - 1;
                Ymax = img_length - 1;
                Xmin = 0;
                Ymin = 0;
                // Assigning the array shares it rather than copying it, so here lattice_char and
                // lattice_show are one object.
                lattice_char = lattice_calc;
                this.Lattice_char_width = Xmax - Xmin + 1;
                this.Lattice_char_height = Ymax - Ymin + 1;
            }
            else
            {
                this.Lattice_char_width = Xmax - Xmin + 1;
                this.Lattice_char_height = Ymax - Ymin + 1;
                j = Lattice_char_width * Lattice_char_height;
                lattice_char = new byte[j];
                Array.Clear(lattice_char, 0, j);
                // ii and jj are source rows and columns, while mmm and nnn are destination indexes
                // from 0. With Xmin = 2, Xmax = 4 and Ymin = 1, the width is 3 and source (row 1,
                // column 2) lands at index 0.
                for (int ii = Ymin, mmm = 0; ii <= Ymax; ii++, mmm++)
                {
                    for (int jj = Xmin, nnn = 0; jj <= Xmax; jj++, nnn++)
                    {
                        lattice_char[mmm * Lattice_char_width + nnn] = lattice_calc[ii * img_width + jj];
                    }
                }
            }
            lattice_show = lattice_calc;
            this.lattice_gray = gray;
            image.Dispose();
        }

        /// <summary>
        /// 展示图像
        /// </summary>
        /// <param name="g">目标图像</param>
        public void show_img(Graphics g)
        {
            g.Clear(Color.White);
            if (img_width != 0 && img_length != 0)
            {
                // The lattice bytes are written as palette indexes of the new indexed bitmap.
                Bitmap image = new Bitmap(img_width, img_length, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                Rectangle rect = new Rectangle(0, 0, img_width, img_length);
                BitmapData bmpData = image.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                IntPtr ptr = bmpData.Scan0;
                // The stride is padded to a multiple of 4, so rows are copied one at a time to
                // leave the padding in place; a width of 10 gives a stride of 12.
                byte[] rgbValues = new byte[bmpData.Stride * img_length];
                Array.Clear(rgbValues, 0, bmpData.Stride * img_length);
                for (int ii = 0; ii < img_length; ii++)
                {
                    Array.Copy(this.lattice_show, ii * this.img_width, rgbValues, ii * bmpData.Stride, this.img_width);
                }
                System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, ptr, rgbValues.Length);
                image.UnlockBits(bmpData);
                Bitmap imgShow = new Bitmap(image);
                g.DrawImage(imgShow, 0, 0);
                imgShow.Dispose();
                image.Dispose();
            }
        }

        /// <summary>
        /// 展示灰度图像
        /// </summary>
        /// <param name="g">目标图像</param>
        public void show_grayimg(Graphics g)
        {
            g.Clear(Color.White);
            if (img_width != 0 && img_length != 0)
            {
                Bitmap image = new Bitmap(img_width, img_length, PixelFormat.Format24bppRgb);
                Rectangle rect = new Rectangle(0, 0, img_width, img_length);
                BitmapData bmpData = image.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                IntPtr ptr = bmpData.Scan0;
                int bytes = bmpData.Stride * bmpData.Height;
                // This copies stride * height bytes from lattice_gray, which fits because a bitmap
                // of the same width and format has the stride used when the buffer was filled.
                System.Runtime.InteropServices.Marshal.Copy(lattice_gray, 0, ptr, bytes);
                image.UnlockBits(bmpData);
                Bitmap imgShow = new Bitmap(image);
                g.DrawImage(imgShow, 0, 0);
                imgShow.Dispose();
                image.Dispose();
            }
        }

        public char_lattice char_single = new char_lattice();
        private int img_length = 0;
        private int img_width = 0;

        /// <summary>
        /// 将指定行列范围内的黑点提取到语气字点阵中
        /// </summary>
        /// <param name="h_b">开始判断的行数</param>
        /// <param name="h_e">结束判断的行数</param>
        /// <param name="w_b">开始判断的列数</param>
        /// <param name="w_e">结束判断的列数</param>
        /// <returns></returns>
        public bool getchar(int h_b, int h_e, int w_b, int w_e)
        {
            //用于根据字的长宽，记录转换为矩阵阵列的维度
            int iSize = iEightTimes(Lattice_char_width > Lattice_char_height ? Lattice_char_width + Lattice_char_width / 2 : Lattice_char_height + Lattice_char_height / 2);
            // The size is the larger crop side plus half of it, rounded up by iEightTimes; a 40x30
            // crop gives 60 and then 64. Each call replaces char_single.
            char_single = new char_lattice(iSize);
            // Output coordinates start at 0 whatever h_b and w_b are, so the chosen range is moved
            // to the top-left of the new lattice.
            int temp_y = 0, temp_x = 0;
            //使用字的点域的行列下标范围，提取转换点域数据存储在当前图像里
            for (int i = h_b; i <= h_e; i++)
            {
                for (int j = w_b; j <= w_e; j++)
                {
                    // The ranges are inclusive and index lattice_char with Lattice_char_width, so
                    // rows must lie in 0..Lattice_char_height-1 and columns in
                    // 0..Lattice_char_width-1. Since values are only 0x00 or 0xFF, <= 2 picks the
                    // black pixels.
                    if (lattice_char[i * Lattice_char_width + j] <= 2)//区分黑点和白点
                    {
                        char_single.change_black(temp_x, temp_y);
                    }
                    temp_x++;
                }
                temp_x = 0; temp_y++;
            }
            //基于阈值将所有点域存储在点域存储阵列里
            char_single.putter();
            // The result is true on every path that returns normally.
            return true;
        }

        /// <summary>
        /// 得到一个不小于输入且不小于32的最小8的倍数，用于点域阵列维度的估算
        /// </summary>
        /// <param name="iNum">点域的宽高的较大值</param>
        /// <returns></returns>
        public int iEightTimes(int iNum)
        {
            for (int i = 4; i < 10000; i++)
            {
                if (iNum <= (i * 8))
                    return i * 8;
            }
            return 32;
        }

        /// <summary>
        /// 图像矩阵转灰度图像
        /// </summary>
        /// <returns>灰度图</returns>
        public Bitmap ArrayConvertImage()
        {
            #region  矩阵转成图片影响运行速度

            // This builds an image of the cropped lattice only, at Lattice_char_width by
            // Lattice_char_height.
            Bitmap image = new Bitmap(Lattice_char_width, Lattice_char_height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            Rectangle rect = new Rectangle(0, 0, Lattice_char_width, Lattice_char_height);
            BitmapData bmpData = image.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);

            IntPtr ptr = bmpData.Scan0;
            //按行复制矩阵数据，因为扫描行末尾有填充
            byte[] rgbValues = new byte[bmpData.Stride * Lattice_char_height];
            Array.Clear(rgbValues, 0, bmpData.Stride * Lattice_char_height);

            for (int ii = 0; ii < Lattice_char_height; ii++)
            {
                // Rows are copied one at a time so that each lands at its stride offset and skips
                // the row padding.
                Array.Copy(lattice_char, ii * Lattice_char_width, rgbValues, ii * bmpData.Stride, Lattice_char_width);
            }

            System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, ptr, rgbValues.Length);
            image.UnlockBits(bmpData);

            Bitmap imgShow = new Bitmap(image);

            #endregion
            return imgShow;
        }

    }
    public static class ImageExt
    {
        /// <summary>
        /// Draws the source rectangle scaled into a new dstWidth by dstHeight bitmap, which the
        /// caller owns; img is not disposed.
        /// </summary>
        public static Image Resize(this Image img, int srcX, int srcY, int srcWidth, int srcHeight, int dstWidth, int dstHeight)  //srcX,srcY原图x，y开始裁剪的位置；srcWidth，srcHeight剪切的宽度

        {
            Bitmap bmp = new Bitmap(dstWidth, dstHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                using (ImageAttributes attr = new ImageAttributes())
                {
                    // Mirroring the edges outward keeps bilinear sampling near the rectangle
                    // border from blending in empty pixels.
                    attr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    Rectangle r = new Rectangle(0, 0, dstWidth, dstHeight);
                    g.DrawImage(img, r, srcX, srcY, srcWidth, srcHeight, GraphicsUnit.Pixel, attr);
                }
            }
            return bmp;
        }


        public static Image ResizeProportional(this Image img, int width, int height, bool enlarge)
        {
            // Taking the larger shrink factor makes both sides fit: 800x600 into 400x400 gives
            // max(2, 1.5) = 2, so the result is 400x300. Without enlarge, a smaller image keeps a
            // ratio of 1 and is redrawn at its own size.
            double ratio = Math.Max((double)img.Width / width, (double)img.Height / height);
            if (!enlarge && ratio < 1) ratio = 1;
            // When a rounded side would be 0, the original img object itself is returned, not a
            // new one.
            if ((int)Math.Round(img.Width / ratio) == 0 || (int)Math.Round(img.Height / ratio) == 0) return img;
            return img.Resize(0, 0, img.Width, img.Height, (int)Math.Round(img.Width / ratio), (int)Math.Round(img.Height / ratio));
        }
        public static Image ResizeCropExcess(this Image img, int dstWidth, int dstHeight)
        {
            // Crops the source to the target aspect around its center. For 800x600 into 400x400
            // the ratio 1.33 is not below 1, so srcWidth = 400*600/400 = 600 and srcX = 100.
            double ratio = (double)img.Width / img.Height;
            double dstRatio = (double)dstWidth / dstHeight;
            int srcX, srcY, srcWidth, srcHeight;
            if (ratio < dstRatio)
            {
                // The integer math truncates, so the crop can be up to a pixel short and is
                // centered by floor division.
                srcHeight = dstHeight * img.Width / dstWidth;
                srcY = (img.Height - srcHeight) / 2;
                srcWidth = img.Width;
                srcX = 0;
            }
            else
            {
                srcWidth = dstWidth * img.Height / dstHeight;
                srcX = (img.Width - srcWidth) / 2;
                srcHeight = img.Height;
                srcY = 0;
            }
            return img.Resize(srcX, srcY, srcWidth, srcHeight, dstWidth, dstHeight);
        }
        public static Image Crop(this Image image, Rectangle selection)
        {
            // If image is not a Bitmap, the result is null and image is neither cloned nor
            // disposed.
            Bitmap bmp = image as Bitmap;    // 检查是否是 Bitmap，不是则返回 null
            if (bmp == null)    return null;
            Bitmap cropBmp = bmp.Clone(selection, bmp.PixelFormat);
            // On success the input image is disposed, so callers must use only the returned crop
            // afterwards.
            image.Dispose();
            return cropBmp;
        }
    }
}
