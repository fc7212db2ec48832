namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// 编辑状态
    /// </summary>
    public enum EditStatusEnum : byte
    {
        /// <summary>
        /// 未定义
        /// </summary>
        Undefined,

        /// <summary>
        /// 修改
        /// </summary>
        /// <remarks>
        /// 数据尚未被保存
        /// </remarks>
        Modified,

        /// <summary>
        /// 同步
        /// </summary>
        /// <remarks>
        /// 数据已被保存
        /// </remarks>
        Synchron,
        None = Undefined,
        Altered = Modified,
        New,
    }
}
