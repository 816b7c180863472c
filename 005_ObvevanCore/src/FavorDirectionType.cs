namespace Obvevan.Core
{
    /// <summary>
    /// Define if one system wins in case of conflict.
    /// </summary>
    
    public enum FavorDirectionType
    {
        /// <summary>
        /// Overwrites the external system with the local manager.
        /// </summary>
        OverwriteExternal,

        /// <summary>
        /// Overwrites the local manager with the external system.
        /// </summary>
        OverwriteLocal,
        
        /// <summary>
        /// Makes the synchronisation mode dependent.
        /// </summary>
        Normal
    }
}
