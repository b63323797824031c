/*
 * Runs two timed courses from start to finish. Each course waits at time scale zero until Start is
 * pressed, ignores colliders other than the trailer connection point, stops the clock when the
 * trailer connection point is entered, and on exit saves the time under the course's score key
 * before loading the next scene.
 */
using UnityEngine;
using Xunit;

/// <summary>The timed courses, paused behind the objective panel until Start.</summary>
public class CourseTests {
	[Fact]
	public void CourseThreeIgnoresAWrongColliderAndSavesTheTimeAtTheTrailerConnectionPoint() {
		Host.Fresh();
		Course_3 course = Host.Build<Course_3>("Course 3");
		Engine.Step(0.02f);
		Assert.Equal(0, Time.timeScale);
		Host.Press("Start");
		Assert.Equal(1, Time.timeScale);
		// These eight frames plus the two below give the expected 10.00, so each frame adds one
		// second to the course clock.
		Host.Frames(8);
		Host.Enter(course, "Collider Back");
		Assert.DoesNotContain("LEVEL COMPLETED", Host.Texts());
		Assert.Equal(1, Time.timeScale);
		Host.Frames(2);
		Host.Enter(course, "Trailer Connection Point");
		Assert.Contains("LEVEL COMPLETED", Host.Texts());
		Assert.Contains("Time: 10.00", Host.Texts());
		Assert.Equal(0, Time.timeScale);
		// These frames run after completion at time scale zero, so the saved time stays 10 rather
		// than becoming 15.
		Host.Frames(5);
		Host.Press("Next level");
		Assert.Equal(10f, PreviewLabs.PlayerPrefs.GetFloat("scorelvl3float"));
		Assert.Equal("Course_4", Application.loadedLevelName);
	}

	[Fact]
	public void CourseNineEndsAtTheLevelSelect() {
		Host.Fresh();
		Course_9 course = Host.Build<Course_9>("Course 9");
		Engine.Step(0.02f);
		// Frames run before Start are paused and add no time; only the four frames after Start
		// produce 4.00.
		Host.Frames(3);
		Host.Press("Start");
		Host.Frames(4);
		Host.Enter(course, "Trailer Rear");
		Assert.DoesNotContain("LEVEL COMPLETED", Host.Texts());
		Host.Enter(course, "Trailer Connection Point");
		Assert.Contains("Time: 4.00", Host.Texts());
		Host.Press("Level selection");
		Assert.Equal(4f, PreviewLabs.PlayerPrefs.GetFloat("scorelvl9float"));
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}
}
