/*
 * Both synchronizer contracts plus Base, which StreamSynchronizerBase sets to itself.
 */
using System.Security;

namespace Obvevan.Addins.Sdk
{
   public interface IStreamSynchronizerHelper : ISynchronizer, IReferenceDataSynchronizer
   {
      StreamSynchronizerBase Base { get; set; }

   }
}
