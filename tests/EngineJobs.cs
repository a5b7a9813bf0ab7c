/*
 * Checks testSphere on its own: the first hit quadruples the ball's mass from 2 to 8 and replaces
 * the velocity (0, 0, 10) with (9/8, 1, 0), toward the target at x = 3; a second hit changes
 * neither.
 */
using UnityEngine;
using Xunit;

public class EngineJobs : Play
{
	[Fact]
	public void TestSphereSlowsTheBallOnceAndPushesItTowardItsTarget()
	{
		var ball = new GameObject("ball");
		var body = ball.AddComponent<Rigidbody>();
		body.mass = 2f;
		body.velocity = new Vector3(0f, 0f, 10f);
		var sphere = ball.AddComponent<testSphere>();
		sphere.hedef = new GameObject("hedef");
		sphere.hedef.transform.position = new Vector3(3f, 0f, 0f);

		Engine.Hit(ball, new GameObject("floor"));
		Assert.Equal(8f, body.mass);
		Assert.Equal(new Vector3(9f / 8f, 1f, 0f), body.velocity);

		Engine.Hit(ball, new GameObject("floor"));
		Assert.Equal(8f, body.mass);
		Assert.Equal(new Vector3(9f / 8f, 1f, 0f), body.velocity);
	}
}
