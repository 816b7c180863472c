/*
 * Contact group contract: an id, a title, days per contact, and two calculations, one over items
 * and one by priority, whose formulas the implementer supplies.
 */
using System;
using System.Collections.Generic;

namespace Obvevan.Addins.Sdk
{
   public interface IContactGroup : IItemBase
   {
      Guid Id { get; set; }
      string Title { get; set; }
      double DaysPerContact { get; set; }
      double CalculatePeriodLength(IEnumerable<IItemBase> items);
      double GetContactTimesPerPeriod(ActionPriorityType priority);
   }
}
