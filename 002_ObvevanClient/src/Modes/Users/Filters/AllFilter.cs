using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Filters
{
    /// <summary>
    /// Lists every contact; nothing can be assigned to it.
    /// </summary>
    internal sealed class AllFilter : UserFilter
    {
        public override string GetImageUrl()
        {
            return "InvUsers_128x128";
        }

        public override string GetTitle()
        {
            return "FILTER_ALL_CONTACTS".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_ALL_CONTACTS_DESCRIPTION".Localize();
        }

        protected override bool Matches(IContact contact)
        {
            return true;
        }

        public override bool AssignmentPossible(IItemBase item)
        {
            return false;
        }

        public override void Assign(IItemBase item)
        {
        }
    }
}
