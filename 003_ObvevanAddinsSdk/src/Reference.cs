/*
 * Declares the reference record held by IAction.References and IContact.ImageRaw, with a data key,
 * a link-or-copy type, a source, a size, a hash, a location, a title and a date, plus its source
 * kinds and its data states.
 */
using System;

namespace Obvevan.Addins.Sdk
{
   public interface IReference
   {
      Guid? DataKey { get; set; }
      ReferenceType Type { get; set; }
      ReferenceSource Source { get; set; }
      int Size { get; set; }
      string Hashkey { get; set; }
      string Location { get; set; }
      string Title { get; set; }
      DateTime Date { get; set; }
   }

   public enum ReferenceSource
    {
        File,
        Audio,
        Image,
        Outlook,
        Notes,
        Website,
    }

   public enum ReferenceDataState
   {
      Uninitialized,
      Ok,
      Missing,
      Corrupted
   }
}
