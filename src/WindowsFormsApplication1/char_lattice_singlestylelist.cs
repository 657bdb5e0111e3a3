using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text; //用来获取安装了的系统字体

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Builds font-rendered lattices of one word and ranks them by similarity to a recognised
    /// lattice.
    /// </summary>
    class char_lattice_singlestylelist
    {
        /// <summary>
        /// 字体名的最大长度
        /// </summary>
        public const int LF_FACESIZE = 32;

        /// <summary>
        /// 逻辑字体数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class LogFont
        {
            /// <summary>
            /// 字体的高度
            /// </summary>
            public int lfHeight;

            /// <summary>
            /// 字体平均宽度（如设为0，则所有字符宽度与字符高度匹配）
            /// </summary>
            public int lfWidth;

            /// <summary>
            /// 呈现字体的角度（单位为度）
            /// </summary>
            public int lfEscapement;

            /// <summary>
            /// 字符的角度（单位为度）
            /// </summary>
            public int lfOrientation;

            /// <summary>
            /// 字体的粗细
            /// </summary>
            public FontWeight lfWeight;

            /// <summary>
            /// 字体是否设置为斜体，True为斜体，False则为正常，1个字节
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool lfItalic;

            /// <summary>
            /// 是否有下划线，True则为下划线，反之则无下划线，1个字节
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool lfUnderline;

            /// <summary>
            /// 是否有删除线，True则为删除线，反之则无删除线，1个字节
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool lfStrikeOut;

            /// <summary>
            /// 字体字符集，1个字节
            /// </summary>
            public FontCharSet lfCharSet;

            /// <summary>
            /// 指定如何匹配字体，1个字节
            /// </summary>
            public FontPrecision lfOutPrecision;

            /// <summary>
            /// 剪裁精度，1个字节
            /// </summary>
            public FontClipPrecision lfClipPrecision;

            /// <summary>
            /// 字体质量，1个字节
            /// </summary>
            public FontQuality lfQuality;

            /// <summary>
            /// 指定字体的间距和家族
            /// </summary>
            public FontPitchAndFamily lfPitchAndFamily;

            /// <summary>
            /// 字体名
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string lfFaceName;
          };

        /// <summary>
        /// 回调函数
        /// </summary>
        /// <param name="lpelfe">逻辑字体数据</param>
        /// <param name="lpntme"> 物理字体数据</param>
        /// <param name="FontType">字体类型，有三种类型，TRUETYPE_FONTTYPE，DEVICE_FONTTYPE，RASTER_FONTTYPE　
        /// none   device-specific   font 0x0000
        /// type   type   1 0x0001
        /// device-specific,   but   not   device   0x0002
        /// truetype   font 0x0004
        /// </param>
        private delegate int EnumFontExDelegate(ref EnumLogFontEx lpelfe, [In] IntPtr lpntme, int FontType, int lParam);

        /// <summary>
        /// 物理字体数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct EnumLogFontEx
        {
            /// <summary>
            /// 逻辑字体
            /// </summary>
            public LogFont elfLogFont;

            /// <summary>
            ///  为逻辑字体的全名
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfFullName;

            /// <summary>
            ///  为物理字体的样式（加粗、倾斜）
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfStyle;

            /// <summary>
            ///  字体脚本名字（正常）
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfScript;
        }

        /// <summary>
        /// LOGFONT 结构中 lfCharSet 成员的字符集值
        /// </summary>
        public enum FontCharSet : byte
        {
            /// <summary>
            /// ANSI字体，在英语状态下正常显示，如果是中文系统，会Fallback到宋体等其他字体
            /// </summary>
            ANSI_CHARSET = 0,

            /// <summary>
            /// 与具体使用系统默认的字符集进行关联
            /// </summary>
            DEFAULT_CHARSET = 1,

            SYMBOL_CHARSET = 2,

            SHIFTJIS_CHARSET = 128,

            /// <summary>
            /// HANGEUL and HANGUL share one value, so converting 129 back to a name can yield
            /// either one.
            /// </summary>
            HANGEUL_CHARSET = 129,

            HANGUL_CHARSET = 129,

            /// <summary>
            /// 简体中文的字符集
            /// </summary>
            GB2312_CHARSET = 134,

            /// <summary>
            /// 繁体中文的字符集
            /// </summary>
            CHINESEBIG5_CHARSET = 136,

            /// <summary>
            /// 操作系统的字符集
            /// </summary>
            OEM_CHARSET = 255,

            JOHAB_CHARSET = 130,
            HEBREW_CHARSET = 177,
            ARABIC_CHARSET = 178,
            GREEK_CHARSET = 161,
            TURKISH_CHARSET = 162,
            VIETNAMESE_CHARSET = 163,
            THAI_CHARSET = 222,
            EASTEUROPE_CHARSET = 238,
            RUSSIAN_CHARSET = 204,
            MAC_CHARSET = 77,
            BALTIC_CHARSET = 186
        }

        /// <summary>
        /// LOGFONT 结构中 lfClipPrecision 成员的剪裁精度值
        /// </summary>
        public enum FontClipPrecision : byte
        {
            /// <summary>
            /// 默认的剪裁精度
            /// </summary>
            CLIP_DEFAULT_PRECIS = 0,

            CLIP_CHARACTER_PRECIS = 1,

            CLIP_STROKE_PRECIS = 2,

            /// <summary>
            /// The low four bits hold the precision value, and the higher bits are flags to be
            /// combined with it.
            /// </summary>
            CLIP_MASK = 0xf,

            CLIP_LH_ANGLES = (1 << 4),

            CLIP_TT_ALWAYS = (2 << 4),

            CLIP_DFA_DISABLE = (4 << 4),

            CLIP_EMBEDDED = (8 << 4)
        }

        /// <summary>
        /// LOGFONT 结构中 lfPitchAndFamily 成员的字体间距和字体簇值
        /// </summary>
        [Flags]
        public enum FontPitchAndFamily : byte
        {
            /// <summary>
            /// 缺省情况下的字间距
            /// </summary>
            DEFAULT_PITCH = 0,

            /// <summary>
            /// 等宽字体
            /// </summary>
            FIXED_PITCH = 1,

            /// <summary>
            /// 可变宽字体
            /// </summary>
            VARIABLE_PITCH = 2,

            /// <summary>
            /// 按使用字体的缺省族进行设置
            /// </summary>
            FF_DONTCARE = (0 << 4),

            /// <summary>
            /// 可变宽度，有衬线类字体，如宋体、New Roman等字体
            /// </summary>
            FF_ROMAN = (1 << 4),

            /// <summary>
            /// 可变宽度，无衬线类字体，如黑体、Arial等字体
            /// </summary>
            FF_SWISS = (2 << 4),

            /// <summary>
            /// 等宽字体，如Console等字体
            /// </summary>
            FF_MODERN = (3 << 4),
            /// <summary>
            /// 把外观类似于手写体的字体定义为 Script 族的字体，如 Script、Cursive 字体等
            /// </summary>
            FF_SCRIPT = (4 << 4),

            /// <summary>
            /// 类似 Key、Western 的字体都可以设置为 Decorative 族
            /// </summary>
            FF_DECORATIVE = (5 << 4),
        }

        /// <summary>
        ///  lfOutPrecision 类似的参数，可以更加精细的控制系统对选择的字体进行先取舍，
        ///  以达到更好的显示效果。可选择的项目如下：
        /// </summary>
        public enum FontPrecision : byte
        {
            /// <summary>
            /// 设置字符高度和字符平均宽度与设置的最符合的值，但转向还是按照Windows的逻辑。
            /// </summary>
            OUT_DEFAULT_PRECIS = 0,

            /// <summary>
            /// 当系统中存在设置的两种以上字体时，优先取字符。在这样的情况下，
            /// 当指定的字符高度值不支持时，将重新计算字符的高度。在Windows 95中只有光栅
            /// 字体支持字符串输出。
            /// </summary>
            OUT_STRING_PRECIS = 1,

            /// <summary>
            /// CHARACTER 字体输出：当指定了两种矢量类字体，优先选它，并且设置的
            /// 字符高度值不支持的时候，将重新计算字符的高度。
            /// </summary>
            OUT_CHARACTER_PRECIS = 2,

            /// <summary>
            /// STROKE 字体输出
            /// </summary>
            OUT_STROKE_PRECIS = 3,

            /// <summary>
            /// TT 字体输出，当指定系统具有多种类型的字体时，优先取 TrueType 字体。
            /// 只有 Windows 95 和 NT 支持，在 Windows 3.1 中如果指定 TrueType 字体则只有 TrueType
            /// 字体呈现。
            /// </summary>
            OUT_TT_PRECIS = 4,

            /// <summary>
            /// 当指定的字符高度值不支持时，将重新计算字符的高度，只有针对打印机设备输出
            /// 才有效果，在显示器设备中设为这个值，如设备支持位图字体，则其优先级被上调。
            /// </summary>
            OUT_DEVICE_PRECIS = 5,

            /// <summary>
            /// 当系统中存在设置的两种以上字体时，优先取位图。当指定的字符高度值不支持时，
            /// 将重新计算字符的高度，只有针对打印机设备输出才有效果。
            /// </summary>
            OUT_RASTER_PRECIS = 6,

            /// <summary>
            /// 将其指定为 TrueType 字体。只有 Windows 95 和 NT 支持，
            /// 在 Windows 3.1 中如果指定 TrueType 字体则只有 TrueType 字体呈现。
            /// </summary>
            OUT_TT_ONLY_PRECIS = 7,

            /// <summary>
            /// 指定的字体在设备相关字体和 TrueType 字体之间选择，
            /// 这种分叉还可以在使用光栅字体的 Windows 和 MS-DOS 应用程序之间进行。
            /// 只有 Windows NT 支持OUT_OUTLINE_PRECSI 为 OUT_TT_PRECIS 的超集。
            /// </summary>
            OUT_OUTLINE_PRECIS = 8,


            /// <summary>
            /// SCREEN OUTLINE 字体输出。在当前版本的 Windows 中并不使用。
            /// </summary>
            OUT_SCREEN_OUTLINE_PRECIS = 9,

            /// <summary>
            /// PS ONLY
            /// </summary>
            OUT_PS_ONLY_PRECIS = 10

        }

        /// <summary>
        /// 与显示效果有关的常量选项
        /// </summary>
        public enum FontQuality : byte
        {
            /// <summary>
            /// 默认普通质量
            /// </summary>
            DEFAULT_QUALITY = 0,

            /// <summary>
            /// 草稿质量，可以提高字体的处理速度，结果显示的效果质量最差
            /// </summary>
            DRAFT_QUALITY = 1,

            /// <summary>
            /// 高质量显示
            /// </summary>
            PROOF_QUALITY = 2,

            /// <summary>
            /// 无锯齿质量
            /// </summary>
            NONANTIALIASED_QUALITY = 3,

            /// <summary>
            /// 抗锯齿质量
            /// </summary>
            ANTIALIASED_QUALITY = 4,

            /// <summary>
            /// ClearType质量
            /// </summary>
            CLEARTYPE_QUALITY = 5,

            /// <summary>
            /// ClearType 自然模式质量 
            /// 以文字优先的一种质量模式，提高 Windows XP 系统中的显示质量，而使用该质量重叠显示文字后，文字显示的效果就类似绘制在一张纸上
            /// </summary>
            CLEARTYPE_NATURAL_QUALITY = 6,
        }

        /// <summary>
        /// 字体粗细
        /// </summary>
        public enum FontWeight
        {
            /// <summary>
            /// Stored as an int, which matches the four-byte weight field in LogFont.
            /// </summary>
            FW_DONTCARE = 0,
            FW_THIN = 100,
            FW_EXTRALIGHT = 200,
            FW_LIGHT = 300,
            FW_NORMAL = 400,
            FW_MEDIUM = 500,
            FW_SEMIBOLD = 600,
            FW_BOLD = 700,
            FW_EXTRABOLD = 800,
            FW_HEAVY = 900
        }

        #region API

        /// <summary>
        /// 枚举指定字符集所有字体外观以及字体在物理字体中每一种样式的属性
        /// </summary>
        /// <param name="hDC">设备上下文句柄</param>
        /// <param name="lf">记录所要枚举的字体的信息，包括字体名称和字符集。如果字体名称为空则表示使用字符集来枚举字体，否则将枚举指定字符集下的所有字体</param>
        /// <param name="enumFontExCallback">应用程序定义的枚举回调函数</param>
        /// <param name="lParam">应用程序定义值，枚举函数可将该值与枚举的字体数据一起使用</param>
        /// <param name="dwFlags">保留，必须为零</param>
        /// <returns>最后一次回调函数的返回值</returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        private static extern int EnumFontFamiliesEx(IntPtr hDC, [MarshalAs(UnmanagedType.LPStruct), In] LogFont logFont, EnumFontExDelegate enumFontExCallback, IntPtr lParam, uint dwFlags);
        #endregion

        /// <summary>
        /// 获取字符相似度时的比较函数
        /// </summary>
        /// <param name="x">单字风格对比结果</param>
        /// <param name="y">单字风格对比结果</param>
        /// <returns>单字风格对比结果差值</returns>
        private int CompareBySimilar(char_lattice_singlestyle x, char_lattice_singlestyle y)
        {
            // Scaling by 10000 keeps four decimal places, so similarities closer than 0.0001
            // compare as equal.
            int xs = (int)(x.similar * 10000);
            int ys = (int)(y.similar * 10000);
            // Subtracting x from y sorts in descending order. For x 0.8123 and y 0.9 the result is
            // 877, so y comes first.
            return ys - xs;
        }
        /// <summary>
        /// Holds the names accepted by enumFontEx for the current word; every init refills it.
        /// </summary>
        private List<string> SuitableFontFamily = new List<string>();
        /// <summary>
        /// Family names from InstalledFontCollection, used to filter the fonts that GDI enumerates.
        /// </summary>
        private List<string> InstalledFontFamily = new List<string>();
        /// <summary>
        /// 单个字的多个字体点阵，按照相似度降序排序
        /// </summary>
        public List<char_lattice_singlestyle> lists = new List<char_lattice_singlestyle>();

        // <summary>
        // 初始化语气字的模型数据，基于适用于当前字的系统字体生成不同大小的点阵
        // </summary>
        // <param name="word">字库保存的当前语气字文本</param>
        // <param name="ratioR">红色系色彩转为灰度的系数</param>
        // <param name="ratioG">绿色系色彩转为灰度的系数</param>
        // <param name="ratioB">蓝色系色彩转为灰度的系数</param>
        // <param name="H">语气字点阵的高度</param>
        // <param name="W">语气字点阵的宽度</param>
        // <param name="L">字体样式信息，
        // =================usingthevalueof“methodofzoom”inparametersettings=====================
        // 当参数设置中“字体缩放的方式”为“按高度缩放” 时 L代表高度，即此时 H参数无效
        // 当参数设置中“字体缩放的方式”为“按宽度缩放” 时 L代表宽度，即此时 W参数无效
        // 当参数设置中“字体缩放的方式”为“按宽高缩放” 时 L=0无意义
        // =========================================================================================
        // </param>
        public void init(char word, double ratioR, double ratioG, double ratioB, int H, int W, int L)
        {
            // Clearing first keeps a repeated call from mixing in the fonts and lattices of an
            // earlier word.
            lists.Clear();
            InstalledFontFamily.Clear();
            SuitableFontFamily.Clear();

            //InstalledFontFamily 为枚举到的系统所有字体，SuitableFontFamily 为枚举到的、适用于当前形态的系统所有字体

            //枚举系统字体
            InstalledFontCollection MyFont = new InstalledFontCollection();
            foreach (FontFamily family in MyFont.Families)
            {
                InstalledFontFamily.Add(family.Name);
            }
            Bitmap bitmap = new Bitmap(10, 10);
            Graphics graphics = Graphics.FromImage(bitmap);
            // This HDC serves only the enumeration. It must be released before the Graphics is
            // disposed, and no GDI+ drawing may be done on graphics while it is held.
            IntPtr hDC = graphics.GetHdc();    //获取句柄
            LogFont textLf = new LogFont();
            // DEFAULT_CHARSET makes GDI enumerate fonts of every charset. Choosing which ones to
            // keep is left to enumFontEx.
            textLf.lfCharSet = FontCharSet.DEFAULT_CHARSET;  //将DEFAULT_CHARSET作为适用形态
            //基于字库中字的编码，优先确定适用于当前字的形态
            if (IsGBCode(word.ToString()))
            {
                // GB2312 is tested first, so a character that both encodings accept is treated as
                // simplified Chinese.
                defaultFontCharSet = FontCharSet.GB2312_CHARSET;
                alternateFontCharSet = FontCharSet.GB2312_CHARSET;
            }
            else if (IsBig5Code(word.ToString()))
            {
                defaultFontCharSet = FontCharSet.CHINESEBIG5_CHARSET;
                alternateFontCharSet = FontCharSet.CHINESEBIG5_CHARSET;
            }
            else
            {
                // Any other character takes ANSI fonts first and accepts GB2312 fonts as the
                // alternative.
                defaultFontCharSet = FontCharSet.ANSI_CHARSET;
                alternateFontCharSet = FontCharSet.GB2312_CHARSET;
            }

            // defaultFontCharSet and alternateFontCharSet must be set before this call, because
            // the callback reads them. The callback runs only while this call is in progress.
            EnumFontFamiliesEx(hDC, textLf, new EnumFontExDelegate(enumFontEx), IntPtr.Zero, 0);//枚举指定系统字体

            graphics.ReleaseHdc(hDC);//释放句柄
            graphics.Dispose();
            bitmap.Dispose();

            //基于点阵大小，确定字符大小
            int cSize;
            // The divisor is LF_FACESIZE, so changing that constant also changes the font sizes.
            // The first size is the larger lattice side times 24/32: H 48 and W 40 give 36, and
            // with cMax 54 each font is rendered in 19 sizes.
            if (H > W)
                cSize = H * 24 / LF_FACESIZE;
            else
                cSize = W * 24 / LF_FACESIZE;
            // cMax is one and a half times cSize, with integer division rounding down.
            int cMax = cSize + cSize / 2;//通过字符尺寸的设置项来调节记录的字体大小范围
            //基于SuitableFontFamily中字体，产生不同字体和大小的字点阵数据
            foreach (string cName in SuitableFontFamily)
            {
                for (int i = cSize; i <= cMax; i++)
                {
                    try
                    {
                        // A font or size that fails to build is skipped, so lists may hold fewer
                        // entries than fonts times sizes, or none at all.
                        char_lattice_singlestyle char_single = new char_lattice_singlestyle(cName, i, 170, word, ratioR, ratioG, ratioB, L);
                        lists.Add(char_single);
                    }
                    catch
                    {
                        continue;
                    }
                }
            }

        }

        /// <summary>
        /// 默认编码的形态
        /// </summary>
        FontCharSet defaultFontCharSet;
        /// <summary>
        /// 备选编码的形态
        /// </summary>
        FontCharSet alternateFontCharSet;
        /// <summary>
        /// 枚举系统字体的回调函数
        /// </summary>
        /// <param name="lpelfe">逻辑字体数据</param>
        /// <param name="lpntme"> 物理字体数据</param>
        /// <param name="FontType">字体类型，有三种类型，TRUETYPE_FONTTYPE，DEVICE_FONTTYPE，RASTER_FONTTYPE　
        /// none   device-specific   font 0x0000
        /// type   type   1 0x0001
        /// device-specific,   but   not   device   0x0002
        /// truetype   font 0x0004
        /// </param>
        /// <param name="lParam">应用程序定义值</param>
        /// <returns>返回1以继续枚举</returns>
        private int enumFontEx(ref EnumLogFontEx lpelfe, IntPtr lpntme, int FontType, int lParam)
        {
            // GDI can report one family several times, once per charset or style, so Contains
            // keeps each name only once. A name is kept only if its charset is the default or
            // alternate one and it also matches an installed family name.
            if (!SuitableFontFamily.Contains(lpelfe.elfFullName) && (lpelfe.elfLogFont.lfCharSet == defaultFontCharSet || lpelfe.elfLogFont.lfCharSet == alternateFontCharSet) && InstalledFontFamily.Contains(lpelfe.elfFullName))//字体字符集为默认或备选形态时
            {
                SuitableFontFamily.Add(lpelfe.elfFullName);
            }
            // A nonzero return keeps the enumeration going.
            return 1;
        }

        /// <summary>
        /// 计算字的相似度
        /// </summary>
        /// <param name="compare">待识别的语气字点阵</param>
        public void similar(char_lattice compare)
        {
            //对每个单字风格进行相似度计算
            foreach (char_lattice_singlestyle singlestyle in lists)
            {
                // Every style must be scored before the sort, since the comparison reads similar.
                singlestyle.similarchar(compare);
            }
            //将单字风格按相似度降序排序
            lists.Sort(CompareBySimilar);
        }

        /// <summary>
        /// 判断是否为简体中文
        /// </summary>
        /// <param name="word">字库保存的当前语气字文本</param>
        /// <returns></returns>
        private bool IsGBCode(string word)
        {
            Encoding gb = Encoding.GetEncoding("GB2312");
            byte[] bs = gb.GetBytes(word);
            // A character GB2312 cannot encode is replaced by a single byte and returns false
            // here. Only the first two bytes are examined.
            if (bs.Length <= 1) return false;

            byte byte1 = bs[0];
            byte byte2 = bs[1];
            // Lead bytes B0 to F7 with trail bytes A0 to FE cover the GB2312 hanzi area, so GB2312
            // symbols and punctuation return false.
            if ((byte1 >= 0xB0 && byte1 <= 0xF7) && (byte2 >= 0xA0 && byte2 <= 0xFE))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否为简体中文（GBK）
        /// </summary>
        /// <param name="word">字库保存的当前语气字文本</param>
        /// <returns></returns>
        private bool IsGBKCode(string word)
        {
            Encoding gb = Encoding.GetEncoding("GBK");
            byte[] bs = gb.GetBytes(word);
            if (bs.Length <= 1) return false;
            byte byte1 = bs[0];
            byte byte2 = bs[1];
            // Lead bytes 81 to FE with trail bytes 40 to FE pass in either branch.
            if (byte2 < 127)
            {
                if (byte1 >= 0x81 && byte1 <= 0xFE && byte2 >= 0x40 && byte2 <= 0xFE)
                {
                    return true;
                }
            }
            else
            {
                if (byte1 >= 0x81 && byte1 <= 0xFE && byte2 >= 0x40 && byte2 <= 0xFE)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否为繁体中文（BIG5）
        /// </summary>
        /// <param name="word">字库保存的当前语气字文本</param>
        /// <returns></returns>
        private bool IsBig5Code(string word)
        {
            Encoding big5 = Encoding.GetEncoding("Big5");
            byte[] bs = big5.GetBytes(word);
            if (bs.Length <= 1) return false;
            byte byte1 = bs[0];
            byte byte2 = bs[1];
            // Lead byte 81 to FE with trail byte 40 to 7E or A1 to FE is the Big5 double-byte
            // range. In init this test is reached only when IsGBCode returned false.
            if ((byte1 >= 0x81 && byte1 <= 0xFE) && ((byte2 >= 0x40 && byte2 <= 0x7E) || (byte2 >= 0xA1 && byte2 <= 0xFE)))
            {
                return true;
            }
            return false;
        }

    }

}
