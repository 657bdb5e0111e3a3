/*
 * Draws one character in a given system font and size, binarizes it the same way as the opened
 * image, and keeps the resulting lattice. similarchar then compares that lattice with another one
 * and stores the ratio in similar. The constructor must therefore run before similarchar, and
 * similar is only meaningful after similarchar.
 */
using System;
using System.Drawing;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// 单字风格：以一种系统字体和一种字号绘制的字的点阵
    /// </summary>
    class char_lattice_singlestyle
    {
        /// <summary>
        /// 字体名
        /// </summary>
        public string fontname;
        /// <summary>
        /// 字体大小
        /// </summary>
        public int fontsize;
        /// <summary>
        /// 与待识别语气字的相似度，0~1
        /// </summary>
        public double similar;
        /// <summary>
        /// 该风格下字的点阵
        /// </summary>
        public char_lattice lattice;

        /// <summary>
        /// 以指定字体和大小绘制字，并提取其点阵
        /// </summary>
        /// <param name="fontname">字体名</param>
        /// <param name="fontsize">字体大小</param>
        /// <param name="threshold_color">二值化的灰度阈值</param>
        /// <param name="word">字库保存的当前语气字文本</param>
        /// <param name="ratioR">红色系色彩转为灰度的系数</param>
        /// <param name="ratioG">绿色系色彩转为灰度的系数</param>
        /// <param name="ratioB">蓝色系色彩转为灰度的系数</param>
        /// <param name="L">字体样式信息，“按宽高缩放”时为0，无意义</param>
        public char_lattice_singlestyle(string fontname, int fontsize, int threshold_color, char word, double ratioR, double ratioG, double ratioB, int L)
        {
            this.fontname = fontname;
            this.fontsize = fontsize;
            using (Font font = new Font(fontname, fontsize))
            {
                Size size;
                // The 1×1 bitmap exists only to supply a Graphics object for measuring the text.
                using (Bitmap measure = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(measure))
                {
                    // Rounding up means the bitmap is never smaller than the measured text.
                    size = Size.Ceiling(g.MeasureString(word.ToString(), font));
                }
                using (Bitmap image = new Bitmap(size.Width, size.Height))
                {
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        // A new Bitmap starts fully transparent, so clearing to white gives
                        // thresholding a light background.
                        g.Clear(Color.White);
                        g.DrawString(word.ToString(), font, Brushes.Black, 0, 0);
                    }
                    //与打开的图像相同，二值化后提取字的点阵
                    BinaryImage binaryImage = new BinaryImage();
                    binaryImage.Img2ByteOfBinary(image, ratioR, ratioG, ratioB, threshold_color);
                    binaryImage.getchar(0, binaryImage.Lattice_char_height - 1, 0, binaryImage.Lattice_char_width - 1);
                    lattice = binaryImage.char_single;
                }
            }
        }

        /// <summary>
        /// 计算与待识别语气字点阵的相似度：两者均为黑点的点数除以任一为黑点的点数
        /// </summary>
        /// <param name="compare">待识别的语气字点阵</param>
        public void similarchar(char_lattice compare)
        {
            // The lattices may differ in size, so the loop covers the larger one. Points outside
            // the smaller lattice count as white. For example, an all-black 2×2 compared with an
            // all-black 3×3 gives both=4 and either=9, a similarity of about 0.444.
            int size = Math.Max(lattice.size, compare.size);
            int both = 0, either = 0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    bool a = y < lattice.size && x < lattice.size && lattice.lattice[y, x];
                    bool b = y < compare.size && x < compare.size && compare.lattice[y, x];
                    if (a && b) both++;
                    if (a || b) either++;
                }
            }
            // When neither lattice has a black point, the result is 0 and no division happens.
            // Otherwise, for example, both=5 and either=8 gives 0.625.
            similar = either == 0 ? 0 : (double)both / either;
        }
    }
}
