using System;
using System.IO;
using System.Runtime.CompilerServices;
using Obvevan.Addins.Sdk;
using Obvevan.Core;
using Obvevan.Core.Addins;
using Xunit;

// The core keeps its settings in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Obvevan.Tests
{
    /// <summary>
    /// Before any test runs, the per-user application-data folder (where PathEx keeps the settings
    /// and data files) is pointed at an empty folder beside the test assembly, so no test touches
    /// the user's files and every run starts afresh.
    /// </summary>
    internal static class TestEnvironment
    {
        internal static readonly string Home = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "home");

        [ModuleInitializer]
        internal static void Initialize()
        {
            if (Directory.Exists(Home))
                Directory.Delete(Home, true);
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        }
    }

    /// <summary>
    /// A ManagerCore and its TorlaLin, built the way CommunicatorBase.Unlock builds them (without
    /// loading the store), and disposed after each test.
    /// </summary>
    public abstract class CoreTest : IDisposable
    {
        protected readonly ManagerCore core;
        protected readonly TorlaLin torlaLin;

        protected CoreTest()
        {
            AddinManager<ISynchronizer, SynchronizerSettings>.Scan();
            core = new ManagerCore();
            torlaLin = new TorlaLin(core);
        }

        public void Dispose()
        {
            core.Dispose();
        }
    }
}
