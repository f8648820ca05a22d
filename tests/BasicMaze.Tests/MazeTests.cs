/*
 * Checks a generated maze against a breadth-first walk that starts at the finish and crosses only
 * open sides. The walk's distances show whether every cell is reached. One test also checks that
 * border sides are walled, that neighbouring cells agree on their shared side and that there are
 * exactly one fewer passages than cells, so the passages form a tree. Another compares each cell's
 * DistanceFromStart with the walk and checks where the start lies, and a last test covers a
 * one-cell maze.
 */
using BasicMaze;
using System.Collections.Generic;
using Xunit;

namespace BasicMaze.Tests
{
    public class MazeTests
    {
        /// <summary>
        /// These are step tables indexed by side, and side and (side + 2) % 4 face each other, so
        /// side 1 of a cell meets side 3 of the cell above it.
        /// </summary>
        private static readonly int[] _dx = { -1, 0, 1, 0 };                                                    // Side 0 west, 1 north (y + 1), 2 east, 3 south
        private static readonly int[] _dy = { 0, 1, 0, -1 };

        // Walking distance of every cell from the finish over open sides; -1 where a cell is never reached
        private static int[,] WalkFromFinish(Maze maze)
        {
            Cell[,] cells = maze.getCells();
            int[,] distance = new int[cells.GetLength(0), cells.GetLength(1)];
            for (int x = 0; x < cells.GetLength(0); x++)
            {
                for (int y = 0; y < cells.GetLength(1); y++)
                {
                    distance[x, y] = -1;
                }
            }

            Queue<Position> queue = new Queue<Position>();
            distance[maze.getXFinish(), maze.getYFinish()] = 0;
            queue.Enqueue(new Position(maze.getXFinish(), maze.getYFinish()));
            while (queue.Count > 0)
            {
                Position here = queue.Dequeue();
                for (int side = 0; side < 4; side++)
                {
                    if (cells[here.XPosition, here.YPosition].isWalled(side))
                        continue;
                    int x = here.XPosition + _dx[side];
                    int y = here.YPosition + _dy[side];
                    // There is no bounds check here, so this relies on every border side being
                    // walled; otherwise x or y can fall outside the grid.
                    if (distance[x, y] == -1)
                    {
                        // Cells leave the queue in order of distance, so the first value written
                        // to a cell is its shortest walk and later visits are skipped.
                        distance[x, y] = distance[here.XPosition, here.YPosition] + 1;
                        queue.Enqueue(new Position(x, y));
                    }
                }
            }
            return distance;
        }

        [Fact]
        public void GeneratesATreeOfPassagesReachingEveryCell()
        {
            int width = 7;
            int height = 5;
            Maze maze = new Maze(width, height);
            Cell[,] cells = maze.getCells();
            int[,] distance = WalkFromFinish(maze);
            int openSides = 0;

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    Assert.True(distance[x, y] >= 0, $"cell {x},{y} is not reached from the finish");
                    for (int side = 0; side < 4; side++)
                    {
                        int nx = x + _dx[side];
                        int ny = y + _dy[side];
                        if (nx < 0 || ny < 0 || nx >= width || ny >= height)
                        {
                            Assert.True(cells[x, y].isWalled(side), $"border side {side} of {x},{y} is open");
                            continue;
                        }
                        // For example, side 2 (east) of cell 3,1 must match side 0 (west) of cell
                        // 4,1.
                        Assert.Equal(cells[x, y].isWalled(side), cells[nx, ny].isWalled((side + 2) % 4));
                        if (!cells[x, y].isWalled(side))
                            openSides++;
                    }
                }
            }

            // A 7 by 5 grid has 35 cells, so it needs 34 passages, which count as 68 open sides;
            // all cells connected with that count means the passages have no loops.
            Assert.Equal(width * height - 1, openSides / 2);                                                    // Each passage is open on both of its cells
        }

        [Fact]
        public void DistancesAreWalkingDistancesAndTheStartIsTheLastFurthestCell()
        {
            int width = 7;
            int height = 5;
            Maze maze = new Maze(width, height);
            Cell[,] cells = maze.getCells();
            int[,] distance = WalkFromFinish(maze);
            int maxDistance = 0;
            Position lastFurthest = null;

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    Assert.Equal(distance[x, y], cells[x, y].DistanceFromStart);
                    // The >= lets a later cell in the scan, x outer and y inner, replace an
                    // earlier one at the same distance, so with ties at 2,4 and 6,1 the cell 6,1
                    // is kept. It also sets lastFurthest on the first cell, so it is never null
                    // below.
                    if (distance[x, y] >= maxDistance)
                    {
                        maxDistance = distance[x, y];
                        lastFurthest = new Position(x, y);
                    }
                }
            }

            // The finish is where the walk begins, so it must read 0.
            Assert.Equal(0, cells[maze.getXFinish(), maze.getYFinish()].DistanceFromStart);
            Assert.Equal(lastFurthest.XPosition, maze.getXStart());
            Assert.Equal(lastFurthest.YPosition, maze.getYStart());
        }

        [Fact]
        public void OneCellMazeStartsAtItsFinish()
        {
            // With a single cell the furthest cell is the finish itself, so start and finish both
            // sit at 0,0.
            Maze maze = new Maze(1, 1);

            Assert.Equal(0, maze.getXStart());
            Assert.Equal(0, maze.getYStart());
            Assert.Equal(maze.getXFinish(), maze.getXStart());
            Assert.Equal(maze.getYFinish(), maze.getYStart());
        }
    }
}
