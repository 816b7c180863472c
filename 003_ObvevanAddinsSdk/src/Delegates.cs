/*
 * Handler shapes for events with zero to three arguments, plus CancelEventHandler, whose bool
 * result a handler returns to the raiser.
 */
using System.ComponentModel;

namespace Obvevan.Addins.Sdk
{
   public delegate void NotifyEventHandler();
   public delegate void NotifyEventHandler<T>(T sender);
   public delegate void NotifyEventHandler<T1, T2>(T1 sender, T2 t2);
   public delegate void NotifyEventHandler<T1, T2, T3>(T1 sender, T2 t2, T3 t3);
   public delegate bool CancelEventHandler<T>(T sender);
}
