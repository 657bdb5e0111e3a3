/*
 * Checks char_lattice_singlestyle's similarity score and char_lattice_singlestylelist's font
 * search. The score is tested against a style's own lattice, its complement, and a larger lattice
 * with one extra black point. The search draws a character with a known font and size, binarizes
 * it through BinaryImage, and expects that font and size to rank first. These tests need DejaVu
 * Sans and WenQuanYi Micro Hei installed.
 */
using System.Drawing;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class char_lattice_singlestylelistTests
    {
        [Fact]
        public void similarchar_SameIsOne_DisjointIsZero_OutsideCountsWhite()
        {
            char_lattice_singlestyle style = new char_lattice_singlestyle("DejaVu Sans", 20, 170, 'A', 77, 150, 29, 0);
            char_lattice own = style.lattice;
            char_lattice disjoint = new char_lattice(own.size);
            char_lattice larger = new char_lattice(own.size + 8);
            int black = 0;
            for (int y = 0; y < own.size; y++)
            {
                for (int x = 0; x < own.size; x++)
                {
                    if (own.lattice[y, x]) { larger.change_black(x, y); black++; }
                    else disjoint.change_black(x, y);
                }
            }
            // Column size+1 lies outside own's range, so own counts it as white and it is the only
            // mismatch.
            larger.change_black(own.size + 1, 0);
            // change_black only marks points, and putter copies the marks into lattice, the array
            // used for comparison. own arrives from the style already filled.
            disjoint.putter();
            larger.putter();

            style.similarchar(own);
            Assert.Equal(1.0, style.similar);
            style.similarchar(disjoint);
            Assert.Equal(0.0, style.similar);
            style.similarchar(larger);
            // All three expectations equal the points black in both lattices divided by the points
            // black in either. For example, with 50 black points the last value is 50/51.
            Assert.Equal((double)black / (black + 1), style.similar, 10);
        }

        [Fact]
        public void init_similar_FindsFontAndSizeOfDrawnCharacter()
        {
            Bitmap bmp = new Bitmap(120, 120);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("WenQuanYi Micro Hei", 30))
            {
                g.Clear(Color.White);
                g.DrawString("啊", font, Brushes.Black, 10, 10);
            }
            //以 init 生成各字体点阵时的阈值 170 二值化
            BinaryImage image = new BinaryImage();
            image.Img2ByteOfBinary(bmp, 77, 150, 29, 170);
            image.getchar(0, image.Lattice_char_height - 1, 0, image.Lattice_char_width - 1);

            char_lattice_singlestylelist list = new char_lattice_singlestylelist();
            // Candidates are built for the measured character height and width, and similar must
            // leave the best match at lists[0].
            list.init('啊', 77, 150, 29, image.Lattice_char_height, image.Lattice_char_width, 0);
            list.similar(image.char_single);

            Assert.Equal("WenQuanYi Micro Hei", list.lists[0].fontname);
            Assert.Equal(30, list.lists[0].fontsize);
        }

        [Fact]
        public void init_ChineseCharacterTakesOnlyChineseFonts()
        {
            char_lattice_singlestylelist list = new char_lattice_singlestylelist();
            list.init('啊', 77, 150, 29, 20, 20, 0);
            Assert.DoesNotContain(list.lists, s => s.fontname == "DejaVu Sans");
            Assert.Contains(list.lists, s => s.fontname == "WenQuanYi Micro Hei");

            // The same list is reused, and a Latin character lets DejaVu Sans back into the
            // candidates.
            list.init('A', 77, 150, 29, 20, 20, 0);
            Assert.Contains(list.lists, s => s.fontname == "DejaVu Sans");
        }
    }
}
