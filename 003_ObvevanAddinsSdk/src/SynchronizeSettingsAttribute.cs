/*
 * Attribute for settings properties that carries an order number, an editing mode, and text keys
 * for a title, a tooltip and a hint. Its properties are XmlIgnore, so XmlSerializer skips them.
 */
using System;
using System.Xml.Serialization;

namespace Obvevan.Addins.Sdk
{
   [AttributeUsage(AttributeTargets.Property)]
   public sealed class SynchronizeSettingsAttribute : Attribute
   {
      /// <summary>
      /// The bare form gives order 0, mode Hide and empty keys; SynchronizerSettings uses it on
      /// StoredPassword.
      /// </summary>
      public SynchronizeSettingsAttribute()
          : this(0,SynchronizeSettingsAttributeType.Hide,"","","")
      {
      }

       public SynchronizeSettingsAttribute(int orderId,SynchronizeSettingsAttributeType type, string titleKey, string tooltipKey, string hintKey)
      {
         Type = type;
         TitleKey = titleKey;
         TooltipKey = tooltipKey;
         HintKey = hintKey;
          OrderId = orderId;
      }

      [XmlIgnore]
      public SynchronizeSettingsAttributeType Type { get; private set; }
      [XmlIgnore]
      public string TitleKey { get; private set; }
      [XmlIgnore]
      public string TooltipKey { get; private set; }
      [XmlIgnore]
      public string HintKey { get; private set; }
      [XmlIgnore]
      public int OrderId { get; private set; }
   }
}
