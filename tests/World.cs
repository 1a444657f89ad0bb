using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world of the engine stand-in and its own data folder.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "cat-tests-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        StandInHost.Reset();
        Directory.CreateDirectory(dataFolder);
        StandInHost.PersistentDataPath = dataFolder;
        UnityEngine.Debug.Quiet = true;
    }

    public void Dispose()
    {
        StandInHost.Reset();
        Directory.Delete(dataFolder, true);
    }
}
