/*
 * Checks the puzzle screen in the arcade scene: toggling one puzzle's pieces hides only that
 * puzzle's pieces, a short drag released on a piece button becomes a tap, and a frame chosen with
 * set_frame is still shown after quitting and restarting.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests
{
    [Fact]
    public void puzzle_pieces_toggle_and_a_short_drag_counts_as_a_tap()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        Play.tap("PuzzleScreen/puzzle_1/pieces_button", "TogglePuzzlePieces");
        Assert.Null(GameObject.Find("PuzzleScreen/puzzle_1/pieces"));
        Assert.NotNull(GameObject.Find("PuzzleScreen/puzzle_0/pieces"));

        // a short drag released on a piece button still counts as a tap
        POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.RELEASE, origPos = Vector3.zero, devicePos = new Vector3(20, 0, 0) };
        // OnInput rewrites ptr.evt in place, here from RELEASE to TAP, because the pointer moved
        // only 20 units from where it started.
        GameObject.Find("PuzzleScreen/puzzle_0/pieces_button").GetComponent<AutoSpriteControlBase>().OnInput(ref ptr);
        Assert.Equal(POINTER_INFO.INPUT_EVENT.TAP, ptr.evt);
        Play.no_errors();
    }

    [Fact]
    public void chosen_frame_survives_a_restart()
    {
        Play.fresh();
        Play.load(Scenes.ARCADE);
        Play.tap("PuzzleScreen", "set_frame", "1");
        Assert.Null(GameObject.Find("PuzzleScreen/puzzle_0/frame/ClassicFrame(Clone)"));
        Engine.quit();

        Play.restart();
        Play.load(Scenes.ARCADE);
        Assert.Equal("gold frame", Play.text("PuzzleScreen/puzzle_0/frame/GoldFrame(Clone)"));
        Play.no_errors();
    }
}
