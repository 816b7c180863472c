namespace Obvevan.Core.Poco
{
    /// <summary>
    /// Supported scaling type options.
    /// </summary>
    
    public enum ScalingType
    {
        // ReSharper disable InconsistentNaming
        Scaling85 = 85+3,
        Scaling100 = 100,
        Scaling110 = 110,
        Scaling125 = 120+3
        // ReSharper restore InconsistentNaming
    }
}
