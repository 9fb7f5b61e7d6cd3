/*
 * Lists four kinds of system diagram node: root, switch box, loop and equipment.
 */
namespace RMEOutput.ElectricAutoSystemDiagram
{
    /// <summary>
    /// 系统图节点类型
    /// </summary>
    public enum ElectricSysType
    {
        EST_Root,
        EST_SwitchBox,
        EST_Loop,
        EST_Equipment
    }
}
