/*
 * Checks BinaryImage on small drawn bitmaps. Img2ByteOfBinary binarizes a character and finds its
 * bounding rectangle, getchar copies that rectangle into the char_single lattice, and
 * ArrayConvertImage turns the lattice back into a bitmap. Every binarizing call passes 77, 150, 29
 * and threshold 128. The last test covers the Bitmap resize and crop extension methods and
 * bytetostr.
 */
using System.Drawing;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class BinaryImageTests
    {
        /// <summary>
        /// 20×10 白底图像，黑色的“Γ”形字：上边 (5,2)-(8,2)，左边 (5,2)-(5,4)；(15,8) 为浅灰点
        /// </summary>
        private static Bitmap CharImage()
        {
            Bitmap bmp = new Bitmap(20, 10);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 5, 2, 4, 1);
                g.FillRectangle(Brushes.Black, 5, 2, 1, 3);
            }
            // Gray 200 is above threshold 128, so this point must come out white and stay outside
            // the bounding rectangle.
            bmp.SetPixel(15, 8, Color.FromArgb(200, 200, 200));
            return bmp;
        }

        /// <summary>
        /// Runs one of BinaryImage's drawing callbacks on a fresh 20×10 bitmap so its pixels can be
        /// read back.
        /// </summary>
        private static Bitmap Show(System.Action<Graphics> show)
        {
            Bitmap bmp = new Bitmap(20, 10);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                show(g);
            }
            return bmp;
        }

        [Fact]
        public void Img2ByteOfBinary_MakesViewsAndBoundingRectangle()
        {
            BinaryImage image = new BinaryImage();
            image.Img2ByteOfBinary(CharImage(), 77, 150, 29, 128);

            // Black spans x 5–8 and y 2–4, giving 4 wide by 3 high; counting the gray point at
            // (15,8) would widen it.
            Assert.Equal(4, image.Lattice_char_width);
            Assert.Equal(3, image.Lattice_char_height);
            Bitmap binary = Show(image.show_img);
            Assert.Equal(Color.Black.ToArgb(), binary.GetPixel(8, 2).ToArgb());
            Assert.Equal(Color.White.ToArgb(), binary.GetPixel(8, 4).ToArgb());
            Assert.Equal(Color.White.ToArgb(), binary.GetPixel(15, 8).ToArgb());
            Bitmap gray = Show(image.show_grayimg);
            Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), gray.GetPixel(15, 8).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), gray.GetPixel(5, 4).ToArgb());
        }

        [Fact]
        public void Img2ByteOfBinary_NoBlackPoint_UsesWholeImage()
        {
            Bitmap bmp = new Bitmap(20, 10);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
            }
            BinaryImage image = new BinaryImage();
            image.Img2ByteOfBinary(bmp, 77, 150, 29, 128);

            // With no black point, the rectangle covers the whole 20×10 image.
            Assert.Equal(20, image.Lattice_char_width);
            Assert.Equal(10, image.Lattice_char_height);
        }

        [Fact]
        public void getchar_TakesDotMatrixOfRectangle()
        {
            BinaryImage image = new BinaryImage();
            image.Img2ByteOfBinary(CharImage(), 77, 150, 29, 128);
            // The first pair of arguments covers rows 0–2 and the second pair covers columns 0–3.
            image.getchar(0, image.Lattice_char_height - 1, 0, image.Lattice_char_width - 1);

            char_lattice lattice = image.char_single;
            // The lattice is indexed [row, column]. The test expects the 4×3 character in the
            // top-left of a 32×32 lattice: [0,3] is the right end of the top edge, [2,0] is the
            // foot of the left edge, and row 3 lies below the character.
            Assert.Equal(32, lattice.size);
            Assert.True(lattice.lattice[0, 3]);
            Assert.True(lattice.lattice[2, 0]);
            Assert.False(lattice.lattice[2, 3]);
            Assert.False(lattice.lattice[3, 0]);
            Bitmap picture = image.ArrayConvertImage();
            // The bitmap takes the size of the rectangle, not of the 32×32 lattice.
            Assert.Equal(new Size(4, 3), picture.Size);
            Assert.Equal(Color.Black.ToArgb(), picture.GetPixel(3, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), picture.GetPixel(3, 2).ToArgb());
        }

        [Fact]
        public void ImageExt_ResizesAndCrops_bytetostr_GivesHex()
        {
            //左半红色、右半蓝色的 40×20 图像
            Bitmap bmp = new Bitmap(40, 20);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
            }

            Bitmap resized = (Bitmap)bmp.Resize(20, 0, 20, 20, 10, 10);
            Assert.Equal(new Size(10, 10), resized.Size);
            Assert.Equal(Color.Blue.ToArgb(), resized.GetPixel(5, 5).ToArgb());
            // Fitting 40×20 into 20×20 scales by 0.5 to 20×10. Fitting it into 80×80 keeps 40×20
            // unless the last argument is true, which scales it by 2 to 80×40.
            Assert.Equal(new Size(20, 10), bmp.ResizeProportional(20, 20, false).Size);
            Assert.Equal(new Size(40, 20), bmp.ResizeProportional(80, 80, false).Size);
            Assert.Equal(new Size(80, 40), bmp.ResizeProportional(80, 80, true).Size);
            // Scale 1 already fills the height of 20, so the width of 40 is cut to the middle 10
            // columns (15–24). This keeps the red/blue border at column 20 inside the result.
            Bitmap cropExcess = (Bitmap)bmp.ResizeCropExcess(10, 20);
            Assert.Equal(new Size(10, 20), cropExcess.Size);
            Assert.Equal(Color.Red.ToArgb(), cropExcess.GetPixel(1, 10).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), cropExcess.GetPixel(8, 10).ToArgb());
            Bitmap cropped = (Bitmap)bmp.Crop(new Rectangle(25, 5, 10, 10));
            Assert.Equal(new Size(10, 10), cropped.Size);
            Assert.Equal(Color.Blue.ToArgb(), cropped.GetPixel(0, 0).ToArgb());

            // Each byte becomes two uppercase hex digits, with a leading zero for 0x0A.
            Assert.Equal("0AFF", new BinaryImage().bytetostr(new byte[] { 0x0A, 0xFF }));
        }
    }
}
