namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// 复制来源
    /// </summary>
    public enum CopySource
    {
        /// <summary>
        /// 复制
        /// </summary>
        Copy,

        /// <summary>
        /// 剪切
        /// </summary>
        Cut,
    }
}
