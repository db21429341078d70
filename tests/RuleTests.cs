/*
 * Tests the gameplay rules directly and through whole moves: whether a piece fits and whether the
 * game can go on, three-in-a-line explosions, gravity, cascade scoring, goal completion, hand
 * refills, random piece weights, and the save and load round trip. Boards are built from one
 * string per row, with '.' for an empty tile and a letter for a block colour. The helpers imported
 * from Play set up a game, send it drag commands and read lines back from the screen text, so most
 * tests run a complete move rather than one call.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Makes a one-cell piece whose only block has the given colour.
    /// </summary>
    static Piece Single(string colour) => PieceOf(PieceType.Single, colour);

    [Fact]
    public void PutAndContinueAgreeWithEachShapeAtEveryTileNearTheEdges()
    {
        foreach (var pieceType in Enum.GetValues<PieceType>())
        {
            // Gets the cell count from the shape: Single is 1, names starting with "Double" are 2,
            // QuadrupleFat is 4, and every other shape, such as TripleL2, is 3.
            var size = pieceType == PieceType.Single ? 1 : pieceType.ToString().StartsWith("Double") ? 2 : pieceType == PieceType.QuadrupleFat ? 4 : 3;
            // Uses one 'A' for each block, so a three-cell shape gets "AAA".
            var piece = PieceOf(pieceType, new string('A', size));
            // Tries every tile of the 4x4 board; anchor 7 gives row 7 / 4 = 1 and column 7 % 4 =
            // 3.
            for (var anchor = 0; anchor < 16; anchor++)
            {
                // A full board with only the shape's cells from this tile left free.
                var board = BoardOf("BBBB", "BBBB", "BBBB", "BBBB");
                var tile = board.Tiles[anchor / 4, anchor % 4];
                var cells = new System.Collections.Generic.List<Tile>();
                // Follows the piece's own next-block directions from the anchor and stops early if
                // a step leaves the board.
                for (var i = 0; i < size && tile != null; i++)
                {
                    cells.Add(tile);
                    tile = tile.GetNeighbourTileByDirection(piece.GetDirectionOfNextBlockByIndex(i));
                }
                // Frees only the cells that were walked, so they are the only empty tiles on the
                // board.
                cells.ForEach(cell => cell.RemoveBlock());
                // Puts the piece in the middle slot, so the continue check must skip the null
                // slots around it.
                var hand = new Hand(3, new[] { null, piece, null });
                // The shape fits only if the walk reached all of its cells without leaving the
                // board.
                var fits = cells.Count == size;

                Assert.Equal(fits, GameplayRuleChecker.IsPutActionLegal(piece, cells[0]));
                // With every other tile full, the game can go on exactly when this one placement
                // fits.
                Assert.Equal(fits, GameplayRuleChecker.IsContinueGameLegal(board, hand));
                // Filling the last free cell must make the placement illegal, whether or not it
                // fit before.
                cells.Last().PutBlock(new Block(BlockColorType.C));
                Assert.False(GameplayRuleChecker.IsPutActionLegal(piece, cells[0]));
                Assert.False(GameplayRuleChecker.IsContinueGameLegal(board, hand));
            }
        }
    }

    /// <summary>
    /// Each row gives the step to the next tile of the line, with rows numbered downward; for
    /// example NorthEast goes (2,2), (1,3), (0,4).
    /// </summary>
    [Theory]
    [InlineData(Direction.North, -1, 0)]
    [InlineData(Direction.NorthEast, -1, 1)]
    [InlineData(Direction.East, 0, 1)]
    [InlineData(Direction.SouthEast, 1, 1)]
    public void ThreeOfOneColourExplodeInEachScannedDirectionButNotTwoOrMixed(Direction direction, int rowStep, int columnStep)
    {
        // Starts from the centre of a 5x5 board, so two steps in any listed direction stay on the
        // board.
        var board = BoardOf(".....", ".....", ".....", ".....", ".....");
        for (var i = 0; i < 3; i++)
        {
            board.Tiles[2 + i * rowStep, 2 + i * columnStep].PutBlock(new Block(BlockColorType.D));
        }
        var last = board.Tiles[2 + 2 * rowStep, 2 + 2 * columnStep];

        Assert.True(GameplayRuleChecker.IsTilesAndNeighboursLegalForExplodeEffectByDirection(board.Tiles[2, 2], direction));
        Assert.True(GameplayRuleChecker.IsExplodeEffectLegal(board));
        Assert.Equal(3, board.GetTilesToExplode().Count);
        // A different colour on the third tile makes the line mixed.
        last.PutBlock(new Block(BlockColorType.E));
        Assert.False(GameplayRuleChecker.IsExplodeEffectLegal(board));
        // Removing that block leaves only two tiles of one colour.
        last.RemoveBlock();
        Assert.False(GameplayRuleChecker.IsExplodeEffectLegal(board));
        Assert.Empty(board.GetTilesToExplode());
    }

    [Fact]
    public void LineOfFourAndCrossingLinesCountEachTileOnce()
    {
        Assert.Equal(4, BoardOf("....", "....", "....", "AAAA").GetTilesToExplode().Count);
        // The plus shape has a row and a column of three that share (1,1), so 3 + 3 - 1 = 5 tiles.
        Assert.Equal(5, BoardOf(".A..", "AAA.", ".A..", "....").GetTilesToExplode().Count);
    }

    [Fact]
    public void GravityMovesABlockToTheLowestEmptyTileBelowIt()
    {
        var board = BoardOf("A..", "...", ".B.");

        Assert.True(GameplayRuleChecker.IsGravityEffectLegal(board));
        // The A at (0,0) falls past the empty tile (1,0) to (2,0), the lowest empty tile below it.
        Assert.Same(board.Tiles[2, 0], board.GetSouthernmostTargetTile(board.Tiles[0, 0]));
        // A block already on the bottom row targets its own tile.
        Assert.Same(board.Tiles[2, 1], board.GetSouthernmostTargetTile(board.Tiles[2, 1]));
        // Here no block has an empty tile below it, so gravity has nothing to do.
        Assert.False(GameplayRuleChecker.IsGravityEffectLegal(BoardOf("...", "A..", "AB.")));
    }

    [Fact]
    public void ExplosionScoresThirtyForThreeAndSixtyForFourTimesTheCascadeStep()
    {
        // The A's explode first; the B that then falls completes three B's on the second step.
        Game(new[] { Single("A"), Single("C"), Single("C") }, "......", "......", "......", "......", "..B...", "AA.BB.");
        // The A fills the gap in AA.BB. and explodes for 30; the B above then falls into that
        // column and makes three B's, which scores 30 x 2 = 60 on the second step, so the total is
        // 90.
        var screen = Do("drag 1 6 3");
        Assert.Equal("score: 90  high score: 0", Line(screen, "score"));
        Assert.Equal(EmptyBoard, Board(screen));

        Game(new[] { Single("A"), Single("C"), Single("C") }, "......", "......", "......", "......", "......", "AA.A..");
        // The A turns AA.A.. into a line of four, which scores 60.
        Assert.Equal("score: 60  high score: 0", Line(Do("drag 1 1 3"), "score"));
    }

    [Fact]
    public void GoalPassingZeroInOneExplosionScoresItsPointsAndDrawsANewGoal()
    {
        // Dropping the vertical pair into column 3 makes two rows of three A's in one move.
        Game(new[] { PieceOf(PieceType.DoubleVertical, "AA"), Single("C"), Single("C") }, "......", "......", "......", "......", "AA....", "AA....");

        var screen = Do("drag 1 5 3");

        Assert.Contains("sound: GOAL_COMPLETED", screen);
        Assert.Equal("score: 200  high score: 0", Line(screen, "score"));
        // The new goal must ask for 5, 10 or 15 blocks of colour A, B or C.
        Assert.Matches("^goal: (5|10|15)x [ABC]$", Line(screen, "goal"));
        Assert.DoesNotContain(Host.SceneObjects, gameObject => gameObject.GetComponent<FloatingTextController>() != null);
    }

    [Fact]
    public void HandIsRefilledOnlyWhenEverySlotIsEmpty()
    {
        Game(new[] { Single("A"), Single("B"), null }, "......", "......", "......", "......", "......", "......");

        // Only slot 1 is emptied; B is still held, so the hand is not refilled.
        Assert.Equal("hand: - | Single B | -", Line(Do("drag 1 1 1"), "hand"));
        // Once the last held piece is placed, every slot is empty and all three are filled again.
        Assert.DoesNotContain("-", Line(Do("drag 2 1 6"), "hand"));
    }

    [Fact]
    public void PieceFactoryDrawsNoZeroWeightShapeAndNoReadyLineOfThree()
    {
        Start();
        var parameters = GenericSingletonMonoBehaviour<GameplayParameters>.Instance;
        parameters.singlePieceWeight = 0f;
        parameters.quadrupleFatPieceWeight = 0f;

        // With only two colours, a size-3 piece would often be all one colour if the factory did
        // not stop it.
        var pieces = Enumerable.Range(0, 500).Select(_ => PieceFactory.GenerateRandomPiece(new[] { BlockColorType.A, BlockColorType.B })).ToList();

        Assert.DoesNotContain(pieces, piece => piece.PieceType == PieceType.Single || piece.PieceType == PieceType.QuadrupleFat);
        Assert.DoesNotContain(pieces, piece => piece.Size == 3 && piece.Blocks.All(block => block.BlockColorType == piece.Blocks[0].BlockColorType));
    }

    [Fact]
    public void PlayerDataWritesAndReadsARunWithItsTileLinks()
    {
        // Deleting the save file makes the new PlayerData start from its defaults, where LastScore
        // is -1.
        File.Delete(SaveFile);
        var data = new PlayerData<ObdalorSavedData>();
        Assert.Equal(-1, data.SavedData.LastScore);

        data.SavedData.LastBoard = BoardOf("....", "..B.", "..A.", "....");
        data.SavedData.LastHand = new Hand(3, new[] { PieceOf(PieceType.TripleL2, "ABC"), null, null });
        data.SavedData.LastGoal = new Goal(BlockColorType.C, GoalType.Ten, 7);
        data.SavedData.LastScore = 120;
        data.Save();
        // A new instance reads the file that Save wrote.
        var read = new PlayerData<ObdalorSavedData>().SavedData;

        var tiles = read.LastBoard.Tiles;
        // Neighbour links are rebuilt after loading: north of (2,2) is (1,2), south-east is (3,3),
        // and an edge tile has no north neighbour.
        Assert.Same(tiles[1, 2], tiles[2, 2].GetNeighbourTileByDirection(Direction.North));
        Assert.Same(tiles[3, 3], tiles[2, 2].GetNeighbourTileByDirection(Direction.SouthEast));
        Assert.Null(tiles[0, 0].GetNeighbourTileByDirection(Direction.North));
        Assert.Equal(BlockColorType.B, tiles[1, 2].Block.BlockColorType);
        Assert.True(tiles[0, 0].IsEmpty);
        Assert.Equal("ABC", string.Concat(read.LastHand.Pieces[0].Blocks.Select(block => block.BlockColorType)));
        // The TripleL2 shape is kept as well, so the step after its second block still points
        // south.
        Assert.Equal(Direction.South, read.LastHand.Pieces[0].GetDirectionOfNextBlockByIndex(1));
        Assert.Null(read.LastHand.Pieces[1]);
        Assert.Equal(7, read.LastGoal.Count);
        Assert.Equal(120, read.LastScore);
    }
}
