/*
 * Reads a width and height from the command line, builds a maze of that size and prints it as
 * text. Each row of cells, from the top y down, becomes two lines: corners with north walls, then
 * west walls with cell marks, closed by the last cell's east wall. A last line draws the south
 * walls of row 0, and all of it goes out in one write.
 */
using BasicMaze;
using System;
using System.Text;

namespace PrintMaze
{
    public class Program
    {
        // Usage: PrintMaze <width> <height>; prints the maze with the highest y (north) on top
        public static void Main(string[] args)
        {
            // Missing arguments throw IndexOutOfRangeException and non-numeric ones throw
            // FormatException.
            int width = int.Parse(args[0]);
            int height = int.Parse(args[1]);
            Maze maze = new Maze(width, height);
            Cell[,] cells = maze.getCells();
            StringBuilder text = new StringBuilder();

            for (int y = height - 1; y >= 0; y--)
            {
                for (int x = 0; x < width; x++)                                                                 // North walls of the row
                {
                    text.Append(cells[x, y].isWalled(1) ? "+---" : "+   ");
                }
                text.AppendLine("+");

                for (int x = 0; x < width; x++)                                                                 // West walls and the cells themselves
                {
                    string mark = " ";
                    if (x == maze.getXStart() && y == maze.getYStart())
                        mark = "S";
                    else if (x == maze.getXFinish() && y == maze.getYFinish())
                        mark = "F";
                    text.Append(cells[x, y].isWalled(0) ? "| " : "  ").Append(mark).Append(' ');
                }
                // Inner east sides show as the next cell's west wall, so only the last column's
                // east side is drawn here.
                text.AppendLine(cells[width - 1, y].isWalled(2) ? "|" : " ");
            }

            for (int x = 0; x < width; x++)                                                                     // South walls of the bottom row
            {
                text.Append(cells[x, 0].isWalled(3) ? "+---" : "+   ");
            }
            text.AppendLine("+");

            Console.Write(text.ToString());
        }
    }
}
