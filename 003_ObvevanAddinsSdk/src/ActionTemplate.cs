/*
 * Defines recurring action templates: a template type, a period unit and length, and a flag set
 * that chooses when in a period an action is created. The flag set packs two fields into one
 * value, a week ordinal in the high byte and weekdays in the low byte.
 */
using System;

namespace Obvevan.Addins.Sdk
{
   [Flags]
   public enum TemplatePeriodCreationType
   {
      First = 0x0100,
      Second = 0x0200,
      Third = 0x0400,
      Fourth = 0x0800,
      Last = 0x1000,

      /// <summary>
      /// The masks split a packed value: First|Monday is 0x0101, and &amp; WeekMask gives First
      /// while &amp; WeekdayMask gives Monday. A zero weekday part equals UseCreationPoint.
      /// </summary>
      WeekMask = 0xFF00,

      /// <summary>
      /// Check the PeriodCreationPoint property for a definition of this
      /// </summary>
      UseCreationPoint = 0x0000,
      Monday = 0x0001,
      Tuesday = 0x0002,
      Wednesday = 0x0004,
      Thursday = 0x0008,
      Friday = 0x0010,
      Saturday = 0x0020,
      Sunday = 0x0040,

      WeekdayMask = 0x00FF
   }

   public enum TemplatePeriodType
   {
      Weekday,
      Day,
      Week,
      Month
   }

   public enum TemplateType
   {
      Template,
      RecuringRegular,
      RecuringSubsequent
   }

   public interface IActionTemplate : ITaggedItem
   {
      int CreatePeriodsInAdvance { get; set; }
      bool DoToday { get; set; }
      DateTime? EndDate { get; set; }
      Guid? Id { get; set; }
      string Notes { get; set; }
      int Period { get; set; }
      IProject Project { get; set; }
      TemplateType TemplateType { get; set; }
      int PeriodCreationPoint { get; set; }
      TemplatePeriodCreationType PeriodCreationType { get; set; }
      TemplatePeriodType PeriodType { get; set; }
      DateTime StartDate { get; set; }
      ActionPriorityType Priority { get; set; }
      string Title { get; set; }
      bool CreateAsDoAsap { get; set; }
   }
}
