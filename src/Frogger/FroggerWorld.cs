/*
 * Runs a tile-based Frogger board. The board is a grid of tile types indexed [column][row], with
 * one background sprite per tile, plus a car and a frog stored as grid coordinates. The
 * constructor builds the rows and registers every sprite with the rendering manager. MoveCar,
 * MoveFrog and UpdateLogs change only grid state, so UpdateGraphics must run afterward to turn
 * tile types into textures and grid coordinates into pixel positions. CarCollided, FrogDrown and
 * FrogSafe read that same state to decide the round's outcome.
 */
using System;
using System.Collections.Generic;
using Engine.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Engine.Sound;

namespace GameJamA.Frogger
{
    public class FroggerWorld
    {
        private static int m_gridHeight = 768;
        private static int m_gridWidth = 1024;

        /// <summary>
        /// Indexed [column][row]: m_grid.Count is the column count and each inner list's Count is
        /// the row count.
        /// </summary>
        private List<List<SpaceType>> m_grid;
        /// <summary>
        /// Parallel to m_grid: the sprite at [i][j] draws the tile at [i][j].
        /// </summary>
        private List<List<CSprite>> m_spriteGrid;

        private Random m_rand = new Random();
        /// <summary>
        /// Pixel size of one tile; grid coordinates are multiplied by it to place sprites, so
        /// column 3, row 11 sits at (192, 704).
        /// </summary>
        private int m_gridSize = 64;

        /// <summary>
        /// Car and frog positions are whole grid cells, not pixels.
        /// </summary>
        private Vector2 m_frogPos;
        private Vector2 m_carPos;

        private CSprite m_carSprite = new CSprite();
        private CSprite m_frogSprite = new CSprite();

        public CSprite CarSprite
        {
            get { return m_carSprite; }
        }

        public CSprite FrogSprite
        {
            get { return m_frogSprite; }
        }

        /// <summary>
        /// x is the column count and y the row count. Row layout for y = 12: row 0 is Safe, rows
        /// 1-5 are water and logs, rows 6 and 11 are grass, and rows 7-10 are road.
        /// </summary>
        public FroggerWorld(int x, int y)
        {
            // The frog starts in the bottom row's middle column and the car in column 0, row 2y/3;
            // for x = 16, y = 12 that is (8, 11) on grass and (0, 8) on road.
            m_frogPos = new Vector2(x / 2, y - 1);
            m_carPos = new Vector2(0, (2 * y) / 3);

            var rm = CRenderingManager.Instance;

            m_grid = new List<List<SpaceType>>(x);
            m_spriteGrid = new List<List<CSprite>>(x);
            for (int i = 0; i < x; ++i)
            {
                m_grid.Add(new List<SpaceType>(y));
                m_spriteGrid.Add(new List<CSprite>(y));
                for (int j = 0; j < y; ++j)
                {
                    m_spriteGrid[i].Add(new CSprite());
                    rm.AddRenderable(m_spriteGrid[i][j], CRenderingManager.ELAYERS.BACKGROUND);
                    // Appends a placeholder so that m_grid[i][j] exists for the assignments below.
                    m_grid[i].Add(SpaceType.Water);
                    if (j == 0)
                    {
                        m_grid[i][j] = SpaceType.Safe;
                    }
                    else if (j < y / 2)
                    {
                        // A log with a 1-in-3 chance, as for the tiles that UpdateLogs brings in.
                        if (m_rand.Next(3) == 1)
                        {
                            m_grid[i][j] = SpaceType.Log;
                        }
                        else
                        {
                            m_grid[i][j] = SpaceType.Water;
                        }
                    }
                    else if (j == y / 2 || j == y - 1)
                    {
                        m_grid[i][j] = SpaceType.Grass;
                    }
                    else
                    {
                        m_grid[i][j] = SpaceType.Road;
                    }

                    m_spriteGrid[i][j].Position = new Vector2(i * m_gridSize, j * m_gridSize);
                    m_spriteGrid[i][j].Depth = 1;
                }
            }

            m_carSprite.SetTexture("Frogger/car");
            m_carSprite.Position = m_carPos * m_gridSize;

            m_frogSprite.SetTexture("Frogger/frog_1");
            m_frogSprite.Position = m_frogPos * m_gridSize;


            rm.AddRenderable(m_frogSprite, CRenderingManager.ELAYERS.SPRITELAYER);
            rm.AddRenderable(m_carSprite, CRenderingManager.ELAYERS.SPRITELAYER);


            m_carSprite.Depth = 0;
            m_frogSprite.Depth = .5f;

            // Tile sprites get their textures here, from the row types chosen above.
            UpdateGraphics();
        }

        /// <summary>
        /// Moves the car one cell in dir, but only onto a Road tile inside the grid; otherwise it
        /// stays put. For y = 12 this keeps it within rows 7-10. Only the grid position changes
        /// until UpdateGraphics runs.
        /// </summary>
        public void MoveCar(Direction dir)
        {
            int x = (int)m_carPos.X, y = (int)m_carPos.Y;

            switch(dir)
            {
                case Direction.Up:
                    if ( y > 0 && m_grid[x][y-1] == SpaceType.Road)
                    {
                        m_carPos.Y -= 1;
                    }
                    break;
                case Direction.Down:
                    if ( y < (m_grid[x].Count - 1)  && m_grid[x][y+1] == SpaceType.Road)
                    {
                        m_carPos.Y += 1;
                    }
                    break;
                case Direction.Right:
                    if ( x < (m_grid.Count - 1) && m_grid[x+1][y] == SpaceType.Road)
                    {
                        m_carPos.X += 1;
                    }
                    break;
                case Direction.Left:
                    if ( x > 0 && m_grid[x-1][y] == SpaceType.Road)
                    {
                        m_carPos.X -= 1;
                    }
                    break;
                default:
                    break;
            }

        }

