using System;
using System.Windows.Controls;
using Obvevan.Client;

/// <summary>
/// Base of the weekly review pages. The review window hands the communicator in through
/// Communicator; a page takes it over with AttachCommunicator when it sets itself up.
/// </summary>
public class CommunicatorHost : UserControl, IDisposable
{
    private ClientCommunicator communicator;

    internal ClientCommunicator Communicator { get; set; }

    protected void AttachCommunicator()
    {
        communicator = Communicator;
    }

    internal ClientCommunicator GetCommunicator()
    {
        return communicator;
    }

    /// <summary>
    /// True while an attached communicator has the storage unlocked.
    /// </summary>
    protected bool LoggedIn()
    {
        return communicator != null && !communicator.IsLocked;
    }

    /// <summary>
    /// Pages release what they hooked; the communicator stays readable for that.
    /// </summary>
    public virtual void Dispose()
    {
    }
}
