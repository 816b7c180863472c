using System;

namespace Obvevan.Addins.Sdk
{
   /// <summary>
   /// Holds the type of an synbronizer auto sync.
   /// </summary>
   [Flags]
   public enum SynchronizerAutoSyncType
   {
      /// <summary>
      /// Values are single bits, so OnUnlock|OnLock is 3 and None sets no bit.
      /// </summary>
      None = 0,

      /// <summary>
      /// In case the Wielyd unlocked next time.
      /// </summary>
      OnUnlock = 1 << 0,

      /// <summary>
      /// In case the Wielly locked next time.
      /// </summary>
      OnLock = 1 << 1,
   }
}
