/*
 * Opens an image file, converts it to a binary image with BinaryImage using the weighted RGB
 * coefficients and the threshold from the numeric box, shows the gray and binary renderings, and
 * extracts the character lattice from the whole lattice area. The Find button then builds a style
 * list for the typed character and compares each style against that lattice. The binaryImage field
 * links the two handlers: it stays null until an image opens successfully, so Find must check it
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 红、绿、蓝色系色彩转为灰度的系数，以256为基数
        /// </summary>
        private const double ratioR = 77, ratioG = 150, ratioB = 29;
        /// <summary>
        /// Replaced on every successful open, so Find always compares against the most recently
        /// opened image.
        /// </summary>
        private BinaryImage binaryImage;
        private char_lattice_singlestylelist singlestylelist = new char_lattice_singlestylelist();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开图片：二值化，展示灰度图、二值化图和语气字点阵
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            Image img;
            try
            {
                img = Image.FromFile(openFileDialog1.FileName);
            }
            catch (Exception)
            {
                MessageBox.Show("所选文件不是图片：" + openFileDialog1.FileName);
                return;
            }
            binaryImage = new BinaryImage();
            binaryImage.Img2ByteOfBinary(img, ratioR, ratioG, ratioB, (int)numericUpDownThreshold.Value);
            pictureBoxGray.Image = show(binaryImage.show_grayimg, img.Size);
            pictureBoxBinary.Image = show(binaryImage.show_img, img.Size);
            // Disposed only after img.Size has been read for both display bitmaps and the binary
            // data has been built.
            img.Dispose();
            // The bounds are inclusive, so passing height-1 and width-1 covers the entire lattice
            // area.
            binaryImage.getchar(0, binaryImage.Lattice_char_height - 1, 0, binaryImage.Lattice_char_width - 1);
            pictureBoxChar.Image = binaryImage.ArrayConvertImage();
            // Old results belonged to the previous image, so they are cleared until Find runs
            // again.
            listBoxStyles.Items.Clear();
        }

        /// <summary>
        /// 将展示函数绘制到与图像同样大小的位图上
        /// </summary>
        private Bitmap show(Action<Graphics> draw, Size size)
        {
            // Matching the source size keeps the drawing coordinates aligned with the image.
            Bitmap bmp = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                draw(g);
            }
            return bmp;
        }

        /// <summary>
        /// 识别字体：按相似度降序列出各字体和大小
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            if (binaryImage == null)
            {
                MessageBox.Show("请先打开图片");
                return;
            }
            if (textBoxChar.Text.Length == 0)
            {
                MessageBox.Show("请输入图片中的字");
                return;
            }
            Cursor = Cursors.WaitCursor;
            // Only the first typed character is used, and the styles are sized to the opened
            // image's lattice height and width.
            singlestylelist.init(textBoxChar.Text[0], ratioR, ratioG, ratioB, binaryImage.Lattice_char_height, binaryImage.Lattice_char_width, 0);
            singlestylelist.similar(binaryImage.char_single);
            listBoxStyles.Items.Clear();
            foreach (char_lattice_singlestyle style in singlestylelist.lists)
            {
                listBoxStyles.Items.Add(string.Format("{0}  {1}  {2:F4}", style.fontname, style.fontsize, style.similar));
            }
            Cursor = Cursors.Default;
        }
    }
}
