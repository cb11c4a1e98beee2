/*
 * Checks the editor helpers on a built level: MovePathManager laying out and clearing its
 * waypoints, the gizmos the path and its waypoints draw (recorded in Gizmos.drawn), and
 * ParticleControl removing its own object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The editor tools and helpers.</summary>
public class EditorTests
{
	[Fact]
	public void The_context_menu_lays_out_and_clears_the_waypoints_and_the_gizmos_draw_them()
	{
		Play.Level(2);
		var path = Play.Get<MovePathManager>("MovePath");
		path.CreateLineWayPoint();
		Assert.Equal(20, path.movePath.Length);
		Assert.Equal(20, path.lineWaypointGroup.transform.Cast<Transform>().Count());
		// The twenty points are spread evenly from 0 to 1 along prePath, so point 5 lies at 5/19.
		Assert.Equal(iTween.PointOnPath(path.prePath, 5f / 19), path.movePath[5].position);
		Gizmos.drawn.Clear();
		path.OnDrawGizmos();
		Assert.Equal(19, Gizmos.drawn.Count);
		var draw = path.gameObject.AddComponent<DrawWaypointPath>();
		draw.movePath = path.movePath;
		draw.OnDrawGizmos();
		Assert.True(Gizmos.drawn.Count > 19 * 2);
		path.movePath[0].GetComponent<WayPoint>().OnDrawGizmos();
		// The first waypoint is conveyor point (-15, 0, 0), with the radius 0.3 that Scenes gives
		// the template.
		Assert.StartsWith("sphere (-15, 0, 0) 0.3", Gizmos.drawn.Last());
		path.ClearLineWayPoint();
		Assert.Empty(path.movePath);
		Assert.Empty(path.lineWaypointGroup.transform.Cast<Transform>());
	}

	[Fact]
	public void A_particle_removes_its_object_one_second_after_it_starts()
	{
		Play.Level(2);
		var burst = new GameObject("Burst");
		burst.AddComponent<ParticleControl>();
		Play.Do("wait 0.9");
		Assert.True(burst);
		// Between 0.9 and 1.1 s the object is destroyed, so it then compares as false.
		Play.Do("wait 0.2");
		Assert.False(burst);
	}
}
