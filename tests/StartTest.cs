/*
 * Attaches Test and SortOrder to fresh GameObjects, then runs PlayerLoop.start and one frame so
 * their Start has run before the results are read. Each test destroys its object afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Test and SortOrder do their work on Start, run by the engine's lifecycle.
[Collection("engine")]
public class StartTest {
	[Fact]
	public void testLaysTheDotsOnASpiralAndDropsThoseThatReachR() {
		GameObject go = new GameObject("spiral");
		Test test = go.AddComponent<Test>();
		test.dotArray = new List<GameObject>();
		for (int i = 0; i < 40; i++) {
			test.dotArray.Add(new GameObject("d" + i));
		}
		// This dot is kept before the run because the list shrinks; its position staying at zero
		// shows the last dot is never placed.
		GameObject last = test.dotArray[39];
		PlayerLoop.start();
		PlayerLoop.frame();
		Assert.Equal(36, test.dotArray.Count);
		Vector3 first = test.dotArray[0].transform.localPosition;
		// The first dot sits at radius 0.25 and 30°, the second at radius 0.3 and 60°, each
		// checked to five decimals.
		Assert.Equal(0.25f * Mathf.Cos(30 * Mathf.Deg2Rad), first.x, 5);
		Assert.Equal(0.25f * Mathf.Sin(30 * Mathf.Deg2Rad), first.y, 5);
		Vector3 second = test.dotArray[1].transform.localPosition;
		Assert.Equal(0.3f * Mathf.Cos(60 * Mathf.Deg2Rad), second.x, 5);
		Assert.Equal(Vector3.zero, last.transform.localPosition);
		Object.Destroy(go);
	}

	[Fact]
	public void sortOrderSetsItsParticleRendererOrder() {
		GameObject go = new GameObject("particles");
		ParticleRenderer r = go.AddComponent<ParticleRenderer>();
		go.AddComponent<SortOrder>().sortOrder = 7;
		PlayerLoop.start();
		PlayerLoop.frame();
		Assert.Equal(7, r.sortingOrder);
		Object.Destroy(go);
	}
}
