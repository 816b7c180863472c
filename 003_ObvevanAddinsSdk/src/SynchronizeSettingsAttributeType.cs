/*
 * Editing mode held in SynchronizeSettingsAttribute.Type: Hide, Editable or EditableEx.
 */
using System;

namespace Obvevan.Addins.Sdk
{
   [Serializable]
   public enum SynchronizeSettingsAttributeType
   {
      Hide,
      Editable,
      EditableEx
   }
}
