/*
 * Checks board neighbours, a piece's frame animation, its cage and ice children, its removal and
 * the cloud's drift, each on a freshly started Game scene. Neighbours and Cells sort both sides by
 * x then y, so the comparison ignores the order in which GetPoints returns cells. The timing
 * checks count frames, since each Wait rounds to whole 1/60 s frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests {

	static Vector2[] Neighbours(BaseObject cell, int x, int y) {
		return cell.GetPoints(x, y).Cast<Vector2>().OrderBy(p => p.x).ThenBy(p => p.y).ToArray();
	}

	static Vector2[] Cells(params int[] xy) {
		return Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1]))
			.OrderBy(p => p.x).ThenBy(p => p.y).ToArray();
	}

	[Fact]
	public void CellsGiveTheirInBoardNeighbours() {
		Scene.Start("Game");
		Hinder hinder = Scene.Find<Hinder>();
		// Cells are expected to have six neighbours, with the two diagonal ones on the +x side for
		// even y and on the -x side for odd y, as (4,4) and (4,3) show. Cells outside the 0 to 8
		// range are dropped, leaving three at (0,0) and two at (8,8).
		Assert.Equal(Cells(1, 0, 0, 1, 1, 1), Neighbours(hinder, 0, 0));
		Assert.Equal(Cells(5, 4, 4, 5, 3, 4, 4, 3, 5, 5, 5, 3), Neighbours(hinder, 4, 4));
		Assert.Equal(Cells(5, 3, 4, 4, 3, 3, 4, 2, 3, 2, 3, 4), Neighbours(Scene.Find<Gold>(), 4, 3));
		Assert.Equal(Cells(7, 8, 8, 7), Neighbours(hinder, 8, 8));
	}

	[Fact]
	public void PieceCyclesItsActiveFramesUntilSetOtherwise() {
		Scene.Start("Game");
		GameObject piece = Scene.Find("Animal");
		// Each Wait is three frames, and one new image is expected after each, going from yang3
		// back to yang4.
		foreach (string frame in new[] { "yang4", "yang5", "yang3", "yang4" }) {
			Program.Wait(0.05f);
			Assert.Equal("Animal/" + frame, Scene.Shown(piece));
		}
		piece.GetComponent<Animal>().SetState(1);
		Program.Wait(0.2f);
		Assert.Equal("Animal/yang1", Scene.Shown(piece));
		piece.GetComponent<Animal>().SetSD();
		Program.Wait(0.2f);
		Assert.Equal("Animal/yang2", Scene.Shown(piece));
	}

	[Fact]
	public void CageShowsAfterHalfASecondAndGivesWayToIce() {
		Scene.Start("Game");
		GameObject piece = Scene.Find("Animal");
		GameObject cage = piece.transform.GetChild(0).gameObject, ice = piece.transform.GetChild(1).gameObject;
		Assert.Equal("LL(Clone)", cage.name);
		Assert.Equal("BK(Clone)", ice.name);

		piece.GetComponent<Animal>().SetState(3);
		// 0.45 s is 27 frames and 0.1 s six more, so the cage must appear after frame 27 and by
		// frame 33, around the half second.
		Program.Wait(0.45f);
		Assert.False(cage.activeSelf);
		Program.Wait(0.1f);
		Assert.True(cage.activeSelf);

		piece.GetComponent<Animal>().SetState(4);
		Assert.False(cage.activeSelf);
		Assert.True(ice.activeSelf);
		Assert.Equal(piece.transform.position, ice.transform.position);
		Assert.Equal(piece.transform.position, cage.transform.position);
	}

	[Fact]
	public void RemovedPieceShrinksBurstsAndGoes() {
		Scene.Start("Game");
		GameObject piece = Scene.Find("Animal");
		Vector3 at = piece.transform.position;
		piece.GetComponent<Animal>().DelMySlef();
		Program.Wait(0.05f);
		GameObject burst = Scene.Find("Boom(Clone)");
		Assert.Equal(at, burst.transform.position);
		Program.Wait(0.05f);
		// After six frames the piece must already be scaled flat to zero on x and y.
		Assert.Equal(new Vector3(0, 0, 1), piece.transform.localScale);

		List<string> shown = new List<string>();
		// Frames are numbered from 7 because six have already run. The piece must be gone from
		// frame 18 on, and the burst is expected to show, in order, no recorded image (null), then
		// del2, del3 and del4.
		for (int frame = 7; frame <= 30; frame++) {
			Program.Wait(1 / 60f);
			Assert.Equal(frame < 18, Engine.Objects.Contains(piece));
			if (Engine.Objects.Contains(burst) && !shown.Contains(Scene.Shown(burst))) {
				shown.Add(Scene.Shown(burst));
			}
		}
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Boom(Clone)" || o.name == "LL(Clone)" || o.name == "BK(Clone)");
		Assert.Equal(new[] { null, "Animal/del2", "Animal/del3", "Animal/del4" }, shown);
	}

	[Fact]
	public void CloudDriftsLeftAndWraps() {
		Scene.Start("Game");
		Transform cloud = Scene.Find("Cloud").transform;
		Program.Wait(0.05f);
		// Three frames of 1/60 s move the cloud 0.05 to the left, which is one unit per second of
		// game time; from -4.97 it passes the left edge within the next three frames and must end
		// exactly at x = 5.
		Assert.Equal(-0.05f, cloud.position.x, 4);
		cloud.position = new Vector3(-4.97f, 3, 0);
		Program.Wait(0.05f);
		Assert.Equal(5f, cloud.position.x);
	}
}
