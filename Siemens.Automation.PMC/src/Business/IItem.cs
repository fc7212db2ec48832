/*
 * The smallest item contract: anything that exposes a read-only name.
 */
namespace Siemens.Automation.PMC.Business
{
    public interface IItem
    {
        /// <summary>
        /// 获取名称
        /// </summary>
        string Name { get; }
    }
}
