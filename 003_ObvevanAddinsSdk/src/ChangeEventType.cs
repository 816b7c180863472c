/*
 * Change kinds carried by ItemChangeArgs: Default, or a child added, removed or changed.
 */
namespace Obvevan.Addins.Sdk
{
   public enum ChangeEventType
   {
      Default,
      ChildAdded,
      ChildRemoved,
      ChildChanged
   }
}
