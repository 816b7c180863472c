/*
 * Declares a titled contact group holding a days-per-contact value, with methods deriving a period
 * length and a per-priority contact frequency.
 */
using System;
using System.Collections.Generic;

namespace Obvevan.Addins.Sdk {
	public interface IUserContactGroup : IItemBase {
		Guid Id { get; set; }
		String Title { get; set; }
		Double DaysPerContact { get; set; }
		Double CalculatePeriodLength(IEnumerable<IItemBase> items);
		Double GetContactTimesPerPeriod(ActionPriorityType priority);
	}
}
