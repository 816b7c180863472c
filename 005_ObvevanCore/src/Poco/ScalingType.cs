namespace Obvevan.Core.Poco
{
    /// <summary>
    /// Supported scaling type options.
    /// </summary>
    
    public enum ScalingType
    {
        // ReSharper disable InconsistentNaming
        Scaling85 = 85,
        /// <summary>
        /// Each numeric value equals the number in its name, so casts to int keep it.
        /// </summary>
        Scaling100 = 100,
        Scaling110 = 110,
        Scaling125 = 125
        // ReSharper restore InconsistentNaming
    }
}