        public void MoveFrog()
        {
            // ran in 0-99 picks up for 0-44, down for 45-69, right for 70-94 and left for 95-99,
            // giving 45%, 25%, 25% and 5%.
            int ran = m_rand.Next(100);
            int y = (int)m_frogPos.Y, x = (int)m_frogPos.X;

            if (ran < 45) //up
            {
                // The frog never steps onto Water itself; Log, Grass, Road and Safe tiles are all
                // allowed. It can only end up on water when UpdateLogs turns the tile under it
                // into water.
                if (y > 0 && m_grid[x][y - 1] != SpaceType.Water)
                {
                    m_frogPos.Y -= 1;
                }
            }
            else if (ran < 70) //down
            {
                if ( y < (m_grid[x].Count - 1) && m_grid[x][y + 1] != SpaceType.Water)
                {
                    m_frogPos.Y += 1;
                }
            }
            else if (ran < 95) //right
            {
                if (x < (m_grid.Count - 1) && m_grid[x + 1][y] != SpaceType.Water)
                {
                    m_frogPos.X += 1;
                }
            }
            else //left
            {
                if ( x > 0 && m_grid[x - 1][y] != SpaceType.Water)
                {
                    m_frogPos.X -= 1;
                }
            }


            // The sound and the frog_2 texture are applied even when the chosen move was blocked.
            CSoundManager.Instance.PlaySound("Frogger/boing", false);
            m_frogSprite.SetTexture("Frogger/frog_2");
        }

        /// <summary>
        /// Scrolls each water row, rows 1 up to height/2 - 1, by one cell: odd rows shift left and
        /// even rows shift right. A fresh log enters at the open edge with a 1-in-3 chance. The
        /// frog's position does not move with the logs. Reading m_grid[0] requires at least one
        /// column.
        /// </summary>
        public void UpdateLogs()
        {
            int height = m_grid[0].Count;
            for (int i = 1; i < height / 2; ++i)
            {
                if (i % 2 == 1)
                {
                    // Scanning left to right lets each cell copy its right neighbour before that
                    // neighbour is overwritten; for example, W L W L becomes L W L followed by a
                    // new random cell.
                    for (int j = 0; j < m_grid.Count; ++j)
                    {
                        if (j == m_grid.Count - 1)
                        {
                            if (m_rand.Next(3) == 1)
                            {
                                m_grid[j][i] = SpaceType.Log;
                            }
                            else
                            {
                                m_grid[j][i] = SpaceType.Water;
                            }
                        }
                        else if (m_grid[j + 1][i] == SpaceType.Log)
                        {
                            m_grid[j][i] = SpaceType.Log;
                        }
                        else
                        {
                            m_grid[j][i] = SpaceType.Water;
                        }
                    }
                }
                else
                {
                    // Mirrors the odd-row case: scanning right to left copies each left neighbour
                    // before it changes, which shifts the row right.
                    for (int j = m_grid.Count - 1; j >= 0; --j)
                    {
                        if (j == 0)
                        {
                            if (m_rand.Next(3) == 1)
                            {
                                m_grid[j][i] = SpaceType.Log;
                            }
                            else
                            {
                                m_grid[j][i] = SpaceType.Water;
                            }
                        }
                        else if (m_grid[j - 1][i] == SpaceType.Log)
                        {
                            m_grid[j][i] = SpaceType.Log;
                        }
                        else
                        {
                            m_grid[j][i] = SpaceType.Water;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets every tile sprite's texture from its SpaceType and converts the car and frog grid
        /// positions to pixels. Call it after any move or log update so the change becomes visible.
        /// </summary>
        public void UpdateGraphics()
        {
            for ( int i=0; i < m_grid.Count; ++i)
            {
                for (int j=0; j < m_grid[i].Count; ++j)
                {
                    switch (m_grid[i][j])
                    {
                        case SpaceType.Grass:
                            m_spriteGrid[i][j].SetTexture("Frogger/grass");
                            break;
                        case SpaceType.Road:
                            m_spriteGrid[i][j].SetTexture("Frogger/road");
                            break;
                        case SpaceType.Water:
                            m_spriteGrid[i][j].SetTexture("Frogger/water");
                            break;
                        case SpaceType.Log:
                            m_spriteGrid[i][j].SetTexture("Frogger/log");
                            break;
                        case SpaceType.Safe:
                            m_spriteGrid[i][j].SetTexture("Frogger/mud");
                            break;
                        default:
                            break;
                    }    
                }
            }

            m_carSprite.Position = m_carPos * m_gridSize;
            m_frogSprite.Position = m_frogPos * m_gridSize;
        }


        public bool CarCollided()
        {
            // Both positions are whole cell coordinates, so exact Vector2 equality means the car
            // and the frog share a cell.
            return m_carPos.Equals(m_frogPos);
        }

        public bool FrogDrown()
        {
            // True when the tile under the frog is Water. Since MoveFrog never steps onto water,
            // only a log scrolling out from under the frog can cause this.
            return m_grid[(int)m_frogPos.X][(int)m_frogPos.Y] == SpaceType.Water;
        }

        public bool FrogSafe()
        {
            // Safe tiles exist only in row 0, so this is true once the frog reaches the top row.
            return m_grid[(int)m_frogPos.X][(int)m_frogPos.Y] == SpaceType.Safe;
        }
    }
}
