namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// 开关极数
    /// </summary>
    public enum BreakerPolar
    {
        Unknown,
        Common
    }
}
