/*
 * Runs the example program's entry point in-process with a space-split command line and compares
 * the console lines it prints, for EyeTracking's modes and an annotation move. It also calls
 * GetRendererFeature directly.
 */
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering.Universal;
using Xunit;

public class Tests
{
    string[] Run(string line)
    {
        // With no synchronization context, an await in the invoked scripts resumes on the thread
        // that completes its task instead of being posted to a context.
        SynchronizationContext.SetSynchronizationContext(null);
        var output = new StringWriter();
        Console.SetOut(output);
        typeof(EyeTracking).Assembly.EntryPoint.Invoke(null, [line.Split(' ')]);
        // Trim drops the final newline so the split yields no empty last line.
        return output.ToString().Trim().Split(Environment.NewLine);
    }

    /// <summary>
    /// The second case equals the stub camera's projection of (1, 2, 5) from the origin: 540 / tan
    /// 30° / 5 ≈ 187.06, so x = 960 + 187.06 and y = 540 + 2 × 187.06.
    /// </summary>
    [Theory]
    [InlineData("eye 0 0 0 1", "mat1, dir active True, _ScreenPoint (960, 540, 1)")]
    [InlineData("eye 1 1 2 5", "mat1, dir active True, _ScreenPoint (1147.06, 914.12, 5)")]
    [InlineData("eye 2 100 200 0", "mat2, dir active False, _ScreenPoint (100, 200, 0)")]
    [InlineData("eye 7 1 1 1", "overlay untouched")]
    public void EyeTrackingWritesTheGazePointOfItsMode(string line, string expected)
    {
        Assert.Equal([expected], Run(line));
    }

    [Fact]
    public void SetPosMovesTheTargetWhilePosFollowsEachStep()
    {
        var lines = Run("SetPos 30 40 100");
        Assert.Equal(27, lines.Length);
        Assert.Equal("(30, 40, 0)", lines[0]);
        Assert.Equal("Pos [0, 0] target (0, 0, 0) red", lines[1]);
        Assert.Equal("MoveDone [] target (30, 40, 0) white", lines[26]);
    }

    [Fact]
    public void GetRendererFeatureFindsTheLastFeatureOfAName()
    {
        var last = new RenderObjects { name = "RenderObjects" };
        var renderer = new ScriptableRenderer([new RenderObjects { name = "RenderObjects" }, last]);
        var eye = new EyeTracking();
        // Both features share the name, so the later one must come back.
        Assert.Same(last, eye.GetRendererFeature(renderer, "RenderObjects"));
        Assert.Null(eye.GetRendererFeature(renderer, "Other"));
        Assert.Null(eye.GetRendererFeature(new ScriptableRenderer(null), "RenderObjects"));
    }
}
