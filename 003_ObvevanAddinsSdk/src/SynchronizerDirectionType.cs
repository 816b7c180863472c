/*
 * Sync direction used in settings and as a synchronizer's supported direction: Both, Import or
 * Export.
 */
using System;

namespace Obvevan.Addins.Sdk
{
   [Serializable]
   public enum SynchronizerDirectionType
   {
      Both,
      Import,
      Export
   }
}
