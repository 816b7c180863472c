/*
 * Three serializable values: Ignore, Key and Synchronize.
 */
using System;

namespace Obvevan.Addins.Sdk
{
   [Serializable]
   public enum SynchronizeAttributeType
   {
      Ignore,
      Key,
      Synchronize
   }
}
