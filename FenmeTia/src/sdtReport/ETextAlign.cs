namespace FenmeTia.sdtReport
{
    /// <summary>
    /// 文字对齐方式，取值与StringAlignment相同
    /// </summary>
    public enum ETextAlign
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}

namespace FenmeTia.sdtImageViewer
{
}
