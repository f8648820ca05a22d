using Shuffle;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BasicMaze
{
    public class Maze
    {
        private Cell[,] _mazeCells;                                                                             // 2D Array of Cells, accessed via its dimensions
        private int _xFinish;                                                                                   // Finishing point X; Assigned to Random Cell before the Maze is Generated
        private int _yFinish;                                                                                   // Finishing point Y; Assigned to Random Cell before the Maze is Generated
        private int _xStart;                                                                                    // Starting point X; Assigned to _xFinish then adjusted to Furthest Cell after the Maze is Generated
        private int _yStart;                                                                                    // Starting point Y; Assigned to _yFinish then adjusted to Furthest Cell after the Maze is Generated

        public Maze(int xCells, int yCells)
        {
            // Counts the cells not yet joined to the maze; for a 3x3 maze this is 9, and 8 once
            // the finish cell is taken.
            int totalCells = xCells * yCells;
            int currDistanceFromStart = 0;                                                                      // Distance from start; Used when Creating the Maze
            int maxDistanceFromStart = currDistanceFromStart;                                                   // Max Distance of Any Cell from the Start... Will be used to find end of Maze

            _mazeCells = new Cell[xCells, yCells];

            for (int x = 0; x < xCells; x++)                                                                    // Initialize a Cells array of Xcells by Ycells
            {
                for (int y = 0; y < yCells; y++)
                {
                    _mazeCells[x, y] = new Cell(x, y);                                                          // Initalize Cell at each point
                }
            }

            // A time-seeded Random, so Maze objects built in quick succession can come out
            // identical.
            Random rand = new Random();                                                                         // Pick a Random End point; Used to Fille out the Maze
            _xFinish = rand.Next(xCells);
            _yFinish = rand.Next(yCells);

            // Use the Recursive Backtracking algorithm to fill out the maze and find the furthest point from the start

            int        currentXCell = _xFinish;
            int        currentYCell = _yFinish;
            // Holds the side indices (0 west, 1 north, 2 east, 3 south) of neighbours that have
            // not been visited yet.
            List<int>  cornerCheck = new List<int>();
            List<Position> path = new List<Position>();

            path.Add(new Position(currentXCell, currentYCell));                                                 // Starting Cell
            _mazeCells[currentXCell, currentYCell].DistanceFromStart = currDistanceFromStart;                   // Distance of Starting Cell
            // With a single cell this reaches zero, the loop is skipped and start equals finish.
            totalCells--;



            // Ends as soon as every cell is carved into, without unwinding the rest of the path.
            while (totalCells > 0)
            {
                cornerCheck.Clear();                                                                            // Clear out the last check
                // A cell with no open side has never been visited, because every carve opens a
                // wall on both cells. North is y + 1 and south is y - 1.
                if (currentXCell > 0 && _mazeCells[currentXCell - 1, currentYCell].anyOpenPaths() == false)
                    cornerCheck.Add(0);                                                                         // Check West
                if (currentYCell < yCells - 1 && _mazeCells[currentXCell, currentYCell + 1].anyOpenPaths() == false)
                    cornerCheck.Add(1);                                                                         // Check North
                if (currentXCell < xCells - 1 && _mazeCells[currentXCell + 1, currentYCell].anyOpenPaths() == false)
                    cornerCheck.Add(2);                                                                         // Check East
                if (currentYCell > 0 && _mazeCells[currentXCell, currentYCell - 1].anyOpenPaths() == false)
                    cornerCheck.Add(3);                                                                         // Check South

                if (cornerCheck.Count > 0)                                                                      // At least one neighbouring Cell still has all its Walls
                {
                    ListShuffle.Shuffle(cornerCheck);                                                           // Suffle the Open Cells

                    // Each case opens the side on the current cell and the opposite side, index (k
                    // + 2) % 4, on the neighbour, so both cells agree on the passage.
                    switch (cornerCheck.ElementAt(0))                                                           // Get the first Cell and remove the walls
                    {
                        case 0:
                            _mazeCells[currentXCell, currentYCell].setOpenPath(0);
                            currentXCell--;
                            _mazeCells[currentXCell, currentYCell].setOpenPath(2);
                            break;
                        case 1:
                            _mazeCells[currentXCell, currentYCell].setOpenPath(1);
                            currentYCell++;
                            _mazeCells[currentXCell, currentYCell].setOpenPath(3);
                            break;
                        case 2:
                            _mazeCells[currentXCell, currentYCell].setOpenPath(2);
                            currentXCell++;
                            _mazeCells[currentXCell, currentYCell].setOpenPath(0);
                            break;
                        case 3:
                            _mazeCells[currentXCell, currentYCell].setOpenPath(3);
                            currentYCell--;
                            _mazeCells[currentXCell, currentYCell].setOpenPath(1);
                            break;
                    }
                    // currDistanceFromStart always equals path.Count - 1. Because the carved
                    // passages form a tree, this is the true walking distance from the finish.
                    currDistanceFromStart++;                                                                    // Increase Distance By 1
                    _mazeCells[currentXCell, currentYCell].DistanceFromStart = currDistanceFromStart;           // Assign it to the new Cell

                    if (currDistanceFromStart > maxDistanceFromStart)                                           // Adjust the MAX Distance if required
                        maxDistanceFromStart = currDistanceFromStart;

                    path.Add(new Position(currentXCell, currentYCell));                                         // Add Cell to our Path
                    totalCells--;                                                                               // We've consumed this cell, update total Cells
                }
                else
                {   // We are in a dead end, so we need to back track by one cell
                    // The last entry is the current cell, so after removing it the new last entry
                    // is the cell to resume from.
                    path.RemoveAt(path.Count - 1);                                                              // We're removing the dead end, so we delete the last entry
                    currentXCell = path.ElementAt(path.Count - 1).XPosition;                                    // Get the next backtracked Cell
                    currentYCell = path.ElementAt(path.Count - 1).YPosition;

                    // Keeps the distance in step with the shortened path, so the next new cell
                    // gets the distance of its parent plus one.
                    currDistanceFromStart--;                                                                    // Reduce the Distance by 1, we're going backwards
                }

            }

            // Now to find the furthest Cell, which we'll mark as our Starting point to complete the maze

            _xStart = _xFinish;                                                                                 // Default our Starting point to the Finish
            _yStart = _yFinish;
            for (int x = 0; x < xCells; x++)
            {
                for (int y = 0; y < yCells; y++)
                {
                    // Cells are scanned x-major, so when several cells share the maximum distance,
                    // the last one met (highest x, then highest y) becomes the start.
                    if (_mazeCells[x, y].DistanceFromStart == maxDistanceFromStart)                             // Locate the FURTHEST cell from the Finish and mark it as the Start
                    {
                        _xStart = x;
                        _yStart = y;
                    }
                }
            }
        }

        // Getters

        public int getXFinish()
        {
            return _xFinish;
        }

        public int getYFinish()
        {
            return _yFinish;
        }

        public int getXStart()
        {
            return _xStart;
        }

        public int getYStart()
        {
            return _yStart;
        }

        /// <summary>
        /// Returns the maze's own array, so any change made by the caller alters this maze.
        /// </summary>
        public Cell[,] getCells()
        {
            return _mazeCells;
        }

    }

    /// <summary>
    /// One square of the grid. _walls is indexed 0 west, 1 north, 2 east, 3 south, matching the
    /// sides used by Maze.
    /// </summary>
    public class Cell
    {
        private int _positionX;
        private int _positionY;
        /// <summary>
        /// All four sides start walled; the constructor sets them to true.
        /// </summary>
        private bool[] _walls = new bool[4];    // 4 walls in a Square
        private int _distanceFromStart;


        /// <summary>
        /// Distance in steps along carved passages from the finish cell, which has distance 0.
        /// </summary>
        public int DistanceFromStart
        {
            get { return _distanceFromStart; }
            set { _distanceFromStart = value; }
        }


        public Cell(int xPos, int yPos)
        {
            _positionX = xPos;
            _positionY = yPos;

            for (int i = 0; i < _walls.Length;i++)
            {
                _walls[i] = true;
            }
        }

        /// <summary>
        /// pathKey must be 0 to 3, or the array access throws. Once a side is opened it is never
        /// walled again.
        /// </summary>
        public void setOpenPath(int pathKey)
        {
            _walls[pathKey] = false;
        }

        /// <summary>
        /// Returns true while the side with index pathKey is still closed. For example, isWalled(1)
        /// being false means there is a passage to the cell at y + 1.
        /// </summary>
        public bool isWalled(int pathKey)
        {
            return _walls[pathKey];
        }

        /// <summary>
        /// False only for a cell that has not been reached yet; Maze relies on this to pick
        /// unvisited neighbours.
        /// </summary>
        public bool anyOpenPaths()
        {
            for (int i = 0; i < _walls.Length; i++)
            {
                if (_walls[i] == false)
                    return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Immutable grid coordinate, used as an entry on the backtracking path.
    /// </summary>
    public class Position
    {
        private int _xPosition;
        private int _yPosition;

        public int XPosition
        {
            get { return _xPosition; }
        }

        public int YPosition
        {
            get { return _yPosition; }
        }

        public Position(int xPosition, int yPosition)
        {
            _xPosition = xPosition;
            _yPosition = yPosition;
        }
    }

    public enum Directions
    {
        N,E,S,W
    };
}
