namespace WindowsFormsApplication1
{
    /// <summary>
    /// 单个字的点阵
    /// </summary>
    class char_lattice
    {
        /// <summary>
        /// 点阵的维度（行数与列数）
        /// </summary>
        public int size;
        /// <summary>
        /// 点域存储阵列，true为黑点，用于相似度的比较
        /// </summary>
        public bool[,] lattice;
        /// <summary>
        /// 标记中的点域，大于阈值的点为黑点
        /// </summary>
        private byte[,] lattice_mark;

        /// <summary>
        /// 空点阵
        /// </summary>
        public char_lattice() : this(0)
        {
        }

        /// <summary>
        /// 指定维度的点阵，所有点均为白点
        /// </summary>
        /// <param name="size">点阵的行数与列数</param>
        public char_lattice(int size)
        {
            this.size = size;
            lattice = new bool[size, size];
            lattice_mark = new byte[size, size];
        }

        /// <summary>
        /// 将指定点标记为黑点
        /// </summary>
        /// <param name="x">列</param>
        /// <param name="y">行</param>
        public void change_black(int x, int y)
        {
            lattice_mark[y, x] = 0xFF;
        }

        /// <summary>
        /// 基于阈值将所有标记的点域存储在点域存储阵列里
        /// </summary>
        public void putter()
        {
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    lattice[y, x] = lattice_mark[y, x] > 0x7F;
                }
            }
        }
    }
}
