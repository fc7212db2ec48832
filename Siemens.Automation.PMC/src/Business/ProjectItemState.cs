using System;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    ///     项目Item的状态信息
    /// </summary>
    [Flags]
    public enum ProjectItemState
    {
        /// <summary>
        /// 默认状态
        /// </summary>
        Default = 0,

        /// <summary>
        /// 被调整
        /// </summary>
        /// <remarks>
        /// 设备调整了数据，但是未作修改
        /// </remarks>
        IsAdjusted = 0x1,

        /// <summary>
        /// 被修改
        /// </summary>
        /// <remarks>
        /// 设备已经被修改，Panel中的值发生了改变
        /// </remarks>
        IsModified = 0x2,

        /// <summary>
        /// 被删除
        /// </summary>
        IsDeleted = 0x4,

        /// <summary>
        /// 恢复到系统默认值
        /// </summary>
        IsResetToDefaults = 0x8,
    }
}
