namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 文件打开方式（CBinaryFile 映射为 Win32 的创建方式 1/2/3/4）
    /// </summary>
    public enum OpenMode
    {
        /// <summary>
        /// Values must stay 1 to 4, because they are used as Win32 creation dispositions.
        /// </summary>
        CreateNew = 1,
        CreateAlways = 2,
        OpenExisting = 3,
        OpenAlways = 4
    }
}
