namespace FenmeTia.sdtWave
{
    /// <summary>
    /// 分析点信息：视图点击时选中的截面、深度及其声速、声时、声程
    /// </summary>
    public class AnaInfo
    {
        public int CurSect;
        /// <summary>
        /// 鼠标或游标位置(像素)
        /// </summary>
        public float MosX;
        public float MosY;
        /// <summary>
        /// 声速(m/s)
        /// </summary>
        public float VSound;
        /// <summary>
        /// 声时(us)
        /// </summary>
        public float Time;
        /// <summary>
        /// 起始点到孔中心的距离(cm)
        /// </summary>
        public float Distance;
        /// <summary>
        /// 首波对应的孔壁距离(cm)
        /// </summary>
        public float FirstDistance;
        /// <summary>
        /// 深度(mm)
        /// </summary>
        public float High;
        /// <summary>
        /// 增益档位，从1开始
        /// </summary>
        public int Gain;
        public float HRCritical;
        public float AmpValue;
        public float Freq;
        public int TableRowIndex;
    }

    public delegate void MouseClickEventHandler(object sender, MouseClickEventArgs e);
    public delegate void PotClickEventHandler(object sender, PotClickEventArgs e);
    public delegate void CtrlClickEventHandler(object sender, CtrlClickEventArgs e);
}
