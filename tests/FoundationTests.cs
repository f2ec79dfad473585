/*
 * Checks camera movement, clamping and zoom in the settlement, and that the ExecutionTest scene
 * logs its steps in call order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FoundationTests
{
	[Fact]
	public void CameraMovesAtItsSpeedWithinItsBoundsAndZooms()
	{
		using Game game = new Game("world");
		Camera camera = Object.FindObjectsOfType<Camera>().Single();
		game.Do("hold W 1");
		// Holding W for 1 s moves the camera up by about 2, and holding longer stops at 4.
		Assert.Equal(2f, camera.transform.position.y, 1);
		game.Do("hold W 3");
		Assert.Equal(4f, camera.transform.position.y, 3);
		game.Do("hold D 20");
		// Holding D moves the camera right until it stops at x 15.
		Assert.Equal(15f, camera.transform.position.x, 3);
		game.Do("hold I 0.5");
		// Zooming in for 0.5 s takes the size from 5 down to 2.5, and zooming out for the same
		// time brings it back to 5.
		Assert.Equal(2.5f, camera.orthographicSize, 1);
		Assert.Contains("Main Camera: camera at (15.00, 4.00, -10.00) size 5.00", game.Do("hold O 0.5\nshow"));
	}

	[Fact]
	public void ExecutionTestLogsInCallOrder()
	{
		using Game game = new Game("ExecutionTest");
		game.Do("wait 1");
		string log = game.Output;
		string[] expected = { "entered start", "entered do", "called test1", "test1 start", "test1 end", "called test2", "test2 start", "test2 end" };
		// The log is trimmed line by line with blank lines dropped, so only the order of entries
		// is compared.
		Assert.Equal(expected, log.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray());
	}
}
