/*
 * Checks the chess scene's turn rules by clicking cells and counting spawned markers. Markers
 * collects the positions of every object named Marker(Clone) anew on each access, so it always
 * reflects the markers alive at that moment.
 */
using System.Linq;
using chessBasedTEST;
using UnityEngine;
using Xunit;
using static Scene;

public class ChessTests
{
    static Vector2[] Markers => Host.Objects.Where(g => g.name == "Marker(Clone)").Select(g => (Vector2)g.transform.position).ToArray();

    [Fact]
    public void EachPieceMovesOnceToAFreeMarkedCellThenTheTurnEnds()
    {
        Load("chess");
        // Clicking the knight at the origin shows 12 markers, none of them on the rook's cell (2,
        // 0).
        Run("1 click mouse=0,0", "1");
        Assert.Equal(12, Markers.Length);
        Assert.DoesNotContain(new Vector2(2, 0), Markers);
        Assert.Contains(new Vector2(0, -2), Markers);
        // Clicking the marker at (1, 1) clears all other markers, and the knight then moves there
        // and waits.
        Run("1 click mouse=1,1", "1");
        Assert.Single(Markers);
        Run("30");
        Assert.Equal(new Vector3(1, 1), Find("Knight").transform.position);
        Assert.Empty(Markers);
        Assert.Equal("Waiting", State("Knight"));
        Assert.False(Get<allyMovementController>("Knight").active);

        // The moved knight can't be picked again, and the rook's markers leave out the knight's
        // new cell.
        Run("1 click mouse=1,1", "1");
        Assert.Empty(Markers);
        Run("1 click mouse=2,0", "1");
        Assert.DoesNotContain(new Vector2(1, 1), Markers);
        Assert.False(Logged("Turn over"));
        Run("1 click mouse=2,-2", "30");
        Assert.Equal(new Vector3(2, -2), Find("Rook").transform.position);
        Assert.True(Logged("Turn over"));
        Assert.True(Logged("Turn: 2"));
        Run("2");
        Assert.Equal("Idle", State("Knight"));
        Run("1 click mouse=1,1", "1");
        // In turn 2 the knight is picked again and shows 13 markers from (1, 1).
        Assert.Equal(13, Markers.Length);
    }

    [Fact]
    public void TheWaitingPieceBlinks()
    {
        // The waiting rook is expected to swap between grey and white every 25 frames.
        Load("chess");
        Run("1");
        Assert.Equal(Color.gray, Get<SpriteRenderer>("Rook").color);
        Run("25");
        Assert.Equal(Color.white, Get<SpriteRenderer>("Rook").color);
        Run("25");
        Assert.Equal(Color.gray, Get<SpriteRenderer>("Rook").color);
    }
}
