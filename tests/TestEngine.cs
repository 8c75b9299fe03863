using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine for each test, as a new start of the program: no objects, no tables read, a new save folder.</summary>
static class TestEngine
{
    public static void Fresh()
    {
        Debug.Output = TextWriter.Null;
        EngineLoop.Reset();
        PlayerGuideControler.bossType = 0;
        AndroidJavaObject.PayAnswer = "0";
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        // The tables live in statics for the whole run of the program; a new start reads them anew.
        foreach (FieldInfo f in typeof(SheetManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            if (f.Name == "wwwData") f.SetValue(null, new Dictionary<string, string>());
            else if (f.FieldType.IsNested && f.FieldType.DeclaringType == typeof(SheetManager) && !f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
    }

    /// <summary>The tables as the global object loads them at start.</summary>
    public static void LoadTables()
    {
        new GameObject("ResourceManager").AddComponent<ResourceManager>().LoadGameData();
    }
}
