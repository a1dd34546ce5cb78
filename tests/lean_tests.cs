/*
 * Drives the two touch components through frames and timed runs. xUnit builds a new instance for
 * each test, so the constructor resets the shared time scale and scene before every one.
 */
using Lean.Touch;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The two Lean Touch components, run through the engine stand-in's frame loop.
public class lean_tests
{
    public lean_tests()
    {
        Time.timeScale = 1f;
        Engine.Load(-1);
    }

    [Fact]
    public void canvas_arrow_turns_its_object_to_the_delta_on_the_next_frame()
    {
        var arrow = new GameObject("arrow").AddComponent<LeanCanvasArrow>();
        arrow.RotateToDelta(new Vector2(1, 0));
        Assert.Equal(0f, arrow.transform.eulerAngles.z, 3);

        Engine.Frame();

        Assert.Equal(90f, arrow.Angle, 3);
        // 270 is the same turn as −90, given in the 0 to 360 range that eulerAngles reports.
        Assert.Equal(270f, arrow.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void destroy_counts_scaled_time_and_waits_while_time_is_stopped()
    {
        var go = new GameObject("spark");
        go.AddComponent<LeanDestroy>().Seconds = 0.5f;

        Time.timeScale = 0f;
        Engine.Run(2f);
        Assert.True(go != null);

        Time.timeScale = 1f;
        Engine.Run(0.4f);
        Assert.True(go != null);
        // 0.4 plus 0.2 makes 0.6 scaled seconds, past the 0.5 limit. The 2 seconds at scale 0
        // added nothing.
        Engine.Run(0.2f);
        Assert.True(go == null);
    }
}
