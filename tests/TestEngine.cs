using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine for each test: no objects, a new save folder, the log kept quiet.</summary>
static class TestEngine
{
    public static void Fresh()
    {
        Debug.Output = TextWriter.Null;
        EngineLoop.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    }
}
