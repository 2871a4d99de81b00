using System;
using System.Runtime;

namespace Selrerix
{
    /// <summary>
    /// It is NOT thread safe
    /// Use case
    /// 1. GCLog.Register(); - early at startup
    /// 2. GCLog.CollectMax(); - when big heap size allocated
    /// </summary>
    public sealed class GCLog
    {
        /// <summary>
        /// Each finalization creates a fresh unreferenced instance, so a new object is finalized
        /// after every collection and the chain persists until unload or shutdown, when it stops.
        /// </summary>
        ~GCLog()
        {
            if (!AppDomain.CurrentDomain.IsFinalizingForUnload() &&
                !Environment.HasShutdownStarted)
                new GCLog();
        }

        public static void CollectMax()
        {
            // https://msdn.microsoft.com/en-us/library/xe0c2357.aspx
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            // Blocking, compacting collection of all generations; the mode setting above also
            // compacts the large object heap once, then resets itself.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true, true);
        }

        public static void Register()
        {
            // Starts the finalizer chain; calling it twice starts two chains.
            new GCLog();
        }
    }
}
